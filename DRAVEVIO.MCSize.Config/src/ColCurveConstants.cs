/*
 * Stores curve constants in a Hashtable keyed by CurveType. Add inserts an entry and Item looks
 * one up by key.
 */
using System.Collections;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	//some colleciton class to store all the curve constants.

	internal class ColCurveConstants
	{
		private Hashtable CurveConstsCollection;
		public ColCurveConstants()
		{
			CurveConstsCollection = new Hashtable();
		}
		public void Add( CurveType key,CurveConstants curveconstant)
		{
			// Hashtable.Add throws ArgumentException when the key is already present, so each
			// curve type can be added only once.
			CurveConstsCollection.Add(key,curveconstant);
		}
		public CurveConstants Item( CurveType key)
		{
			return (CurveConstants)CurveConstsCollection[key];
		}
	}
}
