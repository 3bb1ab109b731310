namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class IterableApiResponse

    /// <summary>
    /// Iterable's common reply {"msg", "code", "params"}; Code is "Success" when the call
    /// worked. Code, Msg and Params come from BaseResponse.
    /// </summary>
    public class IterableApiResponse : BaseResponse
    {
    }

    #endregion
}
