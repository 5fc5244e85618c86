/*
 * Holds the ambient temperature and altitude for the transformer, drive and motor, plus primary
 * voltage and network Sk, and turns them into a derating factor. AmbientDerating picks the
 * condition pair by product type and looks it up in altitude and temperature tables from a
 * HashList. It interpolates between table entries and multiplies the two factors together.
 */
using System;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Configuration for ambient parameters.
    /// </summary>
    internal class ConfAmbient
    {
        #region private fields

        //Variables for the derating (configuration)
        private double trafoTemperature;
        private double trafoAltitude;
        private double driveTemperature;
        private double driveAltitude;
        private double motorTemperature;
        private double motorAltitude;
        private double primaryVoltage;
        private double networkSk;

        #endregion

        #region public fields

        /// <summary>
        /// These four values are static and writable, so every instance shares them and a change
        /// made through any caller is seen by all.
        /// </summary>
        internal static int NegVoltage = 5;
        internal static int PosVoltage = 5;
        internal static int PosFrequency = 2;
        internal static int NegFrequency = 2;

        #endregion

        #region Get and Set Methods
        internal double PrimaryVoltage
        {
            get
            {
                return primaryVoltage;
            }
            set
            {
                primaryVoltage = value;
            }
        }

        internal double NetworkSk
        {
            get
            {
                return networkSk;
            }
            set
            {
                networkSk = value;
            }
        }

        internal double TrafoTemperature
        {
            get
            {
                return trafoTemperature;
            }
            set
            {
                trafoTemperature = value;
            }
        }

        internal double TrafoAltitude
        {
            get
            {
                return trafoAltitude;
            }
            set
            {
                trafoAltitude = value;
            }
        }

        internal double DriveTemperature
        {
            get
            {
                return driveTemperature;
            }
            set
            {
                driveTemperature = value;
            }
        }

        internal double DriveAltitude
        {
            get
            {
                return driveAltitude;
            }
            set
            {
                driveAltitude = value;
            }
        }

        internal double MotorTemperature
        {
            get
            {
                return motorTemperature;
            }
            set
            {
                motorTemperature = value;
            }
        }

        internal double MotorAltitude
        {
            get
            {
                return motorAltitude;
            }
            set
            {
                motorAltitude = value;
            }
        }
        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal ConfAmbient()
        {
        }

        /// <summary>
        /// Initializes the INU derating.
        /// </summary>
        /// <param name="mcsdDerating">The MCSD derating.</param>
        internal ReturnType InitINUDerating(HashList mcsdDerating)
        {           
            return ReturnType.OK;
        }

        /// <summary>
        /// Driver ambient derating.
        /// </summary>
        /// <param name="prodType">Type of the prod.</param>
        /// <param name="colDerating">The col derating.</param>
        internal float AmbientDerating(string prodType, HashList colDerating)
        {
            // Returns the altitude factor times the temperature factor. Either factor stays 1 when
            // no table entry covers the condition.
            float Y, Y1, X, X1;
            Derating Point1 = null;
            float alturaValue = 1;
            float tempAmbValue = 1;
            float retorno = 1;
            bool found;
            float temp = 40f;
            int alti = 1000;

            // "All" reads the transformer values, "Drive" the drive values and "Auto" the motor
            // values. Any other type keeps the defaults of 40 degrees and 1000 altitude, and a
            // null prodType throws.
            if (prodType.Equals("All"))
            {
                temp = Convert.ToSingle(TrafoTemperature);
                // Convert.ToInt16 rounds the altitude and throws OverflowException above 32767.
                alti = Convert.ToInt16(TrafoAltitude);
            }
            else if (prodType.Equals("Drive"))
            {
                temp = Convert.ToSingle(DriveTemperature);
                alti = Convert.ToInt16(DriveAltitude);
            }
            else if (prodType.Equals("Auto"))
            {
                temp = Convert.ToSingle(MotorTemperature);
                alti = Convert.ToInt16(MotorAltitude);
            }
            found = false;
            retorno = 1;
            // Entries are scanned in AllValues order, so the first entry at or above the condition
            // wins. The tables must therefore be listed in ascending order of Point.
            foreach (Derating dpPoint2 in colDerating.AllValues)
            {
                if (dpPoint2.DeratingType.Equals("Altitude") && dpPoint2.Item.Equals(prodType) && dpPoint2.Point >= alti)
                {
                    Y = dpPoint2.Value;
                    X = dpPoint2.Point;
                    // Only points above 1000 are interpolated from the previous entry; otherwise
                    // that point's value is used as a step. Point1 is the previous altitude entry
                    // of the same item, and is null if there is none.
                    if (X > 1000 && Point1 != null)
                    {
                        Y1 = Point1.Value;
                        X1 = Point1.Point;
                        // For example, entries (1000, 1.0) and (2000, 0.9) with alti 1500 give
                        // (1500 - 1000) * (0.9 - 1.0) / (2000 - 1000) + 1.0 = 0.95.
                        alturaValue = ((alti - X1) * (Y - Y1) / (X - X1) + Y1);
                        found = true;
                        break;
                    }
                    alturaValue = Y;
                    found = true;
                    break;
                }
                if (dpPoint2.DeratingType.Equals("Altitude") && dpPoint2.Item.Equals(prodType))
                    Point1 = dpPoint2;
            }
            bool altFound = found;
            found = false;
            // As for the altitude, points after the first are interpolated from the previous
            // temperature entry of the same item.
            Point1 = null;
            foreach (Derating dpPoint2 in colDerating.AllValues)
            {
                if (dpPoint2.DeratingType.Equals("Temperature") && dpPoint2.Item.Equals(prodType) && dpPoint2.Point >= temp)
                {
                    Y = dpPoint2.Value;
                    X = dpPoint2.Point;
                    if (Point1 != null)
                    {
                        Y1 = Point1.Value;
                        X1 = Point1.Point;
                        // For example, entries (40, 1.0) and (50, 0.8) with temp 45 give (45 - 40)
                        // * (0.8 - 1.0) / (50 - 40) + 1.0 = 0.9. A condition exactly on an entry
                        // gives that entry's value.
                        tempAmbValue = ((temp - X1) * (Y - Y1) / (X - X1) + Y1);
                        found = true;
                        break;
                    }
                    tempAmbValue = Y;
                    found = true;
                    break;
                }
                if (dpPoint2.DeratingType.Equals("Temperature") && dpPoint2.Item.Equals(prodType))
                    Point1 = dpPoint2;
            }

            // The error is reported when either search fails to
            // match; the factors that did not match stay at 1.
            if (!found || !altFound)
            {
                Designer.PushMessage("", "Error: in ambient conditions. Please, check input data.");

            }
            // For example, 0.95 for altitude and 0.9 for temperature give a combined derating of
            // 0.855.
            retorno = alturaValue * tempAmbValue;
            return retorno;
        }
    }
}
