/*
 * Empty IterableApiResponse subclass that serves as UpdateEmailAsync's distinct response type.
 */
namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    #region Public Class UpdateEmailResponse

    public class UpdateEmailResponse : IterableApiResponse
    {
    }

    #endregion

}
