/*
 * Plain value types with public fields for motion segments, quadrant points, motor-loss terms,
 * catalogue motor data and per-segment results; none has methods, so nothing checks or derives any
 * field.
 */
namespace DRAVEVIO.MCSize.Globals
{
    /// <summary>
    /// SegmentData Holds the Speed,Time,Distance,Curvetype,Segmenttype & Acc/decl rate in a segment
    /// </summary>
    public struct SegmentData
    {
        /// <summary>
        /// A default SegmentData has CurveType 0, the first CurveType value (curairDirect and its
        /// aliases), and a null SegmentType.
        /// </summary>
        public CurveType CurveType;
        public float Time;
        public float Speed;
        public float Distance;
        public string SegmentType;
        public float AccelDecl;
    }

    //Holds the quadrant, speed & torque
    public struct QuadrantValues
    {
        public bool Quadrant;
        public float Speed;
        public float Torque;
    }

    //Motor loss
    public struct InductionMotLoss
    {
        public float fe;
        public float cr;
        public float rh;
        public float cs;
        public float add;
        /// <summary>
        /// sum is an ordinary field; nothing here keeps it equal to the other terms.
        /// </summary>
        public float sum;
        public float kcr;
        public float kfe;
    }

    //Holds complete details of an existing servo motor category
    public struct ExistingServoMotorRequirements
    {
        /// <summary>
        /// Every catalogue value is a string, so numeric use needs a parse, and a default instance
        /// holds null in each field.
        /// </summary>
        public string CatTypeDes;
        public string CatVoltage;
        public string CatFreq;
        public string CatPn;
        public string CatEff;
        public string CatInertia;
        public string CatSpeed;
        public string CatTempRise;
        public string CatPoles;
        public string CatICClass;
        public string CatMcs;
        public string CatMn;
        public string CatMp0;
        public string CatMp1;
        public string CatMp2;
        public string Catn1;
        public string Catn2;
        public string Catn3;
        public string CatKt;
        public string CatRuv;
        public string CatLuv;
        public string CatEMF;
    }

    //Holds complete details of an existing induction motor category
    public struct ExistingInductionMotorRequirements
    {
        /// <summary>
        /// Same string-only layout as the servo struct, with CatPf and CatTmax but none of its
        /// fields from CatMcs onward.
        /// </summary>
        public string CatTypeDes;
        public string CatVoltage;
        public string CatFreq;
        public string CatPn;
        public string CatPf;
        public string CatEff;
        public string CatTmax;
        public string CatInertia;
        public string CatSpeed;
        public string CatTempRise;
        public string CatPoles;
        public string CatICClass;

    }

    //Segment Details
    public struct SegmentData2
    {
        /// <summary>
        /// These two are double while the rest are float, so storing a result into a float field
        /// needs a cast.
        /// </summary>
        public double Duration;
        public double EndTime;
        public float SpeedAtEnd;
        public float Fabs;
        public float Power;
        public float PNegative;
        public float Imotor;
        public float ImotorSquare;
    }
}
