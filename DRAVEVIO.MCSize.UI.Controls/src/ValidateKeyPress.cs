/*
 * Declares a key-press callback with the same shape as KeyPressEventHandler.
 */
using System.Windows.Forms;

namespace DRAVEVIO.MCSize.UI.Controls
{
    public delegate void ValidateKeyPress(object sender,KeyPressEventArgs e);
}
