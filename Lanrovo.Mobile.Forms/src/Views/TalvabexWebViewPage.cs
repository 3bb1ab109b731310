/*
 * Exposes the base page's ViewModel as TViewModel; reads use as, so a stored model of another type
 * reads back as null.
 */
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public class TalvabexWebViewPage<TViewModel> : TalvabexWebViewPage, ITalvabexView<TViewModel> 
        where TViewModel : TalvabexWebViewModel, ITalvabexViewModel
    {
        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }
}
