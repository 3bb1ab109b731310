/*
 * Purchase reply, read after either purchase overload; it carries only Success.
 */
namespace Lanrovo.Mobile.Forms.Services.Facebook.Responses
{
    public class PurchaseCompletedResponse : BaseResponse
    {
    }
}
