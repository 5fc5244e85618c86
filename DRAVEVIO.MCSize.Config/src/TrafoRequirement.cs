/*
 * Carries the inputs for choosing a transformer: name, quantity, number of windings, required
 * type, requested type description and selection, secondary voltage, frequency, and two Sn load
 * values. Properties store values as given, with no range checks.
 */
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    internal class TrafoRequirement : UnitRequirements
    {
        /// <summary>
        /// unitName and reqTypeDes start as null, unlike the empty strings used in
        /// InverterRequirements, so string operations on them need a null check before assignment.
        /// </summary>
        private string unitName;
        private int quantity;
        private int numberOfWindings;
        private TrafoRequiredType trafoRequiredType;
        private string reqTypeDes;
        private int reqSelection;
        /// <summary>
        /// Secondary voltage is a float and frequency an int, the same types GetSecVoltageValue and
        /// GetFrequencyValue return, though nothing here calls them.
        /// </summary>
        private float secondaryVoltage;
        private int trafoFrequency;
        private float trafoSnLoad;
        private float trafoSnLoadInput;

        internal TrafoRequirement()
        {

        }

        internal string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        internal int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        internal int NumberOfWindings
        {
            get { return numberOfWindings; }
            set { numberOfWindings = value; }
        }

        internal TrafoRequiredType RequiredType
        {
            get { return trafoRequiredType; }
            set { trafoRequiredType = value; }
        }

        internal string ReqTypeDes
        {
            get { return reqTypeDes; }
            set { reqTypeDes = value; }
        }

        internal int ReqSelection
        {
            get { return reqSelection; }
            set { reqSelection = value; }
        }

        internal float SecondaryVoltage
        {
            get { return secondaryVoltage; }
            set { secondaryVoltage = value; }
        }
        
        internal int Frequency
        {
            get { return trafoFrequency; }
            set { trafoFrequency = value; }
        }

        internal float TrafoSnLoad
        {
            get { return trafoSnLoad; }
            set { trafoSnLoad = value; }
        }

        internal float TrafoSnLoadInput
        {
            get { return trafoSnLoadInput; }
            set { trafoSnLoadInput = value; }
        }
    }
}
