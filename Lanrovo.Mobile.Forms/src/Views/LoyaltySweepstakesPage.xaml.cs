/*
 * Moves the user to the first invalid field of the sweepstakes form. The page attaches a
 * FailedValidation handler when its view model is set and removes it in Stop. The handler finds
 * the entry view in the fields layout that is bound to the failed object, then focuses and scrolls
 * to it.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Validation;
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class LoyaltySweepstakesPage : TalvabexEntryPage<LoyaltySweepstakesViewModel>
    {
        public LoyaltySweepstakesPage()
        {
            InitializeComponent();

            SetupEntryScrolling(scrollView, 10);
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.FailedValidation += ViewModelOnFailedValidation;
        }

        public override void Stop()
        {
            base.Stop();

            // Detaches the handler added in OnViewModelSet so a stopped page no longer reacts to
            // validation failures.
            ViewModel.FailedValidation -= ViewModelOnFailedValidation;
        }

        void ViewModelOnFailedValidation(object sender, FailedValidationEventArgs e)
        {
            SetFocusToFailedValidation(e.FirstFailedValidation);
        }

        void SetFocusToFailedValidation(ValidatableObject<string> firstFailedValidation)
        {
            // With no failed field there is nothing to focus, so the page is left as is.
            if (firstFailedValidation == null)
            {
                return;
            }

            foreach (var child in fieldsLayout.Children)
            {
                var entryView = child as TalvabexEntryView;

                if (entryView != null)
                {
                    var validationElement = entryView.BindingContext as ValidatableObject<string>;
                    // Children that are not entry views, or are bound to other objects, are
                    // skipped.
                    if(validationElement != null && validationElement == firstFailedValidation)
                    {
                        entryView.Entry.Focus();
                        // Scrolls to the entry's label, with animation, so that label is brought
                        // into view.
                        scrollView.ScrollToAsync(entryView.EntryLabel, ScrollToPosition.MakeVisible, true);
                    }
                    
                    //a reference to the ValidatableObject<string> will be in the BindingContext
                    
                }
            }
        }
    }
}
