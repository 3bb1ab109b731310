using System;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// How often a bulletin was seen and whether it was dismissed, so a dismissed bulletin stays
    /// hidden until it is published again.
    /// </summary>
    public class BulletinTracking
    {
        public int Id { get; set; }
        public DateTime LastPublishedDate { get; set; }
        public bool Dismissed { get; set; }
        public int NumberOfViews { get; set; }
    }

    /// <summary>
    /// The hot-movie panel shown, or dismissed, for one movie.
    /// </summary>
    public class HotMovieTracking
    {
        public string Id { get; set; }
        public bool ShowView { get; set; }
    }

    /// <summary>
    /// A showtime the customer added to a device calendar.
    /// </summary>
    public class CalendarEventTracking
    {
        public string Id { get; set; }
        public string ExternalId { get; set; }
        public string Title { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public class SelectedTheaterChangedArgs : EventArgs
    {
        public BasicTheater SelectedTheater { get; set; }
    }

    public class SelectedDateChangedArgs : EventArgs
    {
        public DateTime SelectedDate { get; set; }
    }

    public class MobileSettingChangedArgs : EventArgs
    {
        public string SettingName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }

    public class RegisterGiftCardEventArgs : EventArgs
    {
        public GiftCard RegisteredGiftCard { get; set; }
    }
}
