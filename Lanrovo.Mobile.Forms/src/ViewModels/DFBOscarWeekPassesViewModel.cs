/*
 * Holds the display data for a passes section and turns a tap into a modal opening of the passes
 * web view. The tap handler copies SpecialEventId into a Parameters object, which
 * DFBOscarWeekPassesWebViewModel receives in Prepare to build its page address.
 */
using System;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Views;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class DFBOscarWeekPassesViewModel : TalvabexViewModel
    {
        public string SectionTitle { get; set; }

        public string TotalPasses { get; set; }

        public string TheaterName { get; set; }

        public string OscarMovieImageUrl { get; set; }

        public ICommand PassesTappedCommand { get; }

        public int SpecialEventId { get; set; }

        public class Parameters
        {
            public int SpecialEventId { get; set; }
        }

        public DFBOscarWeekPassesViewModel(ILifetimeScope scope) : base(scope)
        {
            PassesTappedCommand = new Command(PassesTapped);
        }

        private async void PassesTapped()
        {
            // Taps that arrive while a previous navigation is still running are ignored, so
            // repeated taps open only one modal.
            if (IsBusy) return;
            IsBusy = true;

            try
            {
                var parameters = new DFBOscarWeekPassesViewModel.Parameters()
                {
                    SpecialEventId = SpecialEventId
                };

                await NavigateModal<DFBOscarWeekPassesWebViewModel, DFBOscarWeekPassesViewModel.Parameters>(parameters);
            }
            catch (Exception e)
            {
                MobileApp.Instance?.LogException(e);
            }
            finally
            {
                // Reset in finally so that a failed navigation does not leave later taps blocked.
                IsBusy = false;
            }
        }

    }
}
