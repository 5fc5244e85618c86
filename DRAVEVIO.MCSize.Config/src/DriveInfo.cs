/***********************************************************************
* This class stores the derive related information for a motor
** * DriveMCSD : MCSD object corresponding to a calculated parallel combination.
* l_CalcMCSD : This stores the calculation for a particular parallel combination selected
* loopIndex : index of the selected MCSD. Will be used to choose the correct combination while plotting the bars                                           
/**********************************************************************/

using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// This class holds the drive selected for one motor together with its calculated parallel
    /// combination.
    /// </summary>
    class DriveInfo
    {
        internal MCSD Drive { get; set; }
        internal CalcMCSD CalculatedMCSDUnit { get; set; }
        /// <summary>
        /// This is the index of the selected MCSD, used to pick the matching combination when the
        /// bars are plotted.
        /// </summary>
        internal int LoopIndex { get; set; }
        internal bool IsDriveSelected { get; set; }  
    }
}
