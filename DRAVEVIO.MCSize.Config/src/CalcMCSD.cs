/*
 * Carries the inputs and results of a sizing calculation between the code that fills it and the
 * code that reads it, with no logic of its own. Each property stores or returns a field, so values
 * are never validated, rounded or recomputed. A value read before it is set is its type's default:
 * zero, false or null. The chopper and resistor catalog entries sit beside flags recording whether
 * each was selected. The flags and entries are set separately, so a true flag does not ensure a
 * non-null entry. The graph lists and the Pdc table start null and must be assigned before use.
 */
using System.Collections;

using DRAVEVIO.MCSize.Globals;
namespace DRAVEVIO.MCSize.Config
{
    using DRAVEVIO.MCSize.Data;
    public class CalcMCSD
    {
        /// <summary>
        /// Empty constructor, so every field keeps its default and callers must set whatever later
        /// code reads.
        /// </summary>
        public CalcMCSD() { }

        internal bool IsChopperSelected
        {
            get { return isChopperSelected; }
            set { isChopperSelected = value; }
        }

        internal bool IsResistorSelected
        {
            get { return isResistorSelected; }
            set { isResistorSelected = value; }
        }

        internal BreakingChopper ChopperCatalogData
        {
            get { return chopperCatalogData; }
            set { chopperCatalogData = value; }
        }

        internal BreakingResistor ResistorCatalogData
        {
            get { return resistorCatalogData; }
            set { resistorCatalogData = value; }
        }

        /// <summary>
        /// Stores and returns internalMjchoppermin unchanged.
        /// </summary>
        internal float IntenralMjChoppermin
        {
            get { return internalMjchoppermin; }
            set { internalMjchoppermin = value; }
        }

        internal float InternalMjChoppermintime
        {
            get { return internalMjchoppermintime; }
            set { internalMjchoppermintime = value; }
        }

        internal float ICont_Max
        {
            get { return iCont_Max; }
            set { iCont_Max = value; }
        }

        internal float Brmin
        {
            get { return brmin; }
            set { brmin = value; }
        }

        internal float Pdcmin
        {
            get { return pdcmin; }
            set { pdcmin = value; }
        }

        internal float Pdcmax
        {
            get { return pdcmax; }
            set { pdcmax = value; }
        }

        internal float ExternalMjChoppermin
        {
            get { return externalMjchoppermin; }
            set { externalMjchoppermin = value; }
        }

        internal float ExternalChopperPdcmin
        {
            get { return externalChopperPdcmin; }
            set { externalChopperPdcmin = value; }
        }

        /// <summary>
        /// The getter returns the stored array reference itself, so writing into the returned array
        /// changes the table held here.
        /// </summary>
        internal double[,] PdcValues
        {
            get { return pdcValues; }
            set { pdcValues = value; }
        }

        /// <summary>
        /// Returns the stored ArrayList itself, whose items are untyped objects, so readers must
        /// cast each item to whatever the writer added.
        /// </summary>
        internal ArrayList ILimitGraph
        {
            get { return iLimitGraph; }
            set { iLimitGraph = value; }
        }

        internal ArrayList PdcGraph
        {
            get { return pdcGraph; }
            set { pdcGraph = value; }
        }

        internal float PinuOutMax
        {
            get { return pInuoutmax; }
            set { pInuoutmax = value; }
        }

        internal float IinuOutMax
        {
            get { return iInuoutmax; }
            set { iInuoutmax = value; }
        }

        internal float TemperatureMargin
        {
            get { return temperaturemargin; }
            set { temperaturemargin = value; }
        }
        /// <summary>
        /// These auto-implemented properties use hidden backing fields, start at 0, and have no
        /// matching explicit field below.
        /// </summary>
        internal float CurrentIntegrator { get; set; }
        internal float HighestCurrent { get; set; }
        internal float HighestPower { get; set; }
        internal float IContOL_hderate { get; set; }
        internal float IPeak_hderate { get; set; }
        /// <summary>
        /// Public, unlike most members, so code outside the assembly can read and replace the
        /// catalog entry.
        /// </summary>
        public MCSD CatalogData
        {
            get { return catalogData; }
            set { catalogData = value; }
        }

        public HashList DebugValues
        {
            get { return debugValues; }
            set { debugValues = value; }
        }

        internal float PdcminBraking
        {
            get { return pdcminBraking; }
            set { pdcminBraking = value; }
        }

        internal float PdcavgBraking
        {
            get { return pdcavgBraking; }
            set { pdcavgBraking = value; }
        }

        /// <summary>
        /// The backing fields are declared after the properties. Float fields start at 0 and
        /// reference fields at null, and the explicit null initializers only restate that default.
        /// </summary>
        MCSD catalogData;
        BreakingChopper chopperCatalogData;
        BreakingResistor resistorCatalogData;
        float temperaturemargin;
        HashList debugValues = null;
        float pInuoutmax;
        float iInuoutmax;
        float iCont_Max;
        ArrayList iLimitGraph = null;
        ArrayList pdcGraph = null;
        double[,] pdcValues = null;
        float pdcmin;
        float pdcmax;
        float internalMjchoppermin;
        float internalMjchoppermintime;
        float externalMjchoppermin;
        float externalChopperPdcmin;
        float brmin;
        /// <summary>
        /// Both flags default to false and change only through their properties. Nothing here keeps
        /// them in step with the chopper and resistor catalog entries.
        /// </summary>
        bool isChopperSelected;
        bool isResistorSelected;
        float pdcminBraking;
        float pdcavgBraking;
    }
}
