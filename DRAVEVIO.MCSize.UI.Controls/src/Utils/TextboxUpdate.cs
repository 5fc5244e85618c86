/*
 * Declares a callback that passes its sender with a parameter name and text value.
 */
namespace DRAVEVIO.MCSize.UI.Controls.Utils
{
    public delegate void TextboxUpdate(object sender, string paramName, string txtValue);
}
