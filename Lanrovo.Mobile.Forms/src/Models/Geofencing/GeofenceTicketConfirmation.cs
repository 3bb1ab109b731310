/*
 * Plain data holder for a confirmed ticket in the geofencing models: theater, buyer email,
 * showtime start and concession pickup times, movie and showtime ids, and a snacks-purchase flag.
 */
using System;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Models.Geofencing
{
    public class GeofenceTicketConfirmation
    {
        public BasicTheater Theater { get; set; }

        public string Email { get; set; }

        public DateTime ConcessionPickupTime { get; set; }

        public DateTime ShowtimeStartTime { get; set; }

        public int MovieId { get; set; }

        public string MovieName { get; set; }

        public int ShowtimeId { get; set; }

        public bool SnacksInATapPurchase{ get; set; }

    }
}
