/*
 * Carries a movie and a change action bundled in a nested Parameters object, which becomes the
 * message's Value; the constructor also assigns both to Movie and Action so they can be read
 * directly. Parameters cannot be changed after construction.
 */
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Messaging.Messages;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;

namespace Lanrovo.Mobile.Forms.Messages
{
    public class WatchListChangeMessage : ValueChangedMessage<WatchListChangeMessage.Parameters>
    {
        public MovieMetaData Movie { get; protected set; }
        public WatchListChangeAction Action { get; protected set; }

        /// <summary>
        /// parms must not be null, because both of its properties are read here.
        /// </summary>
        public WatchListChangeMessage(Parameters parms) : base(parms)
        {
            Movie = parms.Movie;
            Action = parms.Action;
        }

        public class Parameters
        {
            public MovieMetaData Movie { get; }
            public WatchListChangeAction Action { get; }

            public Parameters(MovieMetaData movie, WatchListChangeAction action)
            {
                Movie = movie;
                Action = action;
            }
        }
    }
}
