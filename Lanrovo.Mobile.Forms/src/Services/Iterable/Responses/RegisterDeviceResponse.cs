/*
 * Empty IterableApiResponse subclass that gives RegisterDeviceAsync its own distinct response
 * type.
 */
#region Using Directives


#endregion

namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class RegisterDeviceResponse

    public class RegisterDeviceResponse : IterableApiResponse
    {
    }

    #endregion
}
