using System;
using System.Collections;

namespace DRAVEVIO.MCSize.Project
{
	[Serializable()]
	public class UnitParam
	{
		// Summary:
		//     ArrayList of stored items for this parameter. They are of a specialised type
		//     depending on the Parameter type.
		private string unit = string.Empty;
		private System.Collections.ArrayList items;
		
		// Summary:
		//     Name of the unit parameters/design rules.
		private string unitParamName = string.Empty;
		
		// Summary:
		//     ParameterText is a node-specific format of the parameter, usually something
		//     catchy to display on the left-side tree.
		private string txtValue = string.Empty;
		
		// Summary:
		//     ParameterValue is a node-specific format of the parameter, usually a numeric
		//     value.
		private string objValue = string.Empty;
		
		// Summary:
		//     Name of the category containing these parameters
		private string category = string.Empty;

		/// <summary>
		/// Items starts as an empty list rather than null, and stays so until Destroy or the setter
		/// replaces it.
		/// </summary>
		public UnitParam()
		{
			items = new System.Collections.ArrayList();
		}

		public System.Collections.ArrayList Items
		{
			set
			{
				items = value;
			}
			get
			{
				return items;
			}
		}
		
		public string Name
		{
			set
			{
				unitParamName = value;
			}
			get
			{
				return unitParamName;
			}
		}

		public string Value
		{
			set
			{
				objValue = value;
			}
			get
			{
				return objValue;
			}
		}

		public string Category
		{
			set
			{
				category = value;
			}
			get
			{
				return category;
			}
		}
		public string TextValue
		{
			set
			{
				txtValue = value;
			}
			get
			{
				return txtValue;
			}
		}

		public string Unit
		{
			set
			{
				unit = value;
			}
			get
			{
				return unit;
			}
		}
		
		public void Destroy()
		{
			// The empty catch means Destroy never throws to its caller.
			try 
			{
				if (items != null)
				{
					for (int x = items.Count ; x >= 1 ; x--)
					{
						items.Remove(x);
					}
					// After Destroy, Items is null, so CopyParameter and other readers of Items
					// throw until a new list is assigned.
					items = null;
				}
			}
			catch
			{
				
			}
		}


		/// <summary>
		/// Copies the scalar fields as they are. How Items is copied depends on Name.
		/// </summary>
		internal UnitParam CopyParameter()
		{
			UnitParam u=new UnitParam();
			u.Category=this.Category;
			u.Name=this.Name;
			u.Unit=this.Unit;
			u.TextValue=this.TextValue;
			u.Value=this.Value;

			// An empty list leaves the copy with the fresh empty ArrayList from its constructor. A
			// null Name throws here, but only when there are items.
			if (this.Items.Count>0)
			{
				if (this.Name.Equals("LoadProfile"))
				{
					
					// Every entry must be a SupplyParamItem here, or the foreach cast throws
					// InvalidCastException.
					foreach(SupplyParamItem s in this.Items)
						u.Items.Add(s.Clone());

				}
				else if (this.Name.Equals("LoadCycle"))
				{
					// For "LoadCycle" the copy gets its own list; the FloatPoint items are
					// values, so it shares nothing with this parameter.
					u.Items=new ArrayList(this.Items);

				}
			else
			{
				// Any other parameter must hold only UnitParamItem entries, or the foreach cast
				// throws InvalidCastException.
				foreach (UnitParamItem up in this.Items)
					u.Items.Add(up.Clone());
			}

			}

			return u;
		}
	}


	[Serializable()]
	public class UnitParamItem
		{


		private int rowNum;
		private float time;
		private float speed;
		private float distance;
		private DRAVEVIO.MCSize.Globals.CurveType curveType;
		private string segmentType;
		private float accelDecl;

		public int RowNum
		{
			get
			{
				return this.rowNum;
			}
			set
			{
				this.rowNum = value;
			}
		}

		public float Time
		{
			get 
			{
				return this.time;
			}
			set
			{
				this.time = value;
			}
		}

		public float Speed
		{
			get
			{
				return this.speed;
			}
			set
			{
				this.speed = value;
			}
		}

		public float Distance
		{
			get 
			{
				return this.distance;
			}
			set
			{
				this.distance = value;
			}
		}

		public DRAVEVIO.MCSize.Globals.CurveType TypeOfCurve
		{
			get
			{
				return this.curveType;
			}
			set
			{
				this.curveType = value;
			}
		}

		public string SegmentType
		{
			get
			{
				return this.segmentType;
			}
			set
			{
				this.segmentType = value;
			}
		}

		public float AccelDecl
		{
			get
			{
				return this.accelDecl;
			}
			set
			{
				this.accelDecl = value;
			}
		}


		/// <summary>
		/// Builds a new item from distance, speed, curve type, segment type, row number, time and acceleration.
		/// These are value types or an immutable string, so the copy shares no state with the original.
		/// </summary>
		public UnitParamItem Clone()
		{

			UnitParamItem u=new UnitParamItem();
			u.Distance=this.distance;
			u.Speed=this.speed;
			u.TypeOfCurve=this.curveType;
			u.SegmentType=this.segmentType;
			u.RowNum=this.RowNum;
			u.Time=this.Time;
			u.AccelDecl=this.AccelDecl;

			return u;
		}
	
	}

	[System.Serializable]
	class UnitResult
	{
		private string name;
		private string resType;
		private string resGroup;
		private DRAVEVIO.MCSize.Globals.HashList items;
		private DRAVEVIO.MCSize.Globals.HashList graph;

		/// <summary>
		/// Strings start empty and both lists start new, so no member is null after construction.
		/// </summary>
		internal UnitResult()
		{
			this.name="";
			this.resType="";
			this.resGroup="";
			this.items=new DRAVEVIO.MCSize.Globals.HashList();
			this.graph=new DRAVEVIO.MCSize.Globals.HashList();
		}

		internal string Name
		{
			get
			{
				return name;
			}
			set
			{
				name=value;
			}
		}

		internal string ResGroup
		{
			get
			{
				return resGroup;
			}
			set
			{
				resGroup=value;
			}
		}

		internal string ResType
		{
			get
			{
				return resType;
			}
			set
			{
				resType=value;
			}
		}

		internal DRAVEVIO.MCSize.Globals.HashList Items
		{
			get
			{
				return this.items;
			}
			set
			{
				this.items=value;
			}
		}

		internal DRAVEVIO.MCSize.Globals.HashList Graph
		{
			get
			{
				return this.graph;
			}
			set
			{
				this.graph=value;
			}
		}


	}
}
