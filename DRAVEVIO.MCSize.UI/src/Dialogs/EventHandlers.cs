/*
 * Declares three internal parameterless callback signatures; only ValidateOnDelete returns a
 * value, a bool.
 */
namespace DRAVEVIO.MCSize.UI.Dialogs
{
	internal delegate void InsertKeyPress();
	internal delegate void EditComplete();
	internal delegate bool ValidateOnDelete();
}
