using System;

namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// FloatPoint class declaration
	/// </summary>
	[Serializable]
	public struct FloatPoint
	{
		public float X;

		public float Y;

	}
}
