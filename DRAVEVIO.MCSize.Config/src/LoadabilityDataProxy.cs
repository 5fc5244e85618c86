/*
 * Two plain data holders with get/set properties and empty constructors. LoadabDerType pairs a
 * type name with a HashList called Curves; LoadabCurves pairs a curve name with a HashList called
 * Size.
 */
using System.Xml.Serialization;
using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.Config
{
	public class LoadabCurves
	{
		//Variables
		private string curve;
		/// <summary>
		/// Stays null until it is set, because nothing in this class creates the list.
		/// </summary>
		private HashList size;

		//Get and Set functions
		public string Curve
		{
			get
			{
				return this.curve;
			}
			set
			{
				this.curve = value;
			}
		}

		public HashList Size
		{
			get
			{
				return this.size;
			}
			set
			{
				this.size = value;
			}
		}

		public LoadabCurves()
		{
		}
	}
	public class LoadabDerType
	{
		//Variables
		private string derType;
		private HashList curves;
		
		//Get and Set functions
		public string DerType
		{
			get
			{
				return this.derType;
			}
			set
			{
				this.derType = value;
			}
		}

		public HashList Curves
		{
			get
			{
				return this.curves;
			}
			set
			{
				this.curves = value;
			}
		}


		public LoadabDerType()
		{
		}
	}
}
