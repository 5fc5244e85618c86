/*
 * Shared string and integer constants for the motor and drive sizing code: unit-version labels and
 * tooltips, frame material and design names with older spellings, names ending in ID with numeric
 * id strings, range ids, configuration section names, the MCDrives tile text and an assembly-name
 * format. Every member is const, so its value is compiled into each assembly that reads it, and a
 * change takes effect there only after that assembly is rebuilt.
 */
using System;

namespace DRAVEVIO.MCSize.Globals
{
    /// <summary>
    /// Constants Class
    /// </summary>
    public class Constants
    {
        #region  public declarations
        public const string VERSION_TYPE = "VersionType";
        public const string METRIC = "Metric";
        public const string IEC_TEXT = "IEC";
        public const string IEC_TOOLTIP = "Metric Unit Version";
        public const string US_TEXT = "US";
        public const string US_TOOLTIP = "US Unit Version";
        public const string CENELEC = "CENELEC";
        public const string HIGHOUTPUT = "High-output";
        public const string STEEL = "Steel";
        public const string BASIC = "Basic";
        public const string HXR = "HXR";
        public const string AMI = "AMI";
        public const string CASTIRON = "Cast iron";
        public const string ALUMINUM = "Aluminum";
        public const string NOTSPECIFIED = "Not specified";
        public const string DEFAULT = "Default";
        public const string MOTORRANGEID = "MotorrangeID";
        public const string FRAMEMATERIALID = "FrameMaterialID";
        public const string DESIGNID = "DesignID";
        public const string TYPEPROTECTIONID = "TypeProtectionID";
        /// <summary>
        /// These ids are held as strings, so they match text values by string equality; comparing
        /// them with a number needs a conversion first.
        /// </summary>
        public const string ALUMINUM_DBID = "2";
        public const string CASTIRON_DBID = "3";
        public const string STEEL_DBID = "4";

        public const string FRAMEMATERIAL = "FrameMaterial";
        public const string DESIGN = "Design";
        public const string VALUE = "Value";
        /// <summary>
        /// OLDCASTIRON differs from CASTIRON only in the case of one letter, so a case-sensitive
        /// comparison such as == on strings treats the two as different values.
        /// </summary>
        public const string OLDCASTIRON = "Cast Iron";
        public const string OLDCENELEC = "Basic (Cenelec)";
        public const string OLDHIGHOUTPUT = "High-output (Cenelec+1)";

        public const int MOTOR_IEC34CATALOG_RANGEID1 = 4;
        public const int MOTOR_IEC34CATALOG_RANGEID2 = 11;
        public const int MOTOR_MARINE_RANGEID = 7;
        public const int MOTOR_FLAMEPROOF_RANGEID = 3;
        public const int MOTOR_NONSPARKING_RANGEID = 9;
        public const int MOTOR_IGNITIONPROOF_RANGEID = 2;
        public const int MOTOR_WATERCOOLED_RANGEID = 12;
        public const int MOTOR_NEMACATALOG_RANGEID = 0;

        public const string ABBVSDCONF = "DRAVEVIOVsdConf";
        public const string ABBVSDCONFIG = "DRAVEVIOVsdConfig";
        public const string ABBVSDDATA = "DRAVEVIOVsdData";
        public const string ABBVSDGLOBALS = "DRAVEVIOVsdGlobals";
        public const string ABBPARAMETERS = "DRAVEVIOParameters";
        public const string ABBVSDPARAMETERS = "DRAVEVIOVsdParameters";
        public const string SYSTEM = "System";
        #endregion

        #region Constant for MCDrives
        public const string MCDRIVE_TITLE = "Motion control drives";
        /// <summary>
        /// The backslashes are escaped, so the runtime string is \Image\MCSize.jpg, a relative path
        /// with no drive or application folder.
        /// </summary>
        public const string MCDRIVE_ICON = "\\Image\\MCSize.jpg";
        public const string MCDRIVE_DESC = "Motors and drives for control of cyclic linear or angular position.  Power range from 1 kW to more than 100 kW with servo and induction motors.  Starting from compact servo drives to 3 phase drives with DC sharing.";
        #endregion
        #region Unit types
        public const string SUPPLYUNIT = "Supply";
        public const string INVERTERUNIT = "Inverter";
        public const string MOTORUNIT = "Motor";
        #endregion
        /// <summary>
        /// Composite format string with two placeholders: String.Format(FORMAT, name, version)
        /// gives "name, Version=version, Culture=neutral, PublicKeyToken=null", the shape of a .NET
        /// assembly display name for a culture-neutral assembly without a strong name.
        /// </summary>
        public const string FORMAT = "{0}, Version={1}, Culture=neutral, PublicKeyToken=null";
    }
}
