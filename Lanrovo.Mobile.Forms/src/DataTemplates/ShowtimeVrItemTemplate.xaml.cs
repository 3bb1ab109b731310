/*
 * Code-behind for a single VR showtime button. When a StartTimeViewModel is bound, it restyles the
 * button and label from dynamic resources according to whether the showtime is on sale. A tap runs
 * the view model's buy-tickets command only for on-sale showtimes.
 */
using System;
using Lanrovo.Framework.Enums;
using Showtime = Lanrovo.Framework.Enums.Showtime;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowtimeVrItemTemplate : ContentView
    {
        public ShowtimeVrItemTemplate()
        {
            InitializeComponent();
            // The view binds to itself first and the handler is attached afterwards, so this
            // initial assignment does not trigger restyling; only a later context, such as a
            // StartTimeViewModel, does.
            BindingContext = this;
            BindingContextChanged += View_BindingContextChanged;
        }

        void ShowTimeClicked_Clicked(object sender, EventArgs e)
        {
            if (BindingContext is StartTimeViewModel showtime)
            {
                // Any status other than ON_SALE makes the tap do nothing.
                if (showtime.Showtime.Status != Showtime.StatusType.ON_SALE)
                {
                    return;
                }

                showtime.ShowBuyTicketsCommand.Execute(null);
            }
        }

        void View_BindingContextChanged(object sender, EventArgs e)
        {
            if (BindingContext is StartTimeViewModel ShowtimeVm)
            {
                if (ShowtimeVm.Showtime.Status == Showtime.StatusType.ON_SALE)
                {
                    // Dynamic resources are looked up by key and follow later changes to the
                    // resource dictionaries.
                    ShowtimeVRButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "showtimeBackgroundColor");
                    ShowtimeVRButton.SetDynamicResource(Button.BorderColorProperty, "borderColor");
                    ShowtimeLabel.SetDynamicResource(Label.TextColorProperty, "saleableColor");
                }
                else
                {
                    ShowtimeVRButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "soldOutBackgroundColor");
                    ShowtimeVRButton.SetDynamicResource(Button.BorderColorProperty, "inactiveBorderColor");
                    ShowtimeLabel.SetDynamicResource(Label.TextColorProperty, "nonsaleableColor");
                }
            }
        }
    }
}
