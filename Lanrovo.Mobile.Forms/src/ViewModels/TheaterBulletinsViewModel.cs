/*
 * Loads the bulletins for the theater id given to the constructor and exposes them as a list
 * property that raises change notification when it is replaced. LoadData sets the busy and
 * try-again flags around the request.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TheaterBulletinsViewModel : TalvabexViewModel
    {
        #region "Private Fields"
        private int _theaterId;
        private List<Bulletin> _theaterBulletins;
        #endregion

        public List<Bulletin> TheaterBulletins
        {
            get => _theaterBulletins;
            private set => SetProperty(ref _theaterBulletins, value);
        }

        public TheaterBulletinsViewModel(Autofac.ILifetimeScope scope, int theaterId, System.Windows.Input.ICommand tryAgainCommand)
            : base(scope)
        {
            _theaterId = theaterId;
            // Starting with an empty list means bindings see an empty list rather than null before
            // LoadData finishes.
            this.TheaterBulletins = new List<Bulletin>();
            this.TryAgainCommand = tryAgainCommand;
            this.TryAgainHeaderText = "Unable to download theater bulletins";
            this.TryAgainHelpText = "Make sure you have a valid connection. Pull to refresh or tap Try Again";
        }

        public async Task LoadData()
        {
            this.ShowTryAgain = false;
            this.IsBusy = true;
            var client = new TheaterClient();
            try
            {
                var results = await client.GetTheaterBulletinsAsync(_theaterId);
                // A null response or null Data keeps the list already loaded.
                if (results?.Data != null)
                {
                    this.TheaterBulletins = results.Data;
                }
            }
            catch (Exception)
            {
                // Without a retry command the exception reaches the caller. With one, it is
                // swallowed and the try-again prompt is shown.
                if (this.TryAgainCommand == null)
                {
                    throw;
                }
                this.ShowTryAgain = true;
            }
            finally
            {
                this.IsBusy = false;
            }
        }
    }
}
