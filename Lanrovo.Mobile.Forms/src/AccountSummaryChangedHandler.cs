/*
 * Declares a parameterless, void callback type, so subscribers learn only that a change happened
 * and get no data about it.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms {
    public delegate void AccountSummaryChangedHandler();
}
