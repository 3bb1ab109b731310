/*
 * Message carrying a selected theater, which stays null until set, plus a string key.
 */
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

	namespace Lanrovo.Mobile.Forms.Messages
{
    public class TheaterSelectedMessage
    {
		public static readonly string MESSAGE = "MainPageGoToTabMessage";
		public BasicTheater SelectedTheater { get; set; } = null;
    }
}
