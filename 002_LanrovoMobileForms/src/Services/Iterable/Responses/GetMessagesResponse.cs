namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class GetMessagesResponse

    /// <summary>
    /// Reply of api/inApp/getMessages. Iterable.GetMessages returns an empty one when the call
    /// fails.
    /// </summary>
    public class GetMessagesResponse
    {
    }

    #endregion
}
