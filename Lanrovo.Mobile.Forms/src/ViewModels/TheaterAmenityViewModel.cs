/*
 * Exposes a theater amenity's name, description and photo URLs, plus an optional external link,
 * for binding. It adds flags that say whether the modal image and the link have content to show.
 */
using System;
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TheaterAmenityViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Both fields are set only in the constructor. Every property reads them again each time
        /// it is accessed.
        /// </summary>
        TheaterAmenity _theaterAmenity;
        string _theaterAmenityExternalUrl;

        public string ExternalUrl => _theaterAmenityExternalUrl;

        public string Name => _theaterAmenity.Name;

        public string Description => _theaterAmenity.Description;

        public string LargeModalPhotoUrl => _theaterAmenity.LargeModalPhotoUrl;

        public string LargePhotoUrl => _theaterAmenity.LargePhotoUrl;

        /// <summary>
        /// A null, empty or whitespace-only URL counts as absent, so the image stays hidden.
        /// </summary>
        public bool ShouldShowAmenityModalImage => !String.IsNullOrWhiteSpace(_theaterAmenity.LargeModalPhotoUrl);

        public bool ShouldShowTheaterAmenityExternalUrl => !String.IsNullOrWhiteSpace(_theaterAmenityExternalUrl);        

        public TheaterAmenityViewModel( ILifetimeScope scope, TheaterAmenity theaterAmenity, string theaterAmenityExternalUrl) : base(scope)
        {
            _theaterAmenity = theaterAmenity;
            _theaterAmenityExternalUrl = theaterAmenityExternalUrl;
        }
    }
}
