/*
 * An empty UnitResults base for result holders; UIConstants, with unit codes, project status
 * strings, status bar icon ids and image path parts; and MotionResults, which stores figures for a
 * motion profile and its graph point lists. MotionResults only keeps what callers assign: it
 * computes nothing, and its change flags stay false until set.
 */
using System;
using System.Collections;

namespace DRAVEVIO.MCSize.Globals
{
    /// <summary>
    /// Empty base with a no-op constructor; derived result classes hold all the state, so a
    /// UnitResults reference must be cast to reach any value.
    /// </summary>
    public class UnitResults
    {

        public UnitResults()
        {
        }
    }

    /// <summary>
    /// Constants
    /// </summary>
    public class UIConstants
    {
        #region Constants
        /// <summary>
        /// Two-letter codes, distinct from the words in Constants.SUPPLYUNIT, INVERTERUNIT and
        /// MOTORUNIT, so text in one form never equals the other.
        /// </summary>
        public const string TRANSFORMER = "TR";
        public const string SUPPLY = "SU";
        public const string INVERTER = "IN";
        public const string MOTOR = "MO";
        public const string REDUCTION = "RN";
        public const string MECHANICS = "MS";
        public const string MOTION = "MN";
        #endregion

        #region Specific Constants
        /// <summary>
        /// Three characters ending in the digit zero, not the letter O.
        /// </summary>
        public const String GLOBAL = "GL0";
        #endregion

        #region Project Status
        public const string PROJECTDSD = "DriveSize/MCSize Single drive";
        public const string PROJECTDMD = "DriveSize/MCSize Regenerative drive";
        #endregion

        #region Status bar icon Ids
        /// <summary>
        /// Declared public static int, not const or readonly, so any code can reassign an id at run
        /// time and every later reader sees the new value.
        /// </summary>
        public static int SAVEICON = 2;
        public static int SAVEICON_DISABLED = 25;
        public static int DUTYCYCLEICON = 5;
        public static int NETWORKCHECKICON = 6;
        public static int DIMENSIONICON = 7;
        public static int SHOWDETAILSICON = 8;
        public static int SHOWGRAPHICON = 9;
        public static int UNITSELECTEDICON = 10;
        public static int USERSELECTIONICON = 11;
        public static int SHOWGRAPH_DISABLED = 12;
        public static int SHOWDETAILS_DISABLED = 13;
        public static int USERSELECTION_DISABLED = 14;
        public static int TRANSFORMERICON = 15;
        public static int INVERTERICON = 16;
        public static int MOTORICON = 17;
        public static int REDUCTIONICON = 18;
        public static int MECHANICSICON = 19;
        public static int REDUCTION_MODIFIED = 23;
        public static int MECHANICS_MODIFIED = 24;
        #endregion

        #region General constants
        /// <summary>
        /// The folder matches the one in Constants.MCDRIVE_ICON; a file name placed between
        /// APPIMAGEPATH and IMAGETYPE forms a relative path ending in .PNG.
        /// </summary>
        public const string APPIMAGEPATH = "\\Image\\";
        public const string IMAGETYPE = ".PNG";
        #endregion
    }

    /// <summary>
    /// This class is a parent for all motion results
    /// </summary>
    public class MotionResults : UnitResults
    {
        #region Variable declarations
        private float maxVelocity;
        private float maxDynVelocity;
        /// <summary>
        /// scurve backs Scurve, while FullSCurve is an auto-property with its own hidden field;
        /// setting one flag leaves the other unchanged.
        /// </summary>
        private bool scurve;
        private float totalTime;
        private float totalDistance;
        private int maxSegmentIndex;
        private float acceleration;
        private float accelTime;
        private float deceleration;
        private float deceltime;
        /// <summary>
        /// ArrayList stores items as object, so graph entries have no declared element type and
        /// must be cast when read; all three lists start null.
        /// </summary>
        private ArrayList speedGraph;
        private ArrayList displacementGraph;
        private ArrayList accelerationGraph;
        /// <summary>
        /// Both change flags start false and change only when a caller assigns them.
        /// </summary>
        private bool isMotionChanged;
        private bool isAirGapValuesChanged;
        #endregion

        #region Constructors

        #endregion

        #region Properties
        public float MaxVelocity
        {
            get { return maxVelocity; }
            set { maxVelocity = value; }
        }

        public float MaxDynVelocity
        {
            get { return maxDynVelocity; }
            set { maxDynVelocity = value; }
        }
        public bool Scurve
        {
            get { return scurve; }
            set { scurve = value; }
        }
        public bool FullSCurve { get; set; }

        public float TotalTime
        {
            get { return totalTime; }
            set { totalTime = value; }
        }
        public float TotalDistance
        {
            get { return totalDistance; }
            set { totalDistance = value; }
        }
        /// <summary>
        /// MaxSegmentIndex starts at 0, which is also the first valid index, so a value that was
        /// never set cannot be told from index 0.
        /// </summary>
        public int MaxSegmentIndex
        {
            get { return maxSegmentIndex; }
            set { maxSegmentIndex = value; }
        }
        public float Acceleration
        {
            get { return acceleration; }
            set { acceleration = value; }
        }
        public float AccelTime
        {
            get { return accelTime; }
            set { accelTime = value; }
        }
        public float Deceleration
        {
            get { return deceleration; }
            set { deceleration = value; }
        }
        public float Deceltime
        {
            get { return deceltime; }
            set { deceltime = value; }
        }
        /// <summary>
        /// Getter and setter pass the list reference through, so adding to the returned list
        /// changes the stored graph.
        /// </summary>
        public ArrayList SpeedGraph
        {
            get { return speedGraph; }
            set { speedGraph = value; }
        }
        public ArrayList DisplacementGraph
        {
            get { return displacementGraph; }
            set { displacementGraph = value; }
        }
        public ArrayList AccelerationGraph
        {
            get { return accelerationGraph; }
            set { accelerationGraph = value; }
        }
        public bool IsMotionChanged
        {
            get { return isMotionChanged; }
            set { isMotionChanged = value; }
        }

        public bool IsAirGapValuesChanged
        {
            get { return isAirGapValuesChanged; }
            set { isAirGapValuesChanged = value; }
        }

        #endregion
    }

}
