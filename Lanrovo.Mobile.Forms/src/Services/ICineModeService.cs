/*
 * Contract for a cine mode service bound to a page, with an on/off flag, cleanup, and app sleep
 * and resume hooks.
 */
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.Services
{
    public interface ICineModeService
    {
        bool IsCineModeOn { get; }

        void Initialize(CineModePage cineModePage);
        void CleanUp();

        void OnSleep();
        void OnResume();
    }
}
