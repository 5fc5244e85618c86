/*
 * Callback type that shows a message box for an ErrorType and returns the button chosen.
 */
using System.Windows.Forms;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
	public delegate DialogResult ShowMessageBox(string prompt, string title, MessageBoxButtons buttons, ErrorType errType);
}
