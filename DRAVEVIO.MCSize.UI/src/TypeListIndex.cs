namespace DRAVEVIO.MCSize.UI
{
	/// <summary>
	/// Rows of the motion results and of the segment data: acceleration, deceleration, and the
	/// third segment, which holds the deceleration when it is not a zero-acceleration tolerance row.
	/// </summary>
	internal enum TypeListIndex
	{
		Accel = 0,
		Decel = 1,
		TriDecel = 2,
		ToleranceVal = 2
	}
}
