/*
 * Declares the delegate signature for login events, taking the sender and a LoginEventArgs.
 */
using System.Windows.Forms;

namespace Draberix.Controls.AccessControl
{
    public delegate void LoginEventHandler(object sender, LoginEventArgs e);
}
