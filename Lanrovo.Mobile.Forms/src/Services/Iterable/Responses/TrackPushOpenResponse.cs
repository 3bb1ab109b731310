/*
 * Empty IterableApiResponse subclass that serves as TrackPushOpenAsync's distinct response type.
 */
namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class TrackPushOpenResponse

    public class TrackPushOpenResponse : IterableApiResponse
    {
    }

    #endregion

}
