using System.Threading.Tasks;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Services.Facebook
{
    /// <summary>
    /// Every call returns Task&lt;bool&gt;. Purchase tracking is overloaded, so the confirmation's
    /// static type selects the ticket or concession version. A bare null argument matches both
    /// overloads and fails to compile.
    /// </summary>
    public interface IFacebook
    {
        /// <summary>
        /// Tracks when a user launches the mobile application
        /// </summary>
        /// <remarks>
        /// https://developers.facebook.com/docs/app-events/android/
        /// https://developers.facebook.com/docs/app-events/ios/
        /// </remarks>
        /// <returns></returns>
        Task<bool> ActivateAppAsync();

        /// <summary>
        /// Tracks when a user views a movie
        /// </summary>
        /// <remarks>
        /// https://developers.facebook.com/docs/app-events/android/
        /// https://developers.facebook.com/docs/app-events/ios/
        /// </remarks>
        /// <param name="movie"></param>
        /// <returns></returns>
        Task<bool> MovieViewedAsync(Movie movie);

        /// <summary>
        /// Tracks when a user completes a ticket sale
        /// </summary>
        /// <remarks>
        /// https://developers.facebook.com/docs/app-events/android/
        /// https://developers.facebook.com/docs/app-events/ios/
        /// </remarks>
        /// <param name="confirmation"></param>
        /// <returns></returns>
        Task<bool> PurchaseCompletedAsync(TicketConfirmation confirmation);

        /// <summary>
        /// Tracks when a user completes a concession sale
        /// </summary>
        /// <remarks>
        /// https://developers.facebook.com/docs/app-events/android/
        /// https://developers.facebook.com/docs/app-events/ios/
        /// </remarks>
        /// <param name="confirmation"></param>
        /// <returns></returns>
        Task<bool> PurchaseCompletedAsync(ConcessionConfirmation confirmation);
    }
}
