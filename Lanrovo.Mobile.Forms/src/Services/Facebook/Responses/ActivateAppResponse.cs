/*
 * Activation reply; callers read only the inherited Success flag.
 */
namespace Lanrovo.Mobile.Forms.Services.Facebook.Responses
{
	public class ActivateAppResponse: BaseResponse
	{
	}
}
