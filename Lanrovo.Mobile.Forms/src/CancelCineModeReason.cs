/*
 * Lists the reasons a cine mode session can be cancelled, numbered from zero.
 */
namespace Lanrovo.Mobile.Forms
{
    public enum CancelCineModeReason
    {
        UserCancelled = 0,
        AnsweredPhoneCall = 1,
        SwitchedToAnotherApp = 2,
        RaisedVolumeTimeout = 3,
    }
}
