/*
 * Shared reply shape; callers treat Success as the whole result of a call.
 */
namespace Lanrovo.Mobile.Forms.Services.Facebook.Responses
{
	public class BaseResponse
	{
		public bool Success { get; set; }
	}
}
