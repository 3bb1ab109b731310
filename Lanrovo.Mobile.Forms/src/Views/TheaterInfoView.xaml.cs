/*
 * Shows a theater's details with an optional image carousel and a collapsible section that holds a
 * street map with scrolling and zooming turned off. The map is built once in the constructor and
 * reused. Each time a view model is set, the carousel is rebuilt, and the map is recentred if the
 * section is already open. Toggling runs the view model's command, then shows or hides the section
 * and redraws the map. One pin marks the theater, and tapping its info window opens the device's
 * maps app for driving directions.
 */
using System;
using Xamarin.Forms;
using MagicGradients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms.Xaml;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Xamarin.Forms.Maps;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TheaterInfoView : TalvabexContentView<TheaterInfoViewModel>
    {
        /// <summary>
        /// Created once and kept for the view's lifetime; RedrawMap and
        /// UnsubscribePinInfoWindowHandlers both work on its pin list.
        /// </summary>
        Map _theatersMap;

        public TheaterInfoView()
        {
            this.InitializeComponent();

            double screenWidth = App.Current.ScreenWidth;
            // Starts collapsed, so OnViewModelSet recentres the map only after the user has
            // expanded the section.
            ExpandedInfoStack.IsVisible = false;

            _theatersMap = new Map
            {
                MapType = MapType.Street,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 210,
                WidthRequest = 320,
                HasScrollEnabled = false,
                HasZoomEnabled = false
            };
            MapStack.Children.Add(_theatersMap);

        }

        public override void Stop()
        {
            base.Stop();
            // Detaches the pins' info-window handlers so they stop calling back into this view
            // after Stop.
            UnsubscribePinInfoWindowHandlers();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Removes the previous carousel so that setting a new view model does not stack a
            // second one.
            if (carouselLayout.Children.Count > 0)
            {
                carouselLayout.Children.Clear();
            }

            if (ViewModel.HasImages)
            {
                carouselLayout.HorizontalOptions = LayoutOptions.CenterAndExpand;
                carouselLayout.VerticalOptions = LayoutOptions.StartAndExpand;
                carouselLayout.Children.Add(GenerateCarouselView());
            }

            // Carries the open state over to a newly set view model and recentres the map on the
            // new theater at a half-mile radius.
            if (ExpandedInfoStack.IsVisible)
            {
                ViewModel.IsExpanded = true;
                RedrawMap(distanceInMiles: 0.5);
            }
        }

        CarouselView GenerateCarouselView()
        {
            double screenWidth = App.Current.ScreenWidth;

            // The height is the screen width divided by 1.78, roughly a 16:9 frame; a 360-wide
            // screen gives about 202.
            var mainCarousel = new CarouselView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = screenWidth / 1.78,
                Position = 0,
                Loop = false,
                ItemsSource = ViewModel.TheaterImages,
                IndicatorView = indicatorView,
                ItemTemplate = new DataTemplate(() => new Lanrovo.Mobile.Forms.Views.DataTemplates.TheaterImageItemTemplate())
            };

            return mainCarousel;
        }

        public override void ApplyTheme(AppTheme theme)
        {
            base.ApplyTheme(theme);

            // Re-raises IsFavorite so its bindings are evaluated again under the new theme; this
            // is skipped while no view model is set.
            ViewModel?.RaisePropertyChanged("IsFavorite");
        }

        /// <summary>
        /// Falls back to the theater's coordinates when no position is given; the default radius is
        /// 50 miles, but both callers here pass 0.5.
        /// </summary>
        void RedrawMap(Position? position = null, double distanceInMiles = 50)
        {
            if (position == null)
            {
                position = new Position((double)ViewModel.Theater.Latitude, (double)ViewModel.Theater.Longitude);
            }
            var center = MapSpan.FromCenterAndRadius((Position)position, Distance.FromMiles(distanceInMiles));

            // Handlers must come off before Clear, because the old pins can no longer be reached
            // through the list once it is cleared.
            UnsubscribePinInfoWindowHandlers();

            _theatersMap.Pins.Clear();
            var pin = new Pin
            {
                Type = PinType.Place,
                Position = (Position)position,
                Label = ViewModel.TheaterName,
                Address = ViewModel.FullAddress
            };
            pin.InfoWindowClicked += TheaterPinInfoWindowClicked;
            _theatersMap.Pins.Add(pin);
            _theatersMap.MoveToRegion(center);
        }

        private void UnsubscribePinInfoWindowHandlers()
        {
            foreach (Pin pin in _theatersMap.Pins)
            {
                pin.InfoWindowClicked -= TheaterPinInfoWindowClicked;
            }
        }

        async void TheaterPinInfoWindowClicked(object sender, EventArgs args)
        {
            try
            {
                // Always targets the theater's stored coordinates, not the tapped pin's position.
                var mapLocation = new Xamarin.Essentials.Location((double)ViewModel.Theater.Latitude, (double)ViewModel.Theater.Longitude);
                var options = new Xamarin.Essentials.MapLaunchOptions
                {
                    Name = ViewModel.TheaterName,
                    NavigationMode = Xamarin.Essentials.NavigationMode.Driving
                };

                await Xamarin.Essentials.Map.OpenAsync(mapLocation, options);
            }
            catch (Exception e)
            {
                // Failures are logged here because an exception escaping an async void handler
                // could not be caught by any caller.
                MobileApp.Instance.LogException(e);
            }
        }

        void OnExpandToggle(object sender, EventArgs args)
        {
            // Ignores taps that arrive before the view model or the XAML elements exist.
            if (ViewModel == null || ExpandedInfoStack == null || ExpandedInfoImage == null)
            {
                return;
            }

            ViewModel.ToggleExpandedViewCommand?.Execute(null);

            // Reads IsExpanded after the command runs, so the UI follows whatever state the
            // command produced.
            if (ViewModel.IsExpanded)
            {
                ExpandedInfoStack.IsVisible = true;
                ExpandedInfoImage.Source = App.Current.NamedResources.collapseImage;
                RedrawMap(distanceInMiles: 0.5);
                // Tracking fires only when the section opens, never when it closes.
                ViewModel.TrackTheaterInfoExpanded();
            }
            else
            {
                ExpandedInfoStack.IsVisible = false;
                ExpandedInfoImage.Source = App.Current.NamedResources.expandImage;
            }
        }
    }
}
