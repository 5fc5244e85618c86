/*
 * Gathers shared static helpers: numeric constants, registry key paths and assembly file names,
 * process-wide lists and databases, a log writer, and conversions used across the program. Static
 * initialisers open the log file and capture the current culture's decimal separator the first
 * time the class is touched. ReadString must run before anything reads conn1 or conn2, because it
 * is the only code shown that fills them. The other methods are stand-alone functions over
 * numbers, strings, images and node identifiers.
 */
using System.Collections;

namespace DRAVEVIO.MCSize.Globals
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using System.IO;
	using System.Text;
	using System.Threading;
	using System.Security.Cryptography;

	/// <summary>
	/// Utility covers all generic methods like constants, converting data
	/// across different data types.
	/// </summary>
	public class Utility
	{
		#region Constants

		/// <summary>
		/// Pi rounded to single precision; mixing it with Math.PI gives slightly different results.
		/// </summary>
		public const float PI = 3.1415926535897931f;
		public const float GRAVITY = 9.810f;
		public const int TWO = 2;
		public const int FOUR = 4;
		public const int TEN = 10;
		public const int SIXTY = 60;
        public const int THOUSAND = 1000;        
        public const int ONEEIGHTY = 180;
		/// <summary>
		/// 60 / (2 * pi), roughly 9.549, converts rad/s to rpm: 100 rad/s times 9.549 gives about
		/// 954.9 rpm. The division runs in double before the cast to float.
		/// </summary>
		public const float THIRTYBYPI = (float)(60d / (TWO * Math.PI));
		public const float FASTESTLEVEL = 1e-3f;
		public const float WINDERINTERVAL = 0.1f;
		/// <summary>
		/// Static but not const or readonly, so any code can change it at runtime and every later
		/// reader sees the new value.
		/// </summary>
		public static int NUM_POINTS_PER_S_CURVE = 20;

		/// <summary>
		/// Registry key paths; the _US set points to a parallel tree. The static ones can be
		/// reassigned at runtime, while const values are copied into calling assemblies at build
		/// time.
		/// </summary>
		public const string MCSZ_REG_COMPONENTS_CONFMOTOR = @"SOFTWARE\DRAVEVIO Oy\DriveSize2\Components\";
		public static string MCSZ_REG_COMMON = @"SOFTWARE\DRAVEVIO Oy\DriveSize2\Components\4.0\MCSize\Common";
		public static string DRIVESIZE_STARTER = @"SOFTWARE\DRAVEVIO Oy\DriveSize2\Starter";

		public const string MCSZ_REG_COMPONENTS_CONFMOTOR_US = @"SOFTWARE\DRAVEVIO Oy\DriveSize2US\Components\";
		public static string MCSZ_REG_COMMON_US = @"SOFTWARE\DRAVEVIO Oy\DriveSize2US\Components\4.0\MCSize\Common";
		public static string DRIVESIZE_STARTER_US = @"SOFTWARE\DRAVEVIO Oy\DriveSize2US\Starter";
		public static string DRIVESIZE_STARTER_HOMEPATH = "HomePath";

		public const string Exeversion = "DRAVEVIO.MCSize.UI.exe" ;
        public const string GUIversion = "DRAVEVIO.MCSize.UI.dll";
        public const string CONTROLDLL = "DRAVEVIO.MCSize.UI.Controls.dll";
        public const string PROJECTDLL = "DRAVEVIO.MCSize.Project.dll";
		#endregion

		public static int UsrInductionMotIndex = -1;

		/// <summary>
		/// These shared lists and databases are null until other code assigns them; nothing in this
		/// class sets them.
		/// </summary>
		public static HashList usrServoFamilyList, usrInductionFamilyList, servoFamilyList, inductionFamilyList;
		public static HashList servoICClassList, servoSizeList;
		public static HashList usrServoICClassList, usrInductionICClassList;

		public static PersistentDB perServoMotor, perInductionMotor, perUserMotor, perDrive;

		/// <summary>
		/// Opened in append mode when the class is first used and flushed after every write. If
		/// opening fails, the exception surfaces as a TypeInitializationException from any Utility
		/// member.
		/// </summary>
		public static StreamWriter errorLog = new StreamWriter(Path.Combine(Path.GetTempPath(), "MCSize.log"), true) { AutoFlush = true };

		/// <summary>
		/// Filled only by ReadString; they stay null if it is never called or the expected keys are
		/// absent.
		/// </summary>
		internal static string conn1, conn2;

		/// <summary>
		/// AppPath is joined directly to the file name, so it must end with a directory separator.
		/// The document needs an appSettings element under its root, and every child of that
		/// element needs a key attribute, otherwise the lookups throw NullReferenceException. Key
		/// "s" fills conn1 and "s1" fills conn2; other keys are ignored, and a repeated key lets
		/// the last entry win.
		/// </summary>
		public static void ReadString(string AppPath)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, the document loader does not fetch external DTDs or entities.
			doc.XmlResolver = null;
			XmlNode node;
			string path = AppPath + "DriveSize.exe.config";

			doc.Load(path);
			node = doc.DocumentElement.SelectSingleNode("appSettings");
			foreach (XmlNode subNode in node.ChildNodes)
			{
				if (subNode.Attributes.GetNamedItem("key").InnerText =="s")
				{
					conn1 = decrypt(subNode.Attributes.GetNamedItem("value").InnerText);						
				}
				else if (subNode.Attributes.GetNamedItem("key").InnerText =="s1")
				{
					conn2 = decrypt(subNode.Attributes.GetNamedItem("value").InnerText);
				}
			}
		}

		/// <summary>
		/// Base64-decodes the input, then streams it through a DES decryptor built with the same
		/// byte array as both key and initialisation vector, and reads the plaintext as text.
		/// Invalid Base64 throws FormatException, and input that was not encrypted with that same
		/// key and IV typically ends in a CryptographicException on padding.
		/// </summary>
		private static string decrypt(string originalString)
		{
			/* Transform the specified region of the string s into an array
				of bytes:*/			
			Byte[] key = new UnicodeEncoding().GetBytes("XXXX");		
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();

			//Convert an 8-bit string into an array of bytes, in base 64
			MemoryStream ms = new MemoryStream(Convert.FromBase64String(originalString));

			CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, key), CryptoStreamMode.Read);			
			StreamReader sr = new StreamReader(cs);
			
			return sr.ReadToEnd();
		}
		
		/// <summary>
		/// function to GetImageFromFile
		/// </summary>
		/// <param name="mechType"></param>
		/// <returns></returns>
		public static Image GetImageFromFile(string AppStartPath, MechanicsType mechType)
		{
			// Enum ToString yields the member name, which becomes the file name, so renaming an
			// enum member requires renaming its image file.
			string imageName = mechType.ToString();
			return getImage(AppStartPath, imageName);
		}

		/// <summary>
		/// Function to getImageFromFile.
		/// </summary>
		/// <param name="gearType"></param>
		/// <returns></returns>
		public static Image GetImageFromFile(string AppStartPath, GearType gearType)
		{
			string imageName = gearType.ToString();
			return getImage(AppStartPath, imageName);
		}

		/// <summary>
		/// Builds AppStartPath + "/Image/" + name + ".PNG". Any failure, such as a missing file or
		/// an unreadable image, yields null, so callers must check the result before drawing.
		/// </summary>
		private static Image getImage(string AppStartPath, string imageName)
		{
			Image img = null;
			string imgPath = AppStartPath + "/Image/" + imageName + ".PNG";
			
			try
			{
				img = Image.FromFile(imgPath);
			}
			catch
			{
				img = null;
			}
			return img;
		}
		
		/// <summary>
		/// Function to take typename and return iconindexnumber
		/// </summary>
		/// <param name="typeName"></param>
		/// <returns></returns>
		public static int GetIconIndex(string typeName)
		{
			// Matches the whole string exactly, unlike GetNodeType, which looks only at the first
			// two characters. Unknown codes and null both fall through to the mechanics icon.
			int icon = UIConstants.MECHANICSICON ;
			switch (typeName)
			{
				case "TR" :
					icon = UIConstants.TRANSFORMERICON ;
					break ;

				case "SU" :
				case "IN" :
					icon = UIConstants.INVERTERICON ;
					break ;

				case "MO" :
					icon = UIConstants.MOTORICON ;
					break ;
				
				case "RN" :
					icon = UIConstants.REDUCTIONICON ;
					break ;

			}
			return icon ;
		}

		/// <summary>
		/// function to get the maximum value in given array and its index
		/// </summary>
		/// <param name="array"></param>
		/// <returns></returns>
		public static int MaxArray(float[] array)
		{
			// Returns the index of the element with the largest absolute value, not the value
			// itself; for {3, -7, 7} it returns 1, because the strict comparison keeps the first
			// tie. An empty array throws at array[0]. If array[0] is NaN, every comparison is
			// false and the result is 0.
			float largest = Math.Abs(array[0]);
			int i = 0 ;
			for ( int j = 0 ; j < array.Length ; ++j )
			{
				if (largest < Math.Abs(array[j]))
				{
					largest = Math.Abs(array[j]);
					i = j ;
				}
			}
			
			return  i;
		}

		/// <summary>
		/// Read once when the type initialises, from the culture of whichever thread touches
		/// Utility first; later culture changes are not seen.
		/// </summary>
		static string	localizedSeperator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		/// <summary>
		/// Function to get globalized String from local String (Does not need special 
		/// XML/SOAP converstion)
		/// </summary>
		/// <param name="localString"></param>
		/// <returns></returns>
		public static string ConvertToGlobal(string localString)
		{
			// Replaces every occurrence of the captured separator with ".", so under a comma
			// culture "1,5" becomes "1.5". Null and empty strings are returned as they are.
			if (localString!=null &&
				localString != String.Empty && 
				localString.Length != 0 && localString.IndexOf(localizedSeperator)>-1)
			{
				localString = localString.Replace(localizedSeperator, ".");
			}
			return localString;
		}

		/// <summary>
		/// Function to get the locale string from 
		/// </summary>
		/// <param name="globalString"></param>
		/// <returns></returns>
		public static string ConvertToLocal(string globalString)
		{
			// Replaces every "." with the captured separator, so under a comma culture "1.5"
			// becomes "1,5".
			if (globalString!=null &&
				globalString != String.Empty && 
				globalString.Length != 0 && globalString.IndexOf(".")>-1)
			{
				globalString = globalString.Replace(".", localizedSeperator);
			}
			return globalString;
		}

		#region Max Min generic Functions
		/// <summary>
		/// When either argument is NaN, x &gt; y is false, so Max returns y: Max(NaN, 1) gives 1
		/// but Max(1, NaN) gives NaN.
		/// </summary>
		public static float Max(float x, float y)
		{
			if (x > y)
			{
				return x;
			}

			return y;
		}
		
		/// <summary>
		/// A NaN argument makes x &gt; y false, so Min returns x, whichever argument that is.
		/// </summary>
		public static float Min(float x, float y)
		{
			if (x > y)
			{
				return y;
			}

			return x;
		}

		public static int Min(int x, int y)
		{
			if (x > y)
			{
				return y;
			}

			return x;
		}
		#endregion
		
		
		static public void ConvertGraphData (bool isConvert, 
			float convertValue, 
			ArrayList graphData, 
			ArrayList tmpGraphData)
		{
			// Clearing first leaves tmpGraphData holding exactly graphData's points. Passing the
			// same list as both arguments empties it and produces no output. Each element must be
			// a FloatPoint, otherwise the cast throws InvalidCastException.
			tmpGraphData.Clear();  
			
			if (isConvert) 
			{
				for (int i = 0 ; i < graphData.Count; i++)
				{                  
					FloatPoint graphF1 = (FloatPoint) graphData[i];
					graphF1.Y = graphF1.Y * convertValue;
					tmpGraphData.Add (graphF1); 
				}
			}
			else
			{
				for (int i = 0 ; i < graphData.Count; i++)
				{                  
					FloatPoint graphF1 = (FloatPoint) graphData[i];
					tmpGraphData.Add (graphF1); 
				}
			}
			
			return; 
		}

		static public object ConvDecimals(object objValue, object decimals)
		{
			double temp;
			double objVal=0; 
			  
			// Returns a boxed double: 0.0 when the value is not numeric. A decimals argument that
			// fails to parse counts as 0, which selects automatic precision by magnitude.
			if (Validate.IsNumeric(objValue.ToString())) 
			{
				double.TryParse (objValue.ToString(), out temp);
				objVal = temp;
				int dec;
				int.TryParse (decimals.ToString(), out dec); 
  
				// Automatic precision: 0.123456 becomes 0.123, 5.6789 becomes 5.68, 45.678 becomes
				// 45.7, and 123.6 becomes 124. An exact zero is left as it is, and Math.Round uses
				// round-half-to-even.
				if (dec == 0) 
				{  
					if(Math.Abs(temp)>0  && Math.Abs(temp)<1 ) 
					{
						objVal = Math.Round (temp, 3);
					}
					else if (Math.Abs(temp)>=1 &&  Math.Abs(temp)<10) 
					{
						objVal = Math.Round (temp, 2);
					}
					else if(Math.Abs(temp)>=10 && Math.Abs(temp)<100) 
					{
						objVal = Math.Round (temp, 1);
					}
					else if (Math.Abs(temp)>=100) 
					{
						objVal = Math.Round (temp, 0);
					}
				} 
				else 
				{
					// Math.Round throws ArgumentOutOfRangeException for a negative dec or one
					// above 15.
					objVal = Math.Round (temp, dec);
				}
			}
			return objVal;
		}

		static public string CheckSQL(string SQL)
		{
			int j; //declarations
			bool flag=false;

			// Any comma with an ASCII digit ('0' to '9', codes 48 to 57) directly before or after
			// it becomes ".", so "x=1,5" becomes "x=1.5". The replacement keeps the length
			// unchanged, which keeps the next search from j + 1 aligned.
			j = SQL.IndexOf(",");
			
			
			if(j!=-1)
			{
				do
				{
					flag=false;
					if(j > 0 && SQL[j-1] >47  && SQL[j-1]<58) 
					{
						flag=true; 
					}
					if(j + 1 < SQL.Length && SQL[j+1] >47  && SQL[j+1]<58)
					{
						flag=true; 
					}
					
					if(flag==true)
					{
						SQL = SQL.Substring(0, j) + "." + SQL.Substring(j+1, SQL.Length-(j+1) );
					}
					j = SQL.IndexOf(",",j+1);
				}
				while(j!=-1); 
			}
			return SQL;	
		}


	   static public float GetRelativeAccuracy(float ploss)
		{
			double zz=0; 
			float jj=0;
			int outInt=0;
			float outValue=0;
			double ex=0;

			if (ploss == 0)
				return 0;

			// Rounds to two or three significant figures. For 1234, ex = 3 and jj = 1.234, which
			// is not above 2.5, so two decimals give 1.23 and the result is 1230. For 300, ex = 2
			// and jj = 3.0, so one decimal gives 300. For a negative input, jj is negative and
			// always takes two decimals: -1234 gives -1230.
			ex = Math.Round( Math.Log( Convert.ToDouble(Math.Abs(ploss)))/
										Math.Log(10),0);
			zz = Math.Pow(10, ex);

            jj = Convert.ToSingle(ploss / zz);

            if (jj > 2.5)
				outInt=1;
			else
				outInt=2;

			outValue = Convert.ToSingle(Math.Round(jj, outInt));

			return Convert.ToSingle(outValue * zz);
		}

		static public NodeType GetNodeType (string strId)
		{
			// Looks only at the first two characters, so "MO12" maps to Motor. A string shorter
			// than two characters throws ArgumentOutOfRangeException, and an unknown prefix
			// returns Global. The "MS" and "MN" prefixes here have no case in GetIconIndex, so
			// they get its default icon.
			switch (strId.Substring (0, 2))
			{
				case "TR" :	return NodeType.Transformer;

				case "SU" :	return NodeType.Supply;

				case "IN" :	return NodeType.Inverter;

				case "MO" :	return NodeType.Motor;

				case "RN" :	return NodeType.Reduction;

				case "MS" :	return NodeType.Mechanics;

				case "MN" :	return NodeType.Motion;
			
				default :		return NodeType.Global;
			}
		}
	
		
		/// <summary>
		/// Function to round the decimals to 3
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static float RoundDecimals(float Value)
		{	
			// Rounds in double, using round-half-to-even, then converts back to float, so 1.23456
			// becomes approximately 1.235, since the float cannot hold it exactly.
			float f = Convert.ToSingle(Math.Round((double)Value, 3));
			return f;
		}
	}
}
