/*
 * Keeps a gift-card add panel in step with its view model: once a binding context arrives, the
 * view listens for the model's property changes, and when ShowAddGiftCardPanel flips it swaps the
 * expand/collapse image and moves focus into or out of the entry fields.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterGiftCardView : ContentView
    {
        YourGiftCardsViewModel vm;

        public RegisterGiftCardView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches the handler added in OnBindingContextChanged, because while attached the view
        /// model's event holds a reference to this view.
        /// </summary>
        public void Stop()
        {
            if (vm != null)
                vm.PropertyChanged -= OnPropertyChanged;
        }

        [SuppressMessage("Style", "IDE0046:Convert to conditional expression", Justification = "<Pending>")]
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                vm = BindingContext as YourGiftCardsViewModel;
                vm.PropertyChanged += OnPropertyChanged;
            }
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(vm.ShowAddGiftCardPanel))
            {
                // A dynamic resource is looked up by key, so the image follows later changes to
                // that resource; an open panel shows the collapse image.
                ExpandedAddCardImage.SetDynamicResource(Image.SourceProperty, vm.ShowAddGiftCardPanel ? "collapseImage" : "expandImage");

                // Opening focuses the name field first; closing unfocuses both fields so neither
                // keeps the keyboard up.
                if (vm.ShowAddGiftCardPanel)
                {
                    GiftCardNameEntry.Entry.Focus();
                }
                else
                {
                    GiftCardNameEntry.Entry.Unfocus();
                    GiftCardNumberEntry.Entry.Unfocus();
                }
            }
        }
    }
}
