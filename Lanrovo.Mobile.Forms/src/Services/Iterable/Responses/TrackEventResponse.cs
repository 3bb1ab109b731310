namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class TrackEventResponse

    /// <summary>
    /// Adds no members, so that TrackEventAsync has its own return type.
    /// </summary>
    public class TrackEventResponse : IterableApiResponse
    {
    }

    #endregion
}
