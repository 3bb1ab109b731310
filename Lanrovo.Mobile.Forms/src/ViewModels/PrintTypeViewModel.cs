/*
 * Holds the display data for one print type (value, description and an optional image) and opens a
 * popup page bound to itself when its details command runs.
 */
using System;
using System.Windows.Input;
using Autofac;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Lanrovo.Mobile.Forms.Views.Common;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class PrintTypeViewModel : TalvabexViewModel
    {
        #region Command Handlers

        public ICommand ShowPrintTypeDetailsCommand { get; protected set; }
        public PrintTypeViewModel(ILifetimeScope scope) : base(scope)
        {
            ShowPrintTypeDetailsCommand = SetupAsyncCommand(ShowPrintTypeDetails);
        }

        public bool ShowText
        {
            // Text and image are exclusive: ShowText is always the inverse of ShowImage.
            get => !ShowImage;
        }

        public bool ShowImage { get; set; }
        public bool ShowPopupImage
        {
            // The popup image depends only on ImageUrl having non-whitespace content, not on
            // ShowImage.
            get => !string.IsNullOrWhiteSpace(ImageUrl);
        }

        public bool HasLinkedShowtime { get; set; }
        public string PrintTypeValue { get; set; }
        public string ImageUrl { get; set; }
        public string Description { get; set; }

        private async Task ShowPrintTypeDetails()
        {
            // The page is built before the check, so if a popup is already open it is created but
            // never shown.
            PrintTypePopupPage page = new PrintTypePopupPage
            {
                BindingContext = this
            };

            //To prevent creating multiple popups
            if (PopupNavigation.Instance.PopupStack.Count == 0)
            {
                await PopupNavigation.Instance.PushAsync(page, true);
            }
        }

        #endregion
    }
}
