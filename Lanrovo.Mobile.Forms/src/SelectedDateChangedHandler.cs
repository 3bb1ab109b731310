/*
 * Sender-plus-arguments handler signature whose payload is SelectedDateChangedArgs.
 */
namespace Lanrovo.Mobile.Forms {
    public delegate void SelectedDateChangedHandler(object sender, SelectedDateChangedArgs e);
}
