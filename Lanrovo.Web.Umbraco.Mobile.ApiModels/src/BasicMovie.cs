/*
 * Movie summary with identity, poster and still images, status flags, runtime and rating, sale
 * dates, VR policies, promo and pre-sale texts, a trailer, synopsis and attributes. Only the
 * attribute list is initialized; all other members keep type defaults.
 */
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class BasicMovie
    {
        #region Constructors
        public BasicMovie()
        {
            // Attribute resolves to this namespace's own Attribute class, not System.Attribute,
            // because types in the enclosing namespace take precedence over using directives.
            Attributes = new List<Attribute>();
        }
        #endregion

        #region Properties
        public int LanrovoId { get; set; }

        public string HiResMoviePosterUrl { get; set; }

        public string Title { get; set; }

        public string ShortTitle { get; set; }

        /// <summary>
        /// The flags are independent booleans; nothing here stops a movie from being both now
        /// showing and coming soon.
        /// </summary>
        public bool FlagNowShowing { get; set; }

        public bool FlagComingSoon { get; set; }

        public bool FlagVirtualReality { get; set; }

        public bool FlagAdvancedTickets { get; set; }

        public int RunTime { get; set; }

        public string MpaaRating { get; set; }

        public bool Saleable { get; set; }

        public DateTime? PublicOnSaleDate { get; set; }

        /// <summary>
        /// The only virtual member, so a derived model can override how this date is read or set.
        /// </summary>
        public virtual DateTime? AvailableToViewPubliclyDate { get; set; }

        public Trailer PrimaryTrailer { get; set; }

        public string PrimaryMovieStill { get; set; }

        public string VrAgePolicy { get; set; }

        public string VrHeightPolicy { get; set; }

        public string PrintAttributeName { get; set; }

        public string SpecialInstructions { get; set; }

        public string PromoImage { get; set; }

        public string PromoText { get; set; }

        public string CTAButtonText { get; set; }

        public bool FlagRecommended { get; set; }

        public bool FlagPreSale { get; set; }

        public string PreSaleMessage { get; set; }

        public string PreSaleLinkText { get; set; }

        public string PreSaleLinkUrl { get; set; }

        public string Synopsis { get; set; }

        public List<Attribute> Attributes { get; set; }

        public bool FlagTrending { get; set; }
        #endregion
    }
}
