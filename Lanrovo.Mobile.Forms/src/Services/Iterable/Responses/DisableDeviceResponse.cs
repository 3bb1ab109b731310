/*
 * Empty IterableApiResponse subclass that serves as DisableDeviceAsync's distinct response type.
 */
namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class DisableDeviceResponse

    public class DisableDeviceResponse : IterableApiResponse
    {
    }

    #endregion

}
