/*
 * Presents one concession-only purchase confirmation to a view by passing through fields of the
 * wrapped ConcessionConfirmationMini, read fresh on every property access. The constructor stores
 * the model once and nothing replaces it, so each getter reflects that object's current values.
 * ConcessionImageUrl is the only computed property: it substitutes the app's poster placeholder
 * when the model has no concession image.
 */
using System;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Autofac;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class ConcessionConfirmationMiniViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Set only in the constructor; every property below dereferences it, so it has to be
        /// non-null for any getter to work.
        /// </summary>
        private readonly ConcessionConfirmationMini _concessionConfirmationMini;

        public long Confirmation => _concessionConfirmationMini.Confirmation;
        public string Email => _concessionConfirmationMini.Email;
        public string OrderNumber => _concessionConfirmationMini.OrderNumber;
        public string TheaterName => _concessionConfirmationMini.TheaterName;
        public string MovieTitle => _concessionConfirmationMini.Title;
        public string MovieImageUrl => _concessionConfirmationMini.MovieImageUrl;
        public DateTime StartTime => _concessionConfirmationMini.StartTime;
        public int ShowTimeId => _concessionConfirmationMini.ShowTimeId;
        public string ConcessionInstructionHeader => _concessionConfirmationMini.ConcessionInstructionHeader;
        public string ConcessionInstruction => _concessionConfirmationMini.ConcessionInstruction;
        public decimal ConcessionsDeliveryFee => _concessionConfirmationMini.ConcessionsDeliveryFee;
        public string ConcessionFulfillmentMessage => _concessionConfirmationMini.ConcessionFulfillmentMessage;
        public string ConcessionDeliveryMessage => _concessionConfirmationMini.ConcessionDeliveryMessage;
        public string ConcessionListString => _concessionConfirmationMini.ConcessionsString;
        public int FulFillmentTypeId => _concessionConfirmationMini.FulFillmentTypeId;

        public DateTime PickupTime => _concessionConfirmationMini.PickupTime;
        public string ConcessionImageUrl
        {
            get
            {
                string imageUrl = string.Empty;

                imageUrl = _concessionConfirmationMini.ConcessionItemImageUrl;
                // Null, empty and whitespace-only URLs all count as missing, so a value of " "
                // yields the posterPlaceholder resource instead of a blank image.
                if (string.IsNullOrWhiteSpace(imageUrl))
                {
                    imageUrl = App.Current.NamedResources.posterPlaceholder;
                }

                return imageUrl;
            }
        }

        public ConcessionConfirmationMiniViewModel(ILifetimeScope scope,
            ConcessionConfirmationMini concessionConfirmationMini) : base(scope)
        {
            _concessionConfirmationMini = concessionConfirmationMini;           
        }
    }
}
