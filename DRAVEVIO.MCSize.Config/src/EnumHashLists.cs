using System.Collections.Generic;

/// <summary>
/// Holds string-to-integer lookups for option values; every field is static and starts null, so
/// each must be filled before use or a lookup throws NullReferenceException.
/// </summary>
internal class EnumHashLists
{
    /// <summary>
    /// Lookup with no documented option set; the other maps each pair a string with the integer of
    /// the matching enum.
    /// </summary>
    internal static Dictionary<string, int> MiscLookup;

    /// <summary>
    /// Hashlist containing the string dcFilter and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> DcFilter;

    /// <summary>
    /// Hashlist containing the string inverterType and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> InverterType;

    /// <summary>
    /// Hashlist containing the string unitType and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> UnitType;

    /// <summary>
    /// Hashlist containing the string cooling and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> Cooling;

    /// <summary>
    /// Hashlist containing the string overloadMode and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> OverloadMode;

    /// <summary>
    /// Hashlist containing the string chopperType and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> ChopperType;

    /// <summary>
    /// Hashlist containing the integer value for enum follower
    /// </summary>
    internal static Dictionary<string, int> Follower;

    /// <summary>
    /// Hashlist containing the string supply and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> Supply;

    /// <summary>
    /// Hashlist containing the string trafoType and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> TrafoType;

    /// <summary>
    /// Hashlist containing the string installationType and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> InstallationType;

    /// <summary>
    /// Hashlist containing the string ipClass and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> IpClass; // Both Trafo and Drive IP Class

    /// <summary>
    /// Hashlist containing the string requiredType and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> RequiredType;

    /// <summary>
    /// Hashlist containing the string neutralCoil and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> NeutralCoil;

    /// <summary>
    /// Hashlist containing the string AisBuild and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> AisBuild;

    /// <summary>
    /// Hasahlist containing the string InverterAfter and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> InverterAfter;

    /// <summary>
    /// Hashlist containing the string DscForUps and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> DscForUps;

    /// <summary>
    /// Hasahlist containing the string Alternate and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> Alternate;

    /// <summary>
    /// Hashlist containing the string Active and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> Active;

    /// <summary>
    /// Hashlist containing the string SafeTorqueOffWired and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> SafeTorqueOffWired;
// SafeTorqueOff requirement - Start

    /// <summary>
    /// Hashlist containing the string SafeTorqueOffEnable enums
    /// </summary>
    internal static Dictionary<string, int> SafeTorqueOffEnable;

    /// <summary>
    /// Hashlist containing the string _SafeTorqueOffEnable enums
    /// </summary>
    internal static Dictionary<string, int> SafeTorqueOffEnableAlt;

    /// <summary>
    /// Hashlist containing the string SafeStopMode enums
    /// </summary>
    internal static Dictionary<string, int> SafeStopMode;

    /// <summary>
    /// Hashlist containing the string SafeStopMode enums
    /// </summary>
    internal static Dictionary<string, int> SafeStopModeAlt;

    /// <summary>
    /// Hashlist containing the string MotorParameterType enums
    /// </summary>
    internal static Dictionary<string, int> MotorParameterType;

    /// <summary>
    /// Hashlist containing the string StopModes enums
    /// </summary>
    internal static Dictionary<string, int> StopModes;
// SafeTorqueOff requirement - End

    /// <summary>
    /// Hashlist containing the string AtachedEquipmentType and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> AttachedEquipmentType;

    /// <summary>
    /// Hashlist containing the string SupplyAtSC and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> SupplyAtSC;

    /// <summary>
    /// Hashlist containing the string Custom and their corresponding enums
    /// </summary>
    internal static Dictionary<string, int> Custom;

    /// <summary>
    /// Hashlist containing the integer value for enum On or Off
    /// </summary>
    internal static Dictionary<string, int> OnOff;

    /// <summary>
    /// Hashlist containing the integer value for enum Enable or Disable
    /// </summary>
    internal static Dictionary<string, int> EnableDisable;
    /// <summary>
    /// Numbered tables carry no meaning in their names; check where each is filled before relying
    /// on its keys or values.
    /// </summary>
    internal static Dictionary<string, int> LookupTable1;
    internal static Dictionary<string, int> LookupTable2;
    internal static Dictionary<string, int> LookupTable3;
    internal static Dictionary<string, int> LookupTable4;
    internal static Dictionary<string, int> LookupTable5;

// Emission Type Enum
    internal static Dictionary<string, int> EmissionType;

// PDC cycle Time
    internal static Dictionary<string, int> PdcCycleTime;

// Input Choice
    internal static Dictionary<string, int> InputChoice;
    /// <summary>
    /// Sits between the named supply tables but is unrelated to them by name; treat it like the
    /// other numbered tables.
    /// </summary>
    internal static Dictionary<string, int> LookupTable6;

// PDS external supply voltage.
    internal static Dictionary<string, int> ExternalSupplyVoltage;

// PDS external supply frequency.
    internal static Dictionary<string, int> ExternalSupplyFrequency;
    /// <summary>
    /// Further numbered tables; keys are case-sensitive under the default comparer, so a string
    /// must match its stored form exactly.
    /// </summary>
    internal static Dictionary<string, int> LookupTable7;
    internal static Dictionary<string, int> LookupTable8;
    internal static Dictionary<string, int> LookupTable9;
    internal static Dictionary<string, int> LookupTable10;
    internal static Dictionary<string, int> LookupTable11;
    internal static Dictionary<string, int> LookupTable12;
    internal static Dictionary<string, int> LookupTable13;

// PDS external supply Angle.
    internal static Dictionary<string, int> ExternalSupplyAngle;

// Phase cross connection
    internal static Dictionary<string, int> PhaseCrossConnection;
}
