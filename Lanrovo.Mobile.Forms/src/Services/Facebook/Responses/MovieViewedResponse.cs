/*
 * Movie-view reply, carrying only the inherited Success flag.
 */
namespace Lanrovo.Mobile.Forms.Services.Facebook.Responses
{
	public class MovieViewedResponse : BaseResponse
	{
	}
}
