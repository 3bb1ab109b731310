/*
 * Sender-plus-arguments handler signature whose payload is SelectedTheaterChangedArgs.
 */
namespace Lanrovo.Mobile.Forms {
    public delegate void SelectedTheaterChangedHandler(object sender, SelectedTheaterChangedArgs e);
}
