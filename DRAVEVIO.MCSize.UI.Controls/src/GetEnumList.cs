/*
 * Declares a callback that returns a two-dimensional string array for a unit and enumeration name.
 */
namespace DRAVEVIO.MCSize.UI.Controls
{
    public delegate void GetEnumList(string unitId, string enumName, out string[,] outData);
}
