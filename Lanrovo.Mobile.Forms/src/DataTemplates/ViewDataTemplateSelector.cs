using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public class ViewDataTemplateSelector : TypedDataTemplateSelectorBase
    {
        /// <summary>
        /// Restricts the item type to ITalvabexViewModel; RegisterAny accepts any type, as
        /// MovieMetaData needs.
        /// </summary>
        public void Register<TViewModelType, TViewType>()
            where TViewModelType : ITalvabexViewModel 
            where TViewType : View
        {
            RegisterAny<TViewModelType, TViewType>();
        }

        public void RegisterAny<TViewModelType, TViewType>()
            where TViewType : View
        {
            AddMapping(typeof(TViewModelType), typeof(TViewType));
        }
    }
}
