/*
 * Lists the outcomes of a cine mode session, numbered from zero, and separates failures that will
 * be retried from those that will not.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public enum CineModeResult
    {
        UserCancelled = 0,
        RewardEarned = 1,
        FailedWillRetry = 2,
        EventCancelled = 3,
        FailedWillNotRetry = 4
    }
}
