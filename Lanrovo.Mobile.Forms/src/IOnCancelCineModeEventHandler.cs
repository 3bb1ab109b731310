/*
 * Declares the handler signature for cine mode cancel events, which carry CancelCineModeEventArgs.
 */
namespace Lanrovo.Mobile.Forms
{ 
    public delegate void OnCancelCineModeEventHandler(object sender, CancelCineModeEventArgs e);
}
