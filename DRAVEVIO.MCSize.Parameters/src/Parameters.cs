/*
 * Supplies static lookup tables that describe motion-profile inputs and outputs, each handed back
 * as a two-dimensional string array stored in a caller-supplied Hashtable under the empty-string
 * key. GetMotionParameters lists the input parameters with their kind, label and unit, and
 * GetMotionResults lists the result fields in the same way. GetMotionParDetails takes one name
 * from those lists and returns its allowed options or its numeric range and default. Every method
 * calls Hashtable.Add with the same key, so each call needs a Hashtable that does not already hold
 * that key; otherwise Add throws ArgumentException.
 */
#region Using directives

using System;
using DRAVEVIO.MCSize.Globals;
using System.Collections;

#endregion

#region General information

/**This module can be used to derive all parameter variables of the Product Parameters.*/

#endregion

namespace DRAVEVIO.MCSize.Parameters
{
    /// <summary>
    /// 调整参数
    /// </summary>
#pragma warning disable 1591
    public partial class Parameters
    {

        #region
        /// <summary>
        /// 根据参数名返回参数的详细描述
        /// </summary>
        public static void GetMotionParDetails(string parName, Hashtable ht)
        {

            // Stays null when parName matches no case, including an unmatched spelling or case,
            // and that null is what gets stored in the Hashtable.
            string[,] parArray = null;
            // Each row has five columns: a label, its value, then three empty strings. ENUM
            // parameters list one row per option with its numeric code, and NUM parameters give
            // Decimals, MinValue, MaxValue and Default rows.
            switch (parName)
            {

                // The final "Default" row repeats the code of the option to preselect; here "0"
                // selects "Simple cyclic".
                case "LoadType":
                    parArray = new String[,]
                    {
                         {"Simple cyclic", "0", "", "", "" },
                         {"Multiform cyclic","1","","",""},
                         {"Default","0","","",""}
                    };

                    break;

                case "GraphType":
                    parArray = new String[,]
                    {
                        {"Speed vs. time", "0","","","" },
                        {"Displacement vs. time","1","","",""},
                        {"Default","0","","",""}
                    };
                    break;

                // Codes run from 0 to 3 in row order; for example "Triangular 1/2,1/2" is code
                // "2", and the default "0" selects the 1/3,1/3,1/3 trapezoid.
                case "ProfileType":
                    parArray = new String[,]
                    {
                        {"Trapezoidal 1/3,1/3,1/3","0","","","" },
                        {"Trapezoidal 1/4,1/2,1/4","1","","",""},
                        {"Triangular 1/2,1/2","2","","",""},
                        {"UserDefined","3","","",""},
                        {"Default","0","","",""}

                    };
                    break;

                case "AccelType":
                    parArray = new String[,]
                    {
                        {"Linear","0","","","" },
                        {"1/4 s curve","1","","",""},
                        {"5/8 s curve","2","","",""},
                        {"Full s curve","3","","",""},
                        {"Default","0","","",""}

                    };
                    break;

                // Values are kept as strings and must be parsed by the reader; here the range is
                // -90000 to 90000 with one decimal and a default of 10.
                case "MovementDistance":
                    parArray = new String[,]
                    {
                        {"Decimals","1","","",""},
                        {"MinValue","-90000","","",""},
                        {"MaxValue","90000","","",""},
                        {"Default","10","","",""}

                    };
                    break;

                // The minimum is 0.001 rather than 0, so a zero movement time falls outside the
                // range, while the default of 5 lies within 0.001 to 900.
                case "MovementTime":
                    parArray = new String[,]
                    {
                        {"Decimals","1","","",""},
                        {"MinValue","0.001","","",""},
                        {"MaxValue","900","","",""},
                        {"Default","5","","",""}

                    };
                    break;

                // Unlike the time values above, dwell time allows 0 and also defaults to 0.
                case "DwellTime":
                    parArray = new String[,]
                    {
                        {"Decimals","1","","",""},
                        {"MinValue","0","","",""},
                        {"MaxValue","900", "", "", ""},
                        {"Default","0","","",""}

                    };
                    break;

                // Here the default equals the minimum, so an unset acceleration time starts at
                // 0.001.
                case "AccelerationTime":
                    parArray = new String[,]
                    {
                        {"Decimals","1","","",""},
                        {"MinValue","0.001","","",""},
                        {"MaxValue","900","","",""},
                        {"Default","0.001","","",""}

                    };
                    break;

                case "DecelerationTime":
                    parArray = new String[,]
                    {
                        {"Decimals","1","","",""},
                        {"MinValue","0.001","","",""},
                        {"MaxValue","900","","",""},
                        {"Default","0.001","","",""}

                    };
                    break;

                // Acceleration and Deceleration have detail tables here but are not rows of
                // GetMotionParameters; they appear in GetMotionResults instead.
                case "Acceleration":
                    parArray = new String[,]
                    {
                        {"Decimals","1","","",""},
                        {"MinValue","-90000","","",""},
                        {"MaxValue","90000","","",""},
                        {"Default","0","","",""}

                    };
                    break;

                case "Deceleration":
                    parArray = new String[,]
                    {
                        {"Decimals","1","","",""},
                        {"MinValue","-90000","","",""},
                        {"MaxValue","90000","","",""},
                        {"Default","0","","",""}

                    };
                    break;

                // These rows name the fields of one segment and do not follow the
                // Decimals/MinValue/MaxValue/Default layout used by the NUM cases.
                case "SegmentData":
                    parArray = new String[,]
                    {
                        {"CurveType","0","","",""},
                        {"Time","-90000","","",""},
                        {"Speed","90000","","",""},
                        {"Distance","0","","",""},
                        {"SegmentType","1","","",""},
                        {"AccelDecl","0","","",""}

                    };
                    break;

                case "DistanceUnit":
                    parArray = new String[,]
                    {
                        {"Meter","0","","","" },
                        {"MeterPerSec","1","","",""},
                        {"Degree","2","","",""},
                        {"Revolutions","3","","",""},
                        {"RPM","4","","",""},
                        {"Default","0","","",""}

                    };
                    break;
            }

            // The Hashtable is keyed by the empty string, so it holds only one table; calling Add
            // again on the same Hashtable throws instead of replacing the entry.
            ht.Add("", parArray);

        }

        #endregion


        #region Properties

        /// <summary>
        /// 参数frame material，只读。
        /// </summary>
        static public FrameMaterial FrameMaterial
        {
            get;
            // The private setter means only code inside the Parameters class can assign this
            // value; outside callers can only read it.
            private set;
        }

        /// <summary>
        /// Follows the same pattern: publicly readable, assignable only from within Parameters.
        /// </summary>
        static public OverloadMode Overload { get; private set; }

        #endregion


        #region
        /// <summary>
        /// 与共享数据库中的motion参数对应
        /// </summary>
        public static void GetMotionParameters(Hashtable ht)
        {

            // Eleven columns per row: name, kind (ENUM, NUM or ARRAY), display label, unit, the
            // "LOAD" group, then six empty strings. Each name in the first column is also a case
            // of GetMotionParDetails, so it can be passed there to fetch its options or range.
            string[,] parArray =
            {
                {"LoadType","ENUM","Load type","","LOAD","","","","","",""},
                {"ProfileType","ENUM","Profile type", "", "LOAD","","","","","",""},
                {"AccelType","ENUM","Accel/Decgel type","","LOAD","","","","","",""},
                {"MovementDistance","NUM","Movement distance [m]","[m]", "LOAD","","","","","",""},
                {"MovementTime","NUM","Movement time [s]", "[s]","LOAD","","","","","",""},
                {"DwellTime","NUM","Dwell time [s]", "[s]","LOAD","","","","","",""},
                {"AccelerationTime","NUM","Acceleration time [s]", "[s]","LOAD","","","","","",""},
                {"DecelerationTime","NUM","Deceleration time [s]","[s]","LOAD","","","","","",""},
                {"SegmentData","ARRAY","SegmentData","","LOAD","","","","","",""},
                {"GraphType","ENUM","Graph type", "","LOAD","","","","","",""},
                {"DistanceUnit","ENUM","unit","","LOAD","","","","","",""}
            };

            // Stored under the same empty-string key as the other tables, so this needs its own
            // Hashtable, separate from the ones passed to GetMotionParDetails or GetMotionResults.
            ht.Add("", parArray);

        }
        #endregion



        #region
        public static void GetMotionResults(Hashtable ht)
        {
            // Four columns per row: name, display label, the "RES" group and unit. The rows
            // without a unit (SCurve, DimState, TypeDesignation) leave the fourth column empty.
            string[,] parArray =new String[,]
                {
                    {"AccelerationTime","Acceleration time [s]","RES","[s]"},
                    {"DecelerationTime","Deceleration time [s]","RES","[s]"},
                    {"Acceleration","Acceleration [m/s^2]","RES","[m/s^2]"},
                    {"Deceleration","Deceleration [m/s^2]","RES","[m/s^2]"},
                    {"MaxVelocity","Max velocity [m/s]","RES","[m/s]"},
                    {"MaxDynPwrVelocity","Velocity at max dyn. power [m/s]","RES","[m/s]"},
                    {"SCurve","SCurve","RES",""},
                    { "DimState","DimState","RES",""},
                    { "TypeDesignation","TypeDesignation", "RES", ""}   
                 };


            ht.Add("", parArray);


        }
        #endregion


        /// <summary>
        /// Static, so a single set of these counters is shared by every caller, and each one starts
        /// at zero.
        /// </summary>
        static private int inductionMotIndex = 0;
        static private int servoMotIndex = 0;
        static private int userServoMotCnt = 0;
        static private int userInductionMotCnt = 0;
    }

#pragma warning restore 1591
}
