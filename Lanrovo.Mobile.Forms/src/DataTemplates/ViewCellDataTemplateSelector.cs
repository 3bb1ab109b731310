using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public class ViewCellDataTemplateSelector : TypedDataTemplateSelectorBase
    {
        /// <summary>
        /// Same as RegisterAny but restricted to ITalvabexViewModel types, so plain API models must
        /// use RegisterAny.
        /// </summary>
        public void Register<TViewModelType, TViewType>()
            where TViewModelType : ITalvabexViewModel 
            where TViewType : ViewCell
        {
            RegisterAny<TViewModelType, TViewType>();
        }

        public void RegisterAny<TViewModelType, TViewType>()
            where TViewType : ViewCell
        {
            AddMapping(typeof(TViewModelType), typeof(TViewType));
        }
    }
}
