using System;
using System.Collections;
using DRAVEVIO.MCSize.Globals;
using System.Windows.Forms;
namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Contract the design front end uses to drive sizing: set inputs, run actions, then read
	/// results and errors. Every call reports through ReturnType, not exceptions.
	/// </summary>
	public interface IDesignInterface
	{ 
		#region "Functions"
       /// <summary>
        /// This method is used to initialize the Interface
        /// </summary>
        /// 
		ReturnType InitComponent();
		
		/// <summary>
		/// This method is used to reset the changes made by the user.It is called when the hour
		/// glass is clicked (already saved status). All non-saved operation will be discarded
		/// and the status is set back to already saved status.  If single unit then clicking this
		/// button the unit status is already saved and if the drive is not saved then toggel is
		/// disabled otherwise enable it.  If in multiunit mode then when clicking, the unit status 
		/// will be checked to see if it is already saved, if not then this function is invoked.  If 
		/// the system is already saved then the drive is checked to see if it is saved, if not 
		/// the INTF_RESET_SA_DRIVE is invoked
		/// </summary>
		ReturnType ResetComponent();

        /// <summary>
        /// This method is used to send the parameter value of the component
        /// </summary>
        /// <param name="propType">Specifies whether the values belongs to chassis (Drive) or supply unit (SU) or
        /// inverter unit (IU) or   AFE (Active Front End) etc.</param>
        /// <param name="parName">Name of the parameter</param>
        /// <param name="values">Array which contains the parameter name and its value specified in first dimension or array element and
        /// the second dimension contains only the requested value</param>
        /// <remarks>XML Tag </remarks>
        /// <returns>NoError if the operation (Get) successfull else ErrorType</returns>
        ReturnType
            SetProperty(string propType,
                        string parName,
                        string[,] values);


		/// <summary>
		///  This function is used to update the global parameters
		/// </summary>
		/// <param name="propName">Name of the parameter</param>
		/// <param name="values">Value of the parameter</param>
		/// <returns>NoError if the operation successfull(i.e., property found) else ErrorType</returns>
		ReturnType SetGlobalParValue(string propName,
		                             double values);

		/// <summary>
		///  This function is used to get the global parameters
		/// </summary>
		/// <param name="propName">Name of the parameter</param>
		/// <param name="resValues">Value of the parameter</param>
		/// <returns>NoError if the operation successfull(i.e., property found) else ErrorType</returns>
		ReturnType GetGlobalParValue(string propName,
		                             out double resValues);


		/// <summary>
		/// Play button click event is handled using this function by INTF_Drive class and
		/// calls are made to execute the required function
		/// Action strings used are learned from the called function
		/// </summary>
		/// <param name="Action">Specifies what action have to be performed ("GET", "PUT" or "Calculate",..,etc)</param>
		/// <param name="subAction">Specifies the secondary action like for "GET" specifies what value has to be 
		/// retrieved i.e., "DIMENSIONS" or for "PUT" specifies what value has to be updated"BHO",..,etc </param>
		/// <param name="ID">Specifies Identification Number for to which unit the OB is to be matched i.e, Number is available
		/// under Unit xml tags into which number of parameters can be defined... this is passed as reference and if previous 
		/// Id (saved as global variable) equal to this id then there is no need to initialize and the same has been used and
		/// there are some other checks like Unit type specified here (channel) is Supply then before execution of any statement
		/// Unit is checked aginst Supply else no action is performed </param>
		/// <param name="outputValues">Result values are passed as output 2 dim array </param>
		/// <returns>NoError is returned if the specified action is done else ErrorType</returns>
		/// <remarks></remarks>
		ReturnType DoAction(string Action,
		                    string subAction,
		                    string ID,
		                    ref string[,] outputValues);

		
		/// <summary>
		/// GUI requests for possible sizes for specified file
		/// </summary>
		/// <param name="parGroup">Specifies what Parameter group has to be used to get Parameter Size 
		/// from the Database</param>
		/// <param name="nodeType"> Nodes for the required Query</param>
		/// <param name="propName">Specifies what is the value required (for ex.: Trafo..Req_Parameter)</param>
		/// <param name="ht">Hashtable containing Unit Id, Properties Id and Description Id  for which the query is run</param>
		ReturnType QueryParameter(string parGroup,
		                          NodeType nodeType,
		                          string propName, 
		                          Hashtable ht);

		/// <summary>
		/// Calling function request to retrieve the warning/error/critical
		/// messages from MCDrives
		/// </summary>
		/// <param name="errArray">Array of strings containing ID of Unit youself and Warning/error/critical
		/// </param>
		ReturnType GetErrors(ref string[] errArray);

		/// <summary>
		/// This function request the requested results for a specific unit to the concerned OB 
		/// </summary>
		/// <param name="ID">Id of the Unit for which the results has to be calculated and sent 
		/// to GUI</param>
		/// <param name="resName">Name of the result that has to be sent</param>
		/// <param name="resValues">Results are sent in 2 dim array</param>
		ReturnType GetUnitResult(string ID,
		                         string resName,
		                         ref string[,] resValues);

        /// <summary>
        /// This function request the requested results for a specific unit to the concerned OB 
        /// </summary>
        /// <param name="ID">Id of the Unit for which the results has to be calculated and sent 
        /// to GUI</param>
        /// <param name="resName">Name of the result that has to be sent</param>
        /// <param name="resValues">Results are sent in Hashlist</param>
		ReturnType GetUnitResult(string ID,
								string resName,
								ref HashList resValues);

        /// <summary>
        /// This function is used to set the values with respect to single unit
        /// </summary>
        /// <param name="ID">Specifies the component for which the function has to be called</param>
        /// <param name="parName">Name of the property to be changed/set</param>
        /// <param name="Values">Value to be updated</param>
        /// <returns>NoError if the values are set otherwise ErrorType</returns>
        ReturnType
            SetUnitParValue(string ID,
                            string parName,
                            string[] Values);

        /// <summary>
        /// This function is used to get the values with respect to single unit
        /// </summary>
        /// <param name="ID">Specifies the component for which the function has to be called</param>
        /// <param name="parName">Name of the property to be retrieved</param>
        /// <param name="Values">Value to be updated</param>
        /// <returns>NoError if the values are found and retrieved otherwise ErrorType</returns>
        ReturnType
            GetUnitParValue(string ID,
                            string parName,
                            ref string [] Values);
        
        #endregion

        #region "Events"

        /// <summary>
        ///  Declaring Event to be raised
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="Value"></param>
        /// <remarks></remarks>

        event Status RaiseStatusEvent;
    
        #endregion

	}
  		
  		
  		#region Types

		/// <summary>
		/// Only one inverter type exists, so zero is both the only value and the default.
		/// </summary>
		internal enum InverterType
		{
            MCSD = 0,
		}

		/// <summary>
		/// Indicates the overload mode of the hardware
		/// </summary>
		internal enum OverloadMode
		{

			 
			/// <summary>
			/// Overload 300% for 3 seconds
			/// </summary>
			OL_300Per_3s = 0,

			/// <summary>
			/// Overload 200% for 3 seconds
			/// </summary>
			OL_200Per_3s = 1,
			/// <summary>
			/// Overload 150% overload for 60 seconds every 10 minutes
			/// </summary>
			OL_150Per_60s = 2,
			/// <summary>
			/// Overload 110% overload for 60 seconds every 10 minutes
			/// </summary>
			OL_110Per_60s = 3,
			/// <summary>
			/// Parameter not specified
			/// </summary>
			OL_NotSpecified = 4
			
		}
        /// <summary>
        /// Zero makes indoor the default installation of an unset field.
        /// </summary>
        internal enum TrafoInstallationType
        {
            /// <summary>
            /// Indoor installation
            /// </summary>
            InDoor = 0,

            /// <summary>
            /// Outdoor installation
            /// </summary>
            OutDdoor = 1
        }

        /// <summary>
        /// Zero makes a dry-type transformer the default of an unset field.
        /// </summary>
        internal enum TrafoRequiredType
        {
            /// <summary>
            /// Dry type transformer
            /// </summary>
            Dry = 0,
            /// <summary>
            /// Oil type transformer
            /// </summary>
            Oil = 1
        }

		/// <summary>
		/// Indicates the IPclassType
		/// </summary>
		internal enum TrafoIPClassType
		{
			/// <summary>
			/// IP 00.
			/// (The transformer is open and does not flange the air flowing in the cooling air duct)
			/// </summary>
            IP00 = 0,
			/// <summary>
			/// IP 34, (plus IP 00) 
			/// </summary>
			IP34 = 1,
			/// <summary>
			/// IP 54, (plus IP 00)
			/// </summary>
			IP54 = 2
		}
		
		/// <summary>
		/// Indicates the type of Trafo
		/// </summary>
		internal enum TrafoType
		{
			/// <summary>
			/// 2 winding transformer
			/// </summary>
			ABBMCSize_Trafo2winding = 0,
			TWOWINDING = ABBMCSize_Trafo2winding,
			/// <summary>
			/// 3 winding transformer
			/// </summary>
			ABBMCSize_Trafo3winding = 1
		}
		
		/// <summary>
		/// Zero makes DSU the default supply of an unset field.
		/// </summary>
		internal enum SupplyType
		{
            DSU = 0,

            // The MCSD drive's own supply (INU, 2Q diode front end, no separate supply unit):
            // ConfSupply dimensions its inverters, and the transformer takes their motor power.
            INU = DSU,
            NOSUPPLY = DSU,
            SUP_DSU = DSU,
            MCMD = DSU,

            ISU = 1,

            // Inverters on an ISU are fed from its DC link.
            DCsupply = ISU
		}

		/// <summary>
		/// Zero means no resistor is considered, also the default of an unset field.
		/// </summary>
		internal enum ResistorType
		{
            NotConsidered = 0,

            None = NotConsidered,

            Selected = 1
		}
		
	
		#endregion
		
   		#region "Events"
		
		/// <summary>
		/// Handler for RaiseStatusEvent; both name and value travel as plain strings.
		/// </summary>
		public delegate void Status(string eventName,string Value);

        /// <summary>
        /// Identifies one PDC cycle by its phase shift together with the project and inverter IDs.
        /// </summary>
        internal struct PdcCycle
        {
            /// <summary>
            /// Float phase shift; compare with a tolerance rather than exact equality.
            /// </summary>
            internal float PhaseShift;
            internal string projId;
            internal string InvID;
        }
        /// <summary>
        /// Loss inputs and limits for one named cycle, split into negative and positive phase
        /// halves.
        /// </summary>
        internal struct PdcLoss
        {
            /// <summary>
            /// Maximum junction temperature for the cycle.
            /// </summary>
            internal float Tjmax;
            /// <summary>
            /// Name of the cycle these values belong to, used to match this record to a cycle.
            /// </summary>
            internal string Cycle;
            /// <summary>
            /// Average DC power for the negative half; kept separate from the positive half.
            /// </summary>
            internal float Pdcavg_neg;
            internal float Pdcavg_pos;
            /// <summary>
            /// Phase currents for each half, paired with the averages above.
            /// </summary>
            internal float iphase_neg;
            internal float iphase_pos;
            /// <summary>
            /// Remaining fields are floats; an unset struct leaves them all zero.
            /// </summary>
            internal float Phs;
            internal float Tsink;
            /// <summary>
            /// Thermal current limit the phase currents are checked against.
            /// </summary>
            internal float ithlim;
            /// <summary>
            /// Margin applied for the cycle.
            /// </summary>
            internal float Margc;
        }



        /// <summary>
        /// Power loss inputs for one named cycle; an unset struct leaves every value zero and Cycle
        /// null.
        /// </summary>
        internal struct PowerLoss
        {
            /// <summary>
            /// Margin applied to the loss calculation.
            /// </summary>
            internal float Margin;
            internal float Thsa;
            internal float Icurrent;
            /// <summary>
            /// DC link voltage and power factor for the operating point.
            /// </summary>
            internal float Udc;
            internal float Cosfi;
            /// <summary>
            /// Peak inverter power and current for the cycle.
            /// </summary>
            internal float PInuoutMax;
            internal float IinuoutMax;

            /// <summary>
            /// Cycle name used to match this record; null until set.
            /// </summary>
            internal string Cycle;
        }

    #endregion
	
}
