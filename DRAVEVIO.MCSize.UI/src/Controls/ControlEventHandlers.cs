/*
 * Declares three callback signatures; none has a body, so behaviour lies with the subscribed
 * handlers.
 */
namespace DRAVEVIO.MCSize.UI.Controls
{
	public delegate void AddDeleteSegment(int position, float xLoc, float yLoc, bool isDelete);
	public delegate void GraphDataChanged(int rowNo, double speed, double time, bool calculate);
	public delegate void ClearGridErrors();
}
