/*
 * Sender-plus-arguments handler signature whose payload is LoginStateChangedArgs.
 */
namespace Lanrovo.Mobile.Forms {
    public delegate void LoginStateChangedHandler(object sender, LoginStateChangedArgs e);
}
