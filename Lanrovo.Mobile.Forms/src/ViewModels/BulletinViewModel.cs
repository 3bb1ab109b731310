/*
 * Loads one bulletin from the mobile API, exposes its title, description and call-to-action for
 * binding, and decides whether to show it using per-bulletin tracking records kept by
 * MobileApp.Instance. Assigning TalvabexBulletin runs SetTrackingData. That method reads the
 * stored record, restores the dismissed and max-views flags or resets them when the bulletin was
 * republished, counts a view, and writes the record through UpdateBulletinTracking. Dismissing
 * sets the dismissed flag and writes the record again, so the choice carries into later loads.
 * Until LoadData assigns a bulletin, ShowBulletin is false.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class BulletinViewModel : TalvabexViewModel
    {
        private Bulletin _bulletin;
        private bool _onlyContent;
        private bool _dismissedBulletin;
        private bool _readchedMaxViews;

        /// <summary>
        /// The setter computes the tracking flags before RaiseAllPropertiesChanged, so bound
        /// properties such as ShowBulletin read the updated flags. SetTrackingData reads the
        /// value's Id, so a non-null bulletin is expected.
        /// </summary>
        public Bulletin TalvabexBulletin
        {
            get { return _bulletin; }
            set
            {
                _bulletin = value;
                SetTrackingData(_bulletin);
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Hidden when no bulletin is loaded, when it was dismissed in this or an earlier session,
        /// or when its stored view count has passed MaxViews.
        /// </summary>
        public bool ShowBulletin
        {
            get { return _bulletin != null && !_dismissedBulletin && !_readchedMaxViews; }
        }

        public bool ShowCloseIcon
        {
            get
            {
                return _bulletin?.IsDismissable == true;
            }
        }

        /// <summary>
        /// True only when both the button text and the link are non-blank; a link without text, or
        /// text without a link, hides the button.
        /// </summary>
        public bool ShowCTA
        {
            get
            {
                if(!string.IsNullOrWhiteSpace(_bulletin?.CTAButtonText))
                    return !string.IsNullOrWhiteSpace(_bulletin?.CTAButtonLinkUrl);
                return false;
            }
        }
       
        public string BulletinTitle => _bulletin?.Title;
        public string Description => _bulletin?.Description;
        public string CTA_Text => _bulletin?.CTAButtonText;

        public bool HasTitle
        {
            get
            {
                if (_bulletin != null)
                {
                    if (string.IsNullOrWhiteSpace(_bulletin.Title))
                        return false;
                    return true;
                }

                return false;
            }
        }

        public bool OnlyContent
        {
            get => _onlyContent;
            set => SetProperty(ref _onlyContent, value);
        }

        public bool IsDismissable => TalvabexBulletin?.IsDismissable == true;

        public BulletinViewModel(ILifetimeScope scope, ICommand tryAgainCommand) : base(scope)
        {
            TryAgainCommand = tryAgainCommand;
            TryAgainHeaderText = "Unable to download bulletin";
            TryAgainHelpText = "Make sure you have a valid connection. Pull to refresh or tap Try Again";
            CTA_Command = SetupAsyncCommand(CTA_CommandHandler);
            DismissBulletinCommand = SetupCommand(DismissBulletinHandler);

            ShowTryAgain = false;
            IsBusy = false;
        }

        /// <summary>
        /// When the response carries data, the bulletin setter runs tracking. A response with null
        /// Data leaves the previous bulletin in place. On an exception the try-again panel is shown
        /// if a retry command was supplied; otherwise the exception is logged and rethrown. IsBusy
        /// is cleared in every case.
        /// </summary>
        public async Task LoadData()
        {
            ShowTryAgain = false;
            IsBusy = true;

            var client = new MobileClient();

            try
            {
                var response = await client.GetBulletinAsync();

                if (response?.Data != null)
                {
                    TalvabexBulletin = response.Data;
                }
            }
            catch (Exception e)
            {
                if (TryAgainCommand != null)
                {
                    ShowTryAgain = true;
                }
                else
                {
                    MobileApp.Instance.LogException(e);
                    throw;
                }
            }
            finally
            {
                IsBusy = false;
            }

        }

        #region CTA Func

        public ICommand CTA_Command { get; }

        /// <summary>
        /// Reads _bulletin directly, so a bulletin must already be loaded when the command runs.
        /// </summary>
        private async Task CTA_CommandHandler()
        {
            await Navigate(_bulletin.CTAButtonLinkUrl);
        }

        #endregion

        #region Dismmis Bulletin

        public ICommand DismissBulletinCommand { get; protected set; }

        /// <summary>
        /// Only ShowBulletin reads the dismissed flag, so it is the only property raised. The
        /// record is then persisted with Dismissed set to true.
        /// </summary>
        private void DismissBulletinHandler()
        {
            _dismissedBulletin = true;
          
            RaisePropertyChanged(nameof(ShowBulletin));
            UpdateBulletinTracking(_bulletin);
        }

        #endregion 

        #region Update tracking data

        /// <summary>
        /// With no stored record, the flags keep their current values and a new record with one
        /// view is written. When LastPublishedDate is later than the stored date, both flags reset
        /// so the bulletin shows again. Otherwise the stored Dismissed value is restored. With a
        /// positive MaxViews, the bulletin is exhausted once NumberOfViews exceeds it: with
        /// MaxViews 3, stored counts 1 to 3 still show and are incremented here, while 4 hides it.
        /// MaxViews 0 means no limit and no counting. Dismissed, exhausted or unlimited bulletins
        /// skip the write.
        /// </summary>
        private void SetTrackingData(Bulletin bulletin)
        {
            var existingTrackingInfo = MobileApp.Instance.GetBulletinTracking(bulletin.Id);
            var updateBulletin = true;
            if (existingTrackingInfo != null)
            {
                //Check last published
                if (bulletin.LastPublishedDate.CompareTo(existingTrackingInfo.LastPublishedDate) > 0)
                {
                    //bulletin has been updated - show again
                    _dismissedBulletin = false;
                    _readchedMaxViews = false;
                }
                else
                {
                    _dismissedBulletin = existingTrackingInfo.Dismissed;
                    if (bulletin.MaxViews == 0)
                        _readchedMaxViews = false;
                    else
                        _readchedMaxViews = existingTrackingInfo.NumberOfViews > bulletin.MaxViews;

                    if (!_dismissedBulletin && !_readchedMaxViews && bulletin.MaxViews > 0)
                        existingTrackingInfo.NumberOfViews++;
                    else
                        updateBulletin = false;
                }
            }

            if (updateBulletin)
                UpdateBulletinTracking(bulletin);
        }

        /// <summary>
        /// A missing record is created with one view. An existing record takes the current
        /// dismissed flag and its view count restarts at 1 when the bulletin was republished. The
        /// date comparison must run before LastPublishedDate is overwritten.
        /// </summary>
        private void UpdateBulletinTracking(Bulletin bulletin)
        {
            var existingTrackingInfo = MobileApp.Instance.GetBulletinTracking(bulletin.Id);
            if (existingTrackingInfo == null)
            {
                existingTrackingInfo = CreateBulletinTrackingItem(bulletin);
                existingTrackingInfo.NumberOfViews = 1;
            }
            else
            {
                existingTrackingInfo.Dismissed = _dismissedBulletin;
                if (bulletin.LastPublishedDate.CompareTo(existingTrackingInfo.LastPublishedDate) > 0)
                    existingTrackingInfo.NumberOfViews = 1;
                existingTrackingInfo.LastPublishedDate = bulletin.LastPublishedDate;
            }

            MobileApp.Instance.UpdateBulletinTracking(existingTrackingInfo);
        }

        /// <summary>
        /// Builds an undismissed record with a single view from the loaded bulletin's Id and
        /// LastPublishedDate.
        /// </summary>
        private BulletinTracking CreateBulletinTrackingItem(Bulletin bulletin)
        {
            return new BulletinTracking
            {
                Id = _bulletin.Id,
                LastPublishedDate = _bulletin.LastPublishedDate,
                Dismissed = false,
                NumberOfViews = 1
            };
        }

        #endregion
    }
}
