namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A titled text from the server, such as a generic message or a status panel message.
    /// </summary>
    public class Message
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
