/*
 * Holds one FAQ entry for a list row and toggles whether its answer is shown. Answer and
 * ExpandCollapseImage are both computed from IsExpanded, so the IsExpanded setter raises change
 * notifications for both.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class FAQViewModel : TalvabexViewModel
    {
        protected Faq _faq;
        protected bool _isExpanded;

        public Faq Faq
        {
            get
            {
                return _faq;
            }
            set
            {
                _faq = value;
                RaisePropertyChanged();
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged();
                RaisePropertyChanged("Answer");
                RaisePropertyChanged("ExpandCollapseImage");
            }
        }

        /// <summary>
        /// Returns an empty string while the row is collapsed, so the row shows only the question.
        /// Faq must be set before the row is expanded, because Faq is read only at that point.
        /// </summary>
        public string Answer
        {
            get
            {
                if (IsExpanded)
                    return Faq.Answer;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Picks the collapse icon when the row is open and the expand icon when it is closed,
        /// reading both from the running App's named resources.
        /// </summary>
        public string ExpandCollapseImage
        {
            get
            {
                if (IsExpanded)
                    return (Xamarin.Forms.Application.Current as App).NamedResources.collapseImage;
                else
                    return (Xamarin.Forms.Application.Current as App).NamedResources.expandImage;
            }
        }

        public FAQViewModel(ILifetimeScope scope) : base(scope)
        {

        }
    }
}
