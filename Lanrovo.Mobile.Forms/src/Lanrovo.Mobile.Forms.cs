/*
 * Declares the event arguments raised when login state or a theater's favorite status changes,
 * plus two containers that group ticket and concession confirmations, in full or mini form, with a
 * flag for online ones.
 */
using System;
using System.Collections.Generic;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms
{
    public class LoginStateChangedArgs : EventArgs
    {
        public bool IsLoggedIn { get; set; }
    }


    public class MyConfirmatonsResponse
    {
        public bool IncludesOnlineConfirmations { get; set; }
        public List<TicketConfirmation> TicketConfirmations { get; set; }
        public List<ConcessionConfirmation> ConcessionConfirmations { get; set; }

        /// <summary>
        /// The constructor starts both lists empty, so callers can add to them or loop over them
        /// without checking for null.
        /// </summary>
        public MyConfirmatonsResponse()
        {
            TicketConfirmations = new List<TicketConfirmation>();
            ConcessionConfirmations = new List<ConcessionConfirmation>();
        }
    }
    public class MyConfirmatonMinisResponse
    {
        public bool IncludesOnlineConfirmations { get; set; }
        public List<TicketConfirmationMini> TicketConfirmationMinis { get; set; }
        public List<ConcessionConfirmationMini> ConcessionConfirmationMinis { get; set; }

        /// <summary>
        /// As with the full response, both mini lists start empty rather than null.
        /// </summary>
        public MyConfirmatonMinisResponse()
        {
            TicketConfirmationMinis = new List<TicketConfirmationMini>();
            ConcessionConfirmationMinis = new List<ConcessionConfirmationMini>();
        }
    }

    public class FavoriteTheaterToggledArgs : EventArgs
    {
        public bool IsFavorite { get; set; }
        public BasicTheater Theater { get; set; }
        /// <summary>
        /// The args carry their own Sender, in addition to the sender parameter of a standard event
        /// handler.
        /// </summary>
        public object Sender { get; set; }
    }
}
