/*
 * Standard sender-plus-arguments event handler signature whose payload is
 * FavoriteTheaterToggledArgs.
 */
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms {
    public delegate void FavoriteTheaterToggledHandler(object sender, FavoriteTheaterToggledArgs e);
}
