/*
 * Declares a callback that passes its sender with one parameter name and value.
 */
namespace DRAVEVIO.MCSize.UI.Controls
{
    public delegate void GridTextboxUpdate(object sender, string paramName, string paramValue);
}
