using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Represents a showtime group.
    /// </summary>
    public class ShowtimeGroup : List<MovieShowtimeViewModel>
    {
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowtimeGroup" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="showtimes">The enumerable collection of showtime view models.</param>
        public ShowtimeGroup(string key, IEnumerable<MovieShowtimeViewModel> showtimes) : base(showtimes)
        {
            // Key holds the group's label. The base constructor copies the showtimes into this
            // list, so later changes to the source sequence are not reflected.
            Key = key;
        }
    }
}
