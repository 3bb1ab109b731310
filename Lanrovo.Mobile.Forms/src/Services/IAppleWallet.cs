/*
 * Contract for adding passes to the Apple Wallet passbook, either by the customerd string or by
 * confirmation number with email, each reporting success as an asynchronous bool.
 */
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Lanrovo.Mobile.Forms.ViewModels;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// AppleWallet Helper
    /// </summary>
    public interface IAppleWallet {
        Task<bool> AddToPassbook(string customerd, TalvabexViewModel vm);
        Task<bool> AddToPassbook(long confirmationNumber, string emailAddress, TalvabexViewModel vm);
    }
}
