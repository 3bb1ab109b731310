/*
 * Empty IterableApiResponse subclass that serves as UpdateUserAsync's distinct response type.
 */
namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class UpdateUserResponse

    public class UpdateUserResponse : IterableApiResponse
    {
    }

    #endregion

}
