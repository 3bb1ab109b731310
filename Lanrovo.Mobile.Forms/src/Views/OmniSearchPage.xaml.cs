/*
 * Code-behind for a search page that wires the entry's keyboard Search key to the view model's
 * search command and gives the entry the app background color once the binding context is set. It
 * focuses the entry to raise the keyboard on first appearance and after clearing, and handles the
 * hardware back button itself.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OmniSearchPage : TalvabexContentPage<ViewModels.OmniSearchViewModel>
    {
        /// <summary>
        /// Lets the keyboard open only on the first OnAppearing, not when the page reappears.
        /// </summary>
        private bool _firstAppearance = true;
        public OmniSearchPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            searchTermEntry.Entry.ReturnType = ReturnType.Search;
            searchTermEntry.Entry.ReturnCommand = ViewModel.PerformSearchCommand;

            searchTermEntry.Frame.Padding = new Thickness(0);
            searchTermEntry.Frame.BorderColor = App.Current.NamedResources.backgroundColor;
            searchTermEntry.Entry.BackgroundColor = App.Current.NamedResources.backgroundColor;
        }

        protected override void OnAppearing()
        {
            if (_firstAppearance)
            {
                ShowKeyboard();
            }
            _firstAppearance = false;
            base.OnAppearing();
        }

        private void ShowKeyboard()
        {
            if (Device.RuntimePlatform == "iOS")
            {
                searchTermEntry.Entry.Focus();
            }
            else
            {
                // Off iOS, focus waits 600 ms on a background task, then moves back to the main
                // thread for the UI call.
                Task.Run(async () =>
                {
                    await Task.Delay(600);
                    MainThread.BeginInvokeOnMainThread(() => { searchTermEntry.Entry.Focus(); });
                });
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (ViewModel.InModalNavigation)
            {
                ViewModel.DismissModal();
            }

            // Returning true always consumes the back press, even outside modal navigation.
            return true;
        }

        private void ClearSearchEntry(object sender, EventArgs e)
        {
            ViewModel.ClearSearchCommand.Execute(null);
            // Refocuses so a new term can be typed at once.
            ShowKeyboard();
        }
    }
}
