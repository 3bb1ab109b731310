/*
 * Provides the cancel and submit commands for a ticket purchase confirmation view, plus a template
 * for savings rows. The constructor loads the XAML and then assigns both commands to their
 * bindable properties. Each command acts only when BindingContext is a TicketingViewModel. Each
 * picks tracking step data from the showtime's session ticket type and sends a click event. Cancel
 * then pushes a seat selection page that shares the same BindingContext, modally when the view
 * sits inside a TicketingConfirmationPopup; submit only tracks.
 */
using System;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.ViewModels.BuyTicket;
using CommunityToolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Collections.Generic;
using Lanrovo.Mobile.Forms.Config;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Xamarin.CommunityToolkit.Extensions;
using Lanrovo.Framework.Extensions;
using Lanrovo.Mobile.Forms.Views.TicketingPopups;
using Lanrovo.Mobile.Common.Services;
using Autofac;
using Tealium.Common.Keys;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TicketConfirmationPurchaseView : TalvabexContentView
	{
        public TicketConfirmationPurchaseView ()
		{
            InitializeComponent();
            // Commands are assigned after InitializeComponent, so they replace any value the XAML
            // set for these properties during initialization.
            InitializeCommands();
		}

        #region DP

        /// <summary>
        /// Being expression-bodied, every read of this property creates a new DataTemplate. Each
        /// row it produces is a 2x2 grid where the title fills the star column and the amount sizes
        /// the auto column; only row 0 is filled.
        /// </summary>
        private DataTemplate StringTemplate => new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
            };

            var titleLabel = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
            };
            // A dynamic resource is looked up by key in the resource dictionaries and follows
            // later changes to that entry.
            titleLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
            // Binding paths are relative to each item's context and use SubscriptionsSaving member
            // names, so items need matching Title and Amount properties.
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(SubscriptionsSaving.Title)));
            grid.Children.Add(titleLabel, 0, 0);

            var amountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                LineBreakMode = LineBreakMode.WordWrap,
            };
            amountLabel.SetDynamicResource(VisualElement.StyleProperty, "tl_Emphasized14Style");
            // The converter is read from this view's Resources when a row is built. The as cast
            // yields null for an entry that is not an IValueConverter, and then Amount is shown
            // without conversion. "P" is handed to the converter unchanged.
            amountLabel.SetBinding(Label.TextProperty, new Binding(nameof(SubscriptionsSaving.Amount), converter: Resources["CurrencyConverter"] as IValueConverter, converterParameter: "P"));
            grid.Children.Add(amountLabel, 1, 0);

            return grid;
        });

        /// <summary>
        /// Both command properties default to null until InitializeCommands assigns them.
        /// </summary>
        public static readonly BindableProperty CancelCommandProperty =
            BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(TicketConfirmationPurchaseView), default(ICommand));

        // Command for cancel button
        public ICommand CancelCommand
        {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public static readonly BindableProperty SubmitCommandProperty =
            BindableProperty.Create(nameof(SubmitCommand), typeof(ICommand), typeof(TicketConfirmationPurchaseView), default(ICommand));

        // Submit button command
        public ICommand SubmitCommand
        {
            get { return (ICommand)GetValue(SubmitCommandProperty); }
            set { SetValue(SubmitCommandProperty, value); }
        }

        #endregion

        #region Commands

        private void InitializeCommands()
        {
            // The command parameter is ignored; all state comes from BindingContext.
            CancelCommand = new RelayCommand<object>((commndParam) =>
            {
                if (BindingContext is TicketingViewModel viewModel)
                {
                    // Only general admission and reserved seating are mapped. Any other ticket
                    // type throws ArgumentOutOfRangeException before tracking or navigation
                    // happens.
                    var step = viewModel.Schedule.Showtime.SessionTicketType switch
                    {
                        Framework.Ticketing.eSessionTicketType.GENERAL_ADMISSION => Tealium.Helpers.ConsumerClick.LanrovoTicketStepListNoSeatSelection(),
                        Framework.Ticketing.eSessionTicketType.RESERVED_SEATING => Tealium.Helpers.ConsumerClick.LanrovoTicketStepListSeatSelection(),
                        _ => throw new ArgumentOutOfRangeException(),
                    };

                    // The event fields are filled from the chosen step, using its cancel button
                    // text. The notification category and number are the same constants that the
                    // submit command uses.
                    var eventData = new Dictionary<string, object>()
                    {
                        { Tags.EventName, step.Title },
                        { Tags.ButtonCategory, "continue" },
                        { Tags.ButtonText, step.ButtonCancel },
                        { Tags.PageName, step.PageName },
                        { Tags.PageType, step.PageType },
                        { Tags.GeneralNotificationCategory, Helpers.ConsumerClick.EventCategory_BuyTickets },
                        { Tags.GeneralNotificationNumber, Helpers.ConsumerClick.Number_Payment }
                    };

                    TealiumForms.Helpers.ConsumerClick.TrackClickEvent(eventData);

                    // This switch has no default, but the earlier switch has already thrown for
                    // unmapped types.
                    switch (viewModel.Schedule.Showtime.SessionTicketType)
                    {
                        // For general admission, the page is resolved from the Autofac container.
                        case Framework.Ticketing.eSessionTicketType.GENERAL_ADMISSION:
                            //Navigate to SelectSeat Page
                            var page = ContainerView.Instance.Resolve<Views.BuyTickets.TicketSeatSelectionView>();
                            // Passing the same BindingContext lets the seat page keep working on
                            // the same view model state.
                            page.BindingContext = BindingContext;

                            // The Push calls are not awaited, so the command returns before
                            // navigation completes.
                            if (Parent is TicketingConfirmationPopup)
                                Navigation.PushTicketModalAsync(page);
                            else
                                Navigation.PushAsync(page);
                            break;
                        case Framework.Ticketing.eSessionTicketType.RESERVED_SEATING:
                            // For reserved seating, the unqualified TicketSeatSelectionView is
                            // created directly with new rather than resolved from the container.
                            var returnPage = new TicketSeatSelectionView();
                            returnPage.BindingContext = BindingContext;

                            if (Parent is TicketingConfirmationPopup)
                                Navigation.PushTicketModalAsync(returnPage);
                            else
                                Navigation.PushAsync(returnPage);

                            break;
                    }
                }
            });

            // Submit only records the click here; it does no navigation.
            SubmitCommand = new RelayCommand<object>((commndParam) =>
            {
                if (BindingContext is TicketingViewModel viewModel)
                {
                    // Same ticket type mapping as cancel, but it uses the non-step helper variants
                    // and the primary submit button text.
                    var step = viewModel.Schedule.Showtime.SessionTicketType switch
                    {
                        Framework.Ticketing.eSessionTicketType.GENERAL_ADMISSION => Tealium.Helpers.ConsumerClick.LanrovoTicketListNoSeatSelection(),
                        Framework.Ticketing.eSessionTicketType.RESERVED_SEATING => Tealium.Helpers.ConsumerClick.LanrovoTicketListSeatSelection(),
                        _ => throw new ArgumentOutOfRangeException()
                    };

                    var eventData = new Dictionary<string, object>()
                    {
                        { Tags.EventName, step.Title },
                        { Tags.ButtonCategory, "continue" },
                        { Tags.ButtonText, step.ButtonPrimarySubmit },
                        { Tags.PageName, step.PageName },
                        { Tags.PageType, step.PageType },
                        { Tags.GeneralNotificationCategory, Helpers.ConsumerClick.EventCategory_BuyTickets },
                        { Tags.GeneralNotificationNumber, Helpers.ConsumerClick.Number_Payment }
                    };

                    TealiumForms.Helpers.ConsumerClick.TrackClickEvent(eventData);
                }
            });
        }

        #endregion
    }
}
