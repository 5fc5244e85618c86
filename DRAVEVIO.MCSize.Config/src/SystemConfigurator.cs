/*
 * Keeps the configured drive train as ID-keyed collections of transformers, supplies, inverters,
 * motors, reductions, mechanics and motions, and links each unit to the one above and below it.
 * Add methods build the chain top down: each finds its parent by ID, creates a typed unit, takes a
 * prefixed ID from CreateID and sets the link on both sides. Remove methods walk it the other way,
 * dropping a unit from its collection, clearing its links and cascading to its children. The Chk
 * methods run transformer, motor and reduction checks in sequence and rebuild mismatched units
 * through the Replace methods. Designer must be set before any call that reads PerData.
 */
using System;
using System.Collections;

using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Summary description for SystemConfigurator.
    /// </summary>
    internal class SystemConfigurator
    {
        /// <summary>
        /// For property of Designer instance.
        /// Gives the access of main class of class library
        /// </summary>
        private Designer designer;

        /// <summary>
        /// Instance of Ambient Configurator Class
        /// </summary>
        private ConfAmbient confAmbient;

        /// <summary>
        /// counter for Transformers unit ID
        /// </summary>
        private Int64 transformerCounter;

        /// <summary>
        /// counter for Inverter unit ID
        /// </summary>
        private Int64 inverterCounter;

        /// <summary>
        /// counter for Motor unit ID
        /// </summary>
        private Int64 motorCounter;

        /// <summary>
        /// counter for Reduction unit ID
        /// </summary>
        private Int64 reductionCounter;

        /// <summary>
        /// counter for Mechanics unit ID
        /// </summary>
        private Int64 mechanicsCounter;

        /// <summary>
        /// counter for Motion unit ID
        /// </summary>
        private Int64 motionCounter;

        /// <summary>
        /// supply counter for INU & ISU.
        /// </summary>
        private Int64 supplyCounter;

        /// <summary>
        ///contains Hash list of transformer. 
        /// </summary>
        private HashList colTransformers;

        /// <summary>
        /// contains Hash list of inverter.
        /// </summary>
        private HashList colInverters;

        /// <summary>
        /// contains Hash list of motors.
        /// </summary>
        private HashList colMotors;

        /// <summary>
        /// contains Hash list of reduction.
        /// </summary>
        private HashList colReductions;

        /// <summary>
        /// contains Hash list of mechanics.
        /// </summary>
        private HashList colMechanics;

        /// <summary>
        /// contains Hash list of motion.
        /// </summary>
        private HashList colMotions;

        /// <summary>
        /// contains Hash list of supply.
        /// </summary>
        private HashList colSupplys;

        /// <summary>
        /// for transformer collection
        /// </summary>
        internal HashList Transformers
        {
            // Returns the field itself, not a new list, so a caller that adds or removes entries
            // changes the configurator's own transformer set.
            get { return colTransformers; }
        }

        /// <summary>
        /// for Supply collection
        /// </summary>
        internal HashList Supplys
        {
            // Holds both INU and ISU supplies under their SU IDs; RemoveInverter also takes an INU
            // supply out of this collection.
            get { return colSupplys; }
        }

        /// <summary>
        /// for Inverter collection 
        /// </summary>
        internal HashList Inverters
        {
            // Every inverter is also listed in its supply's own Inverters collection, so
            // AddInverter, ReplaceInverter and RemoveInverter change both lists together.
            get { return colInverters; }
        }

        /// <summary>
        /// for Motors collection
        /// </summary>
        internal HashList Motors
        {
            // ChkMotorChanges removes and re-adds entries through this property to swap rebuilt
            // motors in under their old IDs.
            get { return colMotors; }
        }

        /// <summary>
        /// for Reductions collection
        /// </summary>
        internal HashList Reductions
        {
            // Entries are added by AddReduction and removed by RemoveReduction, which RemoveMotor
            // also reaches.
            get { return colReductions; }
        }

        /// <summary>
        /// for Mechanics collection
        /// </summary>
        internal HashList Mechanics
        {
            // Entries are swapped in place under the same key by ReplaceMechanics.
            get { return colMechanics; }
        }

        /// <summary>
        /// for Motion collection
        /// </summary>
        internal HashList Motions
        {
            // Motions are the last level of the chain; RemoveMotion removes them and does not
            // cascade further.
            get { return colMotions; }
        }

        /// <summary>
        /// For Gearheads
        /// </summary>
        internal HashList Gearheads
        {
            // Not stored here: each read asks designer.PerData again, so Designer must be assigned
            // first or the read throws.
            get { return designer.PerData.Gearheads(); }
        }

        /// <summary>
        /// For harmonics
        /// </summary>
        internal HashList Harmonics
        {
            // Like Gearheads, this is fetched from designer.PerData on every access.
            get { return designer.PerData.Harmonics(); }
        }

        /// <summary>
        /// For ambient environment
        /// </summary>
        internal ConfAmbient Ambient
        {
            // The single ConfAmbient made in the constructor is handed to every new transformer,
            // inverter and motor, so all of them share one ambient object.
            get { return confAmbient; }
        }

        /// <summary>
        /// Gives the access to designer class of this project.
        /// </summary>
        internal Designer Designer
        {
            get { return designer; }
            // The constructor leaves this unset; it must be assigned before AddTransformer,
            // AddSupply, AddInverter, the Replace methods or the catalog properties reach
            // designer.PerData.
            set { designer = value; }
        }

        /// <summary>
        /// contructor of SystemConfigurator
        /// </summary>
        internal SystemConfigurator()
        {
            // All collections start empty and all ID counters start at zero as field defaults, so
            // the first unit of each kind is numbered 1 by CreateID.
            confAmbient = new ConfAmbient();
            colTransformers = new HashList();
            colInverters = new HashList();
            colMotors = new HashList();
            colReductions = new HashList();
            colMechanics = new HashList();
            colMotions = new HashList();
            colSupplys = new HashList();

        }

        /// <summary>
        /// Destructor of SystemConfigurator
        /// </summary>
        ~SystemConfigurator()
        {
            // Runs as a finalizer when the garbage collector reclaims the configurator; it clears
            // the links between units level by level.
            confAmbient = null;
            colTransformers = null;
            // Each loop reads a collection before its own field is set to null; the later loops
            // reach Motors, Reductions, Mechanics and Motions through properties that still return
            // their fields at that point.
            foreach (ConfInverter inverter in colInverters.AllValues)
            {
                // Clears the transformer link of the supply that each inverter hangs on.
                inverter.Supply.Transformer = null;
            }
            colInverters = null;
            foreach (ConfMotor motor in Motors.AllValues)
            {
                // Clears each motor's link up to its inverter.
                motor.Inverter = null;
            }
            colMotors = null;
            foreach (ConfReduction reduction in Reductions.AllValues)
            {
                // Clears each reduction's link up to its motor.
                reduction.Motor = null;
            }
            colReductions = null;
            foreach (ConfMechanics mech in Mechanics.AllValues)
            {
                // Clears each mechanics unit's link up to its reduction.
                mech.Reduction = null;
            }
            colMechanics = null;
            foreach (ConfMotion confMotion in Motions.AllValues)
            {
                // Clears each motion's link up to its mechanics unit.
                confMotion.Mechanics = null;
            }
            colMotions = null;

            designer = null;
        }

        /// <summary>
        /// Checks the transformer for change in specification
        /// </summary>
        /// <returns>ReturnType indicating the success, failure or invalid operation</returns>
        internal ReturnType ChkTransformerChanges()
        {
            // Starts the check chain: transformers here, then ChkInverterChanges, which goes on to
            // motors and reductions.
            ReturnType ret = ReturnType.RETURN_OK;
            string objectID = string.Empty;
            TrafoType tmpTrafoType;
            try
            {
                // tmpTrafoType is passed by ref to ChkType; when ChkType returns false, the value
                // it left is the type the transformer is rebuilt as. It is set once before the
                // loop and not reset for each transformer.
                tmpTrafoType = TrafoType.ABBMCSize_Trafo2winding;
                foreach (ConfTrafo confTrafo in Transformers.AllValues)
                {
                    // The ID is saved so the replacement can look the transformer up again in
                    // Transformers.
                    objectID = confTrafo.ID;

                    //if transformer is not correct replace.
                    if (!confTrafo.ChkType(ref tmpTrafoType))
                    {
                        // ReplaceTransformer swaps a new object in under the same key; it returns
                        // RETURN_PARAM for any type other than the two-winding one.
                        ret = this.ReplaceTransformer(objectID, tmpTrafoType);
                    }
                }
                // ret is reassigned here, so the caller receives the result of the inverter, motor
                // and reduction checks rather than the result of ReplaceTransformer.
                ret = this.ChkInverterChanges();
                return ret;
            }
            catch (Exception)
            {
                // Any exception in the transformer loop or in the checks called after it gives
                // RETURN_NOK.
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Checks the change in specification for inverter.
        /// calls motor checks.
        /// </summary>
        /// <returns></returns>
        internal ReturnType ChkInverterChanges()
        {
            ReturnType ret = ReturnType.RETURN_OK;

            // No inverter-level check is made; this passes control on to the motor check and
            // returns its result unchanged.
            ret = this.ChkMotorChanges();

            return ret;
        }

        /// <summary>
        /// Checks the change in motor specification.
        /// calls reduction checks.
        /// </summary>
        /// <returns></returns>
        internal ReturnType ChkMotorChanges()
        {

            // Servo is only the starting value of the ref argument; ChkMotor decides the type a
            // motor is rebuilt as, and the value it leaves carries into the next iteration.
            MotorType tmpMotorType = MotorType.Servo;
            string objectID = string.Empty;
            ReturnType ret = ReturnType.RETURN_OK;
            // Collects rebuilt motors by ID so that Motors itself is changed only after the
            // enumeration below has finished.
            Hashtable tmpObjIDList = null;

            try
            {
                /*Motors is a collection of a motor organized by its ID
                 **do foreach object in collection
                 *   - get object
                 *   - change the internal format if necessary
                 *   - update the collection with the new object (remove/add)
                 */
                //get the object
                tmpObjIDList = new System.Collections.Hashtable();
                // Reads every configured motor; a motor whose ChkMotor call returns true is left
                // as it is.
                foreach (ConfMotor confMotor in Motors.AllValues)
                {
                    objectID = confMotor.ID;
                    if (!confMotor.ChkMotor(ref tmpMotorType))
                    {
                        // ReplaceMotor does not touch Motors; it relinks the inverter and
                        // reduction to the rebuilt motor and queues the new object in tmpObjIDList
                        // under the same ID.
                        ReturnType replaceRet = this.ReplaceMotor(objectID, tmpMotorType, ref tmpObjIDList);
                        // A failed replacement is recorded but the loop goes on; with several
                        // failures ret ends up holding the last failing result.
                        if (replaceRet != ReturnType.RETURN_OK)
                        {
                            ret = replaceRet;
                        }
                    }
                }
                // Swaps each queued motor into Motors under its old key. Example: if MO0000000003
                // was rebuilt, the old entry is removed and the new object is added as
                // MO0000000003.
                foreach (ConfMotor mtr in tmpObjIDList.Values)
                {
                    // Skips null values in the temporary table.
                    if (mtr != null)
                    {
                        this.Motors.Remove(mtr.ID);
                        this.Motors.Add(mtr.ID, mtr);
                    }
                }
                tmpObjIDList = null;
                // The reduction check always runs, but its result only becomes the return value
                // when every motor replacement succeeded; a RETURN_PARAM from ReplaceMotor is kept
                // even if the reduction check returns RETURN_OK.
                ReturnType reductionRet = this.ChkReductionChanges();
                if (ret == ReturnType.RETURN_OK)
                {
                    ret = reductionRet;
                }
                return ret;
            }
            catch (Exception)
            {
                // Any exception in the loops or the collection swap gives RETURN_NOK.
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Checks the Change in reduction specification
        /// calls the mechanics checks.
        /// </summary>
        /// <returns></returns>
        internal ReturnType ChkReductionChanges()
        {
            // Makes no check and always returns RETURN_OK, so the chain started by
            // ChkTransformerChanges ends here.
            ReturnType ret = ReturnType.RETURN_OK;
            return ret;
        }

        /// <summary>
        /// Checks the Change in motion specification
        /// </summary>
        /// <returns></returns>
        internal ReturnType ChkMotionChanges()
        {
            // Makes no check and always returns RETURN_OK.
            ReturnType ret = ReturnType.RETURN_OK;
            return ret;
        }

        /// <summary>
        /// Remove the transformer from the collection.
        /// </summary>
        /// <param name="trafoID">The transformer ID</param>
        /// <returns>ReturnType indicating the success, failure or invalid operation</returns>
        internal ReturnType RemoveTransformer(string trafoID)
        {
            try
            {
                // An empty ID and an ID without an entry both give RETURN_NOK and change nothing.
                if (trafoID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                // The cast yields null when the ID has no entry, which the next check turns into
                // RETURN_NOK.
                ConfTrafo trafo = ((ConfTrafo)Transformers[trafoID]);
                if (trafo == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                // lets do it in correct order 
                // first delete all inverter - this will automatically also delete the motor related
                Transformers.Remove(trafoID);
                // Each supply of the transformer is removed through RemoveSupply, which cascades
                // to the supply's inverters, their motors and everything below them.
                foreach (ConfSupply supply in trafo.Supplys.AllValues)
                {
                    RemoveSupply(supply.ID);
                }
                // second delete the transformer
                trafo.Terminate();
                // The transformer has been dropped from Transformers before its supplies were
                // removed and Terminate was called.
                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Removes the inverter from the collection
        /// </summary>
        /// <param name="inverterID">The Inverter ID</param>
        /// <returns>ReturnType indicating the success, failure or invalid operation</returns>
        internal ReturnType RemoveInverter(string inverterID)
        {
            try
            {
                // An empty ID fails at once, before any lookup.
                if (inverterID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                ConfInverter inverter = ((ConfInverter)Inverters[inverterID]);
                if (inverter == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                // BreakComputation is called while the inverter is still listed and still linked
                // to its supply and motor.
                inverter.BreakComputation();
                // The inverter leaves both the global list and, when it has a supply, that
                // supply's own list.
                Inverters.Remove(inverterID);
                ConfSupply supply = inverter.Supply;
                if (supply != null) supply.Inverters.Remove(inverterID);

                // Removing the motor cascades on to its reduction, mechanics and motion.
                if (inverter.Motor != null)
                {
                    this.RemoveMotor(inverter.Motor.ID);
                }
                // Only an INU supply is removed together with its inverter, from Supplys and from
                // its transformer's Supplys; a supply of any other type stays in place.
                if (supply.confSupplyType == SupplyType.INU)
                {
                    this.Supplys.Remove(supply.ID);
                    ConfTrafo trafo = supply.Transformer;
                    trafo.Supplys.Remove(supply.ID);
                    supply = null;
                }


                // RETURN_OK is returned once the inverter and everything below it have been
                // handled.
                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }

        }

        /// <summary>
        /// Removes the supply from the collection
        /// </summary>
        /// <param name="supplyID">The Supply ID</param>
        /// <returns>ReturnType indicating the success, failure or invalid operation</returns>
        internal ReturnType RemoveSupply(string supplyID)
        {
            try
            {
                if (supplyID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                // The cast yields null when the ID has no entry, which gives RETURN_NOK below.
                ConfSupply supply = (ConfSupply)Supplys[supplyID];
                if (supply == null)
                {
                    return ReturnType.RETURN_NOK;
                }

                // The supply is taken out of the global list first, then unlinked from its
                // transformer on both sides.
                Supplys.Remove(supplyID);
                ConfTrafo trafo = supply.Transformer;
                if (trafo != null)
                {
                    trafo.Supplys.Remove(supplyID);
                    supply.Transformer = null;
                }

                // Each inverter of the supply is removed in turn; RemoveInverter cascades down
                // through the motor to the motion.
                foreach (ConfInverter inv in supply.Inverters.AllValues)
                {
                    this.RemoveInverter(inv.ID);
                }

                supply = null;

                // The supply object itself is only dereferenced locally; its Inverters list is not
                // cleared here.
                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }

        }

        /// <summary>
        /// Remove the motor from collection
        /// </summary>
        /// <param name="motorID">the Motor ID</param>
        /// <returns>ReturnType indicating the success, failure or invalid operation</returns>
        internal ReturnType RemoveMotor(string motorID)
        {
            try
            {
                if (motorID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                // The cast yields null when the ID has no entry, which gives RETURN_NOK below.
                ConfMotor motor = ((ConfMotor)Motors[motorID]);
                if (motor == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                // Both sides of the motor–inverter link are cleared, so the inverter stays in
                // Inverters but has no motor.
                Motors.Remove(motorID);
                ConfInverter inverter = motor.Inverter;
                if (inverter != null)
                {
                    inverter.Motor = null;
                    motor.Inverter = null;
                }
                // Removing the reduction cascades to the mechanics and motion below it.
                if (motor.Reduction != null)
                {
                    this.RemoveReduction(motor.Reduction.ID);
                }

                // Terminate runs only after the motor is out of Motors and unlinked from its
                // inverter and reduction.
                motor.Terminate();
                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Remove the reduction from collection
        /// </summary>
        /// <param name="reductionID">reduction id</param>
        /// <returns></returns>
        internal ReturnType RemoveReduction(string reductionID)
        {
            try
            {
                if (reductionID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                ConfReduction reduction = ((ConfReduction)Reductions[reductionID]);
                if (reduction == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                // The reduction leaves the collection first; then both sides of its motor link are
                // cleared.
                Reductions.Remove(reductionID);
                ConfMotor refMotor = reduction.Motor;
                if (refMotor != null)
                {
                    reduction.Motor = null;
                    refMotor.Reduction = null;
                }
                // The mechanics unit and its motion are removed through the next level of the
                // cascade.
                if (reduction.Mechanics != null)
                {
                    this.RemoveMechanics(reduction.Mechanics.ID);
                }

                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Remove the mechanical component from collection
        /// </summary>
        /// <param name="mechanicsID">mechanics id</param>
        /// <returns></returns>
        internal ReturnType RemoveMechanics(string mechanicsID)
        {
            try
            {
                if (mechanicsID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                ConfMechanics mechanics = ((ConfMechanics)Mechanics[mechanicsID]);
                if (mechanics == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                // The mechanics unit leaves the collection before its links are cleared.
                Mechanics.Remove(mechanicsID);
                ConfReduction reference = mechanics.Reduction;
                if (reference != null)
                {
                    // Only the mechanics link of the reduction is cleared here; its motor link
                    // stays.
                    reference.Mechanics = null;
                    mechanics.Reduction = null;
                }
                // Removing the motion ends the cascade, since motions have nothing below them.
                if (mechanics.Motion != null)
                {
                    this.RemoveMotion(mechanics.Motion.ID);
                }

                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Remove motion from collection
        /// </summary>
        /// <param name="motionID">motion id</param>
        /// <returns></returns>
        internal ReturnType RemoveMotion(string motionID)
        {
            try
            {
                if (motionID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                ConfMotion motion = ((ConfMotion)Motions[motionID]);
                if (motion == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                // Motion is the leaf of the chain: after leaving the collection only its mechanics
                // link is cleared on both sides.
                Motions.Remove(motionID);
                ConfMechanics mech = motion.Mechanics;
                if (mech != null)
                {
                    mech.Motion = null;
                    motion.Mechanics = null;
                }
                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Replace transformer from collection
        /// </summary>
        /// <param name="trafoID">transformer id</param>
        /// <param name="trafoType">type of transformer</param>
        /// <returns></returns>
        internal ReturnType ReplaceTransformer(string trafoID, TrafoType trafoType)
        {
            try
            {
                // An ID without an entry yields null and RETURN_NOK; nothing is changed in that
                // case.
                ConfTrafo trafo = (ConfTrafo)Transformers[trafoID];
                if (trafo == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                ConfTrafo newTrafo;
                // Only the two-winding type can be built; its unit catalog and derating are loaded
                // fresh from PerData.
                if (trafoType == TrafoType.ABBMCSize_Trafo2winding)
                {
                    newTrafo = new ConfTrafo2winding();
                    ((ConfTrafo2winding)newTrafo).Trafo2windingUnits = this.Designer.PerData.Trafo2winding();
                    newTrafo.TrafoDerating = this.designer.PerData.TrafoDerating();
                }
                else
                {
                    // RETURN_PARAM tells the caller the requested type is not supported, as
                    // distinct from a lookup failure.
                    return ReturnType.RETURN_PARAM;
                }
                // The new unit takes over ID, type, ambient, supplies, requirements and
                // dimensioning state from the old one, and is then marked MODIFIED.
                newTrafo.ID = trafo.ID;
                newTrafo.ConfTrafoType = trafo.ConfTrafoType;
                newTrafo.Ambient = trafo.Ambient;
                newTrafo.Supplys = trafo.Supplys;
                newTrafo.DimState = trafo.DimState;
                newTrafo.Requirements = trafo.Requirements;
                newTrafo.DimState = State.MODIFIED;
                // Removing and re-adding under the same key swaps the object in place in
                // Transformers.
                Transformers.Remove(trafoID);
                Transformers.Add(newTrafo.ID, newTrafo);
                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Replace inverter from collection
        /// </summary>
        /// <param name="inverterID">the inverter id.</param>
        /// <param name="inverterType">inverter type.</param>
        internal ReturnType ReplaceInverter(string inverterID, InverterType inverterType)
        {
            try
            {
                if (inverterID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                ConfInverter inverter = ((ConfInverter)Inverters[inverterID]);
                if (inverter == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                ConfInverter newInverter;
                ConfSupply supply = inverter.Supply;
                // MCSD is the only inverter type built here; its catalogs for units, choppers and
                // resistors, derating and loadability are loaded from PerData.
                if (inverterType == InverterType.MCSD)
                {
                    newInverter = new ConfMCSD();
                    ((ConfMCSD)newInverter).ColMCSD = this.designer.PerData.MCSD();
                    ((ConfMCSD)newInverter).ColChoppers = this.designer.PerData.BrakingChoppers();
                    ((ConfMCSD)newInverter).ColResistors = this.designer.PerData.BrakingResistors();
                    newInverter.MCSDDerating = this.designer.PerData.MCSDDerating();
                    newInverter.MotorLoadability = this.designer.PerData.MCSDLoadabCurve();
                }
                else
                {
                    // Any other inverter type gives RETURN_PARAM before either collection is
                    // changed.
                    return ReturnType.RETURN_PARAM;
                }
                // ID, type, derating, loadability, requirements, results, ambient, supply, motor
                // and unit load are all taken from the old inverter, and the new one is marked
                // MODIFIED.
                newInverter.ID = inverter.ID;
                newInverter.ConfInverterType = inverter.ConfInverterType;
                newInverter.MCSDDerating = inverter.MCSDDerating;
                newInverter.MotorLoadability = inverter.MotorLoadability;
                newInverter.Requirements = inverter.Requirements;
                newInverter.Results = inverter.Results;
                newInverter.Ambient = inverter.Ambient;
                newInverter.Supply = inverter.Supply;
                newInverter.Motor = inverter.Motor;
                newInverter.DimState = State.MODIFIED;
                newInverter.UnitLoad = inverter.UnitLoad;
                // The new inverter replaces the old one under the same ID in both the global list
                // and the supply's own list.
                this.Inverters.Remove(inverter.ID);
                supply.Inverters.Remove(inverter.ID);
                this.Inverters.Add(newInverter.ID, newInverter);
                supply.Inverters.Add(newInverter.ID, newInverter);
                // The motor's back link is moved to the new inverter so motor and inverter point
                // at each other again.
                if (newInverter.Motor != null)
                {
                    newInverter.Motor.Inverter = newInverter;
                }
                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Replace Motor from collection.
        /// </summary>
        /// <param name="motorID">motor id</param>
        /// <param name="motorType">motor type</param>
        internal ReturnType ReplaceMotor(string motorID, MotorType motorType, ref Hashtable tmpList)
        {
            try
            {
                if (motorID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                // The cast yields null when the ID has no entry, which gives RETURN_NOK below.
                ConfMotor motor = ((ConfMotor)Motors[motorID]);
                if (motor == null)
                {
                    return ReturnType.RETURN_NOK;
                }
                ConfReduction reduction;
                ConfInverter inverter = motor.Inverter;
                reduction = motor.Reduction;
                ConfMotor newMotor;
                // Induction and Induction_Standard share one class, as do Servo and
                // Servo_NoCooling; the existing-motor types each have their own class.
                if (motorType == MotorType.Induction || motorType == MotorType.Induction_Standard)
                {
                    newMotor = new ConfInductionMotor();
                }
                else if (motorType == MotorType.Servo || motorType == MotorType.Servo_NoCooling)
                {
                    newMotor = new ConfServoMotor();
                }
                else if (motorType == MotorType.Existing_Induction)
                {
                    newMotor = new ConfExistingInductionMotor();
                }
                else if (motorType == MotorType.Existing_Servo)
                {
                    newMotor = new ConfExistingServoMotor();
                }
                else
                {
                    // Any other motor type gives RETURN_PARAM without changing links or tmpList.
                    return ReturnType.RETURN_PARAM;
                }
                // The new motor takes over ID, name, stored motor type, ambient, links, results,
                // requirements and existing-motor data, and is marked MODIFIED; the stored type is
                // copied from the old motor, not taken from motorType.
                newMotor.ID = motor.ID;
                newMotor.DimState = State.MODIFIED;
                newMotor.UnitName = motor.UnitName;
                newMotor.ConfMotorType = motor.ConfMotorType;
                newMotor.Ambient = motor.Ambient;
                newMotor.Inverter = motor.Inverter;
                newMotor.Reduction = motor.Reduction;
                newMotor.Results = motor.Results;
                newMotor.Requirements = motor.Requirements;
                newMotor.ExistingMotor = motor.ExistingMotor;
                // The inverter and any reduction are pointed at the new motor; a null inverter
                // throws and gives RETURN_NOK before the motor is added to tmpList.
                inverter.Motor = newMotor;
                // The reduction is relinked only if the motor has one.
                if (reduction != null)
                {
                    reduction.Motor = newMotor;
                }
                // Hashtable.Add throws on a duplicate key, so the same motor ID can be queued only
                // once per tmpList; that exception gives RETURN_NOK.
                tmpList.Add(newMotor.ID, newMotor);

                return ReturnType.RETURN_OK;
            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Replace Mechanics from collection
        /// </summary>
        /// <param name="mechanicsID">mechanics id</param>
        /// <param name="mechanicsType">mechanics type</param>
        internal ReturnType ReplaceMechanics(string mechanicsID, MechanicsType mechanicsType)
        {
            try
            {
                if (mechanicsID == string.Empty)
                {
                    return ReturnType.RETURN_NOK;
                }
                // The cast yields null when the ID has no entry, which gives RETURN_NOK below.
                ConfMechanics confMechanics = ((ConfMechanics)Mechanics[mechanicsID]);
                if (confMechanics == null)
                {
                    return ReturnType.RETURN_NOK;
                }

                ConfReduction confReduction = confMechanics.Reduction;
                ConfMotion confMotion = confMechanics.Motion;
                ConfMechanics newConfMechanics;
                #region if condition
                // Winder and Unwinder share ConfWinderMechanics; every other listed type has its
                // own class.
                if (mechanicsType == MechanicsType.Conveyor)
                {
                    newConfMechanics = new ConfConveyorMechanics();
                }
                else if (mechanicsType == MechanicsType.Cylinder)
                {
                    newConfMechanics = new ConfCylinderMechanics();
                }
                else if (mechanicsType == MechanicsType.FreeRotational)
                {
                    newConfMechanics = new ConfFRMechanics();
                }
                else if (mechanicsType == MechanicsType.Linear)
                {
                    newConfMechanics = new ConfLSMechanics();
                }
                else if (mechanicsType == MechanicsType.RackPinion)
                {
                    newConfMechanics = new ConfRPMechanics();
                }
                else if (mechanicsType == MechanicsType.Rotary)
                {
                    newConfMechanics = new ConfRTMechanics();
                }
                else if (mechanicsType == MechanicsType.UpDown)
                {
                    newConfMechanics = new ConfUDMechanics();
                }
                else if (mechanicsType == MechanicsType.Winder || mechanicsType == MechanicsType.Unwinder)
                {
                    newConfMechanics = new ConfWinderMechanics();
                }
                else
                {
                    // Any other mechanics type gives RETURN_PARAM before the collection is
                    // changed.
                    return ReturnType.RETURN_PARAM;
                }
                #endregion
                if (newConfMechanics == null) return ReturnType.RETURN_NOK;
                //populate the new object
                newConfMechanics.ID = confMechanics.ID;
                // The stored type is the requested mechanicsType, while ID, motion, reduction and
                // results come from the old unit; the new unit is marked MODIFIED.
                newConfMechanics.ConfMechanicsType = mechanicsType;
                newConfMechanics.Motion = confMechanics.Motion;
                newConfMechanics.Reduction = confMechanics.Reduction;
                newConfMechanics.Results = confMechanics.Results;
                newConfMechanics.DimState = State.MODIFIED;
                //Delete previously created object in collection.
                this.Mechanics.Remove(confMechanics.ID);
                //Add new object to collection
                this.Mechanics.Add(newConfMechanics.ID, newConfMechanics);

                // set references accordingly
                confReduction.Mechanics = newConfMechanics;
                // The motion is relinked only when the mechanics unit has one.
                if (confMotion != null)
                {
                    confMotion.Mechanics = newConfMechanics;
                }

                // After this the old mechanics object is no longer referenced by the collection,
                // its reduction or its motion.
                return ReturnType.RETURN_OK;

            }
            catch (Exception)
            {
                return ReturnType.RETURN_NOK;
            }
        }

        /// <summary>
        /// Creates the new Id for new instance of Units
        /// </summary>
        /// <param name="unitType">two character code e.g. TR for transformer,SU for supply, IN for inverter, MO for motor, RN for reduction, MS for mechanics, MN for motion</param>
        /// <returns>the String having format &lt;type&gt;0&lt;number&gt; e.g. TR0000000005 - zeros fillued</returns>
        private string CreateID(string unitType)
        {
            //Initially counter is zero for number.
            Int64 unitCounter = 0;

            //format for leading zeros.
            string format = "";
            string strUnitID;
            try
            {
                // Each prefix has its own counter, incremented before use, so the first ID of each
                // kind ends in 1 and numbers of removed units are not reused; SU counts INU and
                // ISU supplies together.
                switch (unitType)
                {
                    case "TR":
                        {
                            transformerCounter++;
                            unitCounter = transformerCounter;
                        }
                        break;
                    case "SU":
                        {
                            supplyCounter++;
                            unitCounter = supplyCounter;
                        }
                        break;
                    case "IN":
                        {
                            inverterCounter++;
                            unitCounter = inverterCounter;
                        }
                        break;
                    case "MO":
                        {
                            motorCounter++;
                            unitCounter = motorCounter;
                        }
                        break;
                    case "RN":
                        {
                            reductionCounter++;
                            unitCounter = reductionCounter;
                        }
                        break;
                    case "MS":
                        {
                            mechanicsCounter++;
                            unitCounter = mechanicsCounter;
                        }
                        break;
                    case "MN":
                        {
                            motionCounter++;
                            unitCounter = motionCounter;
                        }
                        break;
                    default:
                        {
                            // An unknown code returns an empty string before any counter changes.
                            return "";
                        }
                }

                // Pads the number to ten digits for counters below ten billion; larger counters
                // get no padding and make longer IDs.
                if (unitCounter < 10)
                {
                    format = "000000000";
                }
                else if (unitCounter < 100)
                {
                    format = "00000000";
                }
                else if (unitCounter < 1000)
                {
                    format = "0000000";
                }
                else if (unitCounter < 10000)
                {
                    format = "000000";
                }
                else if (unitCounter < 100000)
                {
                    format = "00000";
                }
                else if (unitCounter < 1000000)
                {
                    format = "0000";
                }
                else if (unitCounter < 10000000)
                {
                    format = "000";
                }
                else if (unitCounter < 100000000)
                {
                    format = "00";
                }
                else if (unitCounter < 1000000000)
                {
                    format = "0";
                }
                else
                {
                    format = "";
                }
                // Example: the fifth transformer has counter 5, so format is nine zeros and the ID
                // is TR0000000005; motor counter 42 gives MO0000000042.
                strUnitID = unitType + format + unitCounter.ToString();
            }
            catch (Exception)
            {
                // Any exception yields an empty ID.
                strUnitID = "";
            }
            return strUnitID;

        }

        /// <summary>
        /// Adds the new transformer to collection
        /// </summary>
        /// <param name="trafoType">transformer type</param>
        /// <returns>transformer obj</returns>
        internal string AddTransformer(TrafoType trafoType)
        {
            try
            {
                ConfTrafo newTrafo;

                // Only the two-winding transformer type can be added; any other type returns an
                // empty string before an ID number is used.
                if (trafoType == TrafoType.ABBMCSize_Trafo2winding)
                {
                    newTrafo = new ConfTrafo2winding();
                    ((ConfTrafo2winding)newTrafo).Trafo2windingUnits = this.Designer.PerData.Trafo2winding();
                }
                else
                {
                    return "";
                }
                // configure the new transformer
                newTrafo.ID = this.CreateID("TR");
                // The new transformer gets the shared ambient and a derating curve from PerData;
                // if TrafoDerating throws, the TR counter has already advanced and that number is
                // skipped.
                newTrafo.ConfTrafoType = trafoType;
                newTrafo.Ambient = this.confAmbient;
                newTrafo.TrafoDerating = this.designer.PerData.TrafoDerating();
                // The transformer is stored only after it is fully configured, so a failure above
                // leaves no entry behind.
                colTransformers.Add(newTrafo.ID, newTrafo);
                return newTrafo.ID;
            }
            catch (Exception)
            {
                return "";
            }

        }

        /// <summary>
        /// Adds the new supply 
        /// </summary>
        /// <param name="trafoID">the transformer id to add supply to</param>
        /// <param name="supplyType">the type of supply INU or ISU</param>
        /// <returns>ID of newly added supply</returns>
        internal string AddSupply(string trafoID, SupplyType supplyType)
        {
            ConfTrafo trafo = null;
            try
            {
                // The ID must start with TR; an ID shorter than two characters or null throws,
                // which the catch turns into an empty result.
                if (trafoID.Substring(0, 2) != "TR")
                {
                    return "";
                }
                // gets the transformer
                trafo = (ConfTrafo)((ConfTrafo)colTransformers[trafoID]);
                // verify what we got back is a valid entry as a transformer
                if (trafo == null)
                {
                    return "";
                }
                ConfSupply supply = null;
                // Only INU and ISU supplies can be created; any other type is logged and gives an
                // empty result.
                if ((supplyType != SupplyType.INU) && (supplyType != SupplyType.ISU))
                {
                    Utility.errorLog.WriteLine("SystemConfigurator.cs : AddInverter() returns null as the inverter type is not valid");
                    return "";
                }
                else if (supplyType == SupplyType.ISU)
                {
                    // An ISU supply is a ConfMCMD with its MCMD catalog loaded from PerData.
                    supply = new ConfMCMD();
                    ((ConfMCMD)supply).ColMCMD = this.designer.PerData.MCMD();
                    supply.confSupplyType = supplyType;
                }
                else if (supplyType == SupplyType.INU)
                {
                    // An INU supply is a plain ConfSupply with no catalog of its own.
                    supply = new ConfSupply();
                    supply.confSupplyType = supplyType;
                }
                // The supply is linked both ways: it points to its transformer and is listed in
                // the global Supplys and in the transformer's Supplys.
                supply.ID = this.CreateID("SU");
                supply.Transformer = trafo;
                colSupplys.Add(supply.ID, supply);
                trafo.Supplys.Add(supply.ID, supply);
                return supply.ID;
            }
            catch (Exception inverterEx)
            {
                // Any exception is logged and an empty ID returned; a unit already stored before
                // the failure stays in its collection.
                Utility.errorLog.WriteLine("SystemConfigurator.cs : AddInverter() returns null because" + inverterEx.ToString());
                return "";
            }
        }

        /// <summary>
        /// Add inverter to inverter collection.
        /// </summary>
        /// <param name="supplyID">supply type to add inverter to</param>
        /// <param name="inverterType">type of inverter</param> 
        /// <returns></returns>
        internal string AddInverter(string supplyID, InverterType inverterType)
        {
            ConfSupply supply = null;
            HashList tempList = null;
            try
            {
                //gets the supply
                if (supplyID.Substring(0, 2) != "SU")
                {
                    // The ID must start with SU; an ID shorter than two characters or null throws
                    // and gives an empty result through the catch.
                    return "";
                }
                // gets the supply
                supply = (ConfSupply)((ConfSupply)colSupplys[supplyID]);
                // verify what we got back is a valid entry as a supply
                if (supply == null)
                {
                    return "";
                }

                ConfInverter inverter = null;
                ConfMCSD newInverter = null;

                #region select type

                // MCSD is the only inverter type accepted; its catalogs depend on the supply type.
                if (inverterType == InverterType.MCSD)
                {
                    newInverter = new ConfMCSD();
                    // An INU supply gives the inverter the MCSD and MCSDFlex catalogs and the
                    // braking choppers.
                    if (supply.confSupplyType == SupplyType.INU)
                    {
                        newInverter.ColMCSD = this.designer.PerData.MCSD();
                        newInverter.ColMCSDFlex = this.designer.PerData.MCSDFlex();
                        if (newInverter.ColMCSD == null)
                        {
                            // Each missing catalog pushes a message under the supply ID and
                            // returns before CreateID, so no IN number is used up.
                            DRAVEVIO.MCSize.Config.Designer.PushMessage(supply.ID, "Invarter database does not exists");
                            return "";
                        }
                        newInverter.ColChoppers = this.designer.PerData.BrakingChoppers();
                        if (newInverter.ColChoppers == null)
                        {
                            DRAVEVIO.MCSize.Config.Designer.PushMessage(supply.ID, "Chopper database does not exists");
                            return "";
                        }
                    }
                    else
                    {
                        // An ISU supply, the only other kind AddSupply creates, takes its unit
                        // catalog from MCMDI and gets no choppers or flex list.
                        newInverter.ColMCSD = this.designer.PerData.MCMDI();
                        if (newInverter.ColMCSD == null)
                        {
                            DRAVEVIO.MCSize.Config.Designer.PushMessage(supply.ID, "Invarter database does not exists");
                            return "";
                        }
                    }
                    // Braking resistors are required for both supply types.
                    newInverter.ColResistors = this.designer.PerData.BrakingResistors();
                    if (newInverter.ColResistors == null)
                    {
                        DRAVEVIO.MCSize.Config.Designer.PushMessage(supply.ID, "Resistor database does not exists");
                        return "";
                    }
                    // Derating and loadability curves are loaded from PerData for every new
                    // inverter.
                    inverter = newInverter;
                    inverter.MCSDDerating = this.designer.PerData.MCSDDerating();
                    inverter.MotorLoadability = this.designer.PerData.MCSDLoadabCurve();
                }
                else
                {
                    Utility.errorLog.WriteLine("SystemConfigurator.cs : AddInverter() returns null as the inverter type is not valid");
                    return "";
                }

                #endregion
                //	Configures the new inverter (default value)
                inverter.ID = this.CreateID("IN");
                // The inverter is linked both ways and listed in both the global Inverters and its
                // supply's Inverters.
                inverter.ConfInverterType = inverterType;
                inverter.Ambient = this.Ambient;
                inverter.Supply = supply;
                colInverters.Add(inverter.ID, inverter);
                supply.Inverters.Add(inverter.ID, inverter);
                // gets the invrter & loadability curves when new inverter is added

                if (colInverters.Count == 1)
                {
                    // Runs when this is the only inverter in colInverters, which also happens
                    // again after all inverters were removed; it loads ambient derating from this
                    // inverter and fills the ConfMotor class-level loadability, derating,
                    // power-loss and thermal tables shared by all motors.
                    this.Ambient.InitINUDerating(inverter.MCSDDerating);
                    ConfMotor.InitLoadabilityCurves(inverter.MotorLoadability);
                    ConfMotor.InitDeratingCurves(inverter.MCSDDerating);
                    tempList = this.designer.PerData.PowerLossConst();
                    ConfMotor.InitPowerLossConstatnts(tempList);

                    ConfMotor.InitThermalConstants(this.designer.PerData.ThermalConst());
                }

                // The new ID is returned only after both collections hold the inverter.
                return inverter.ID;
            }
            catch (Exception inverterEx)
            {
                // Any exception is logged and an empty ID returned.
                Utility.errorLog.WriteLine("SystemConfigurator.cs : AddInverter() returns null because" + inverterEx.ToString());
                return "";
            }
        }

        /// <summary>
        /// Add motors to collection
        /// </summary>
        /// <param name="inverterID">inverter id of ref inverter</param>
        /// <param name="motorType">type of motor to add new motor to</param>
        /// <returns>motor id</returns>
        internal string AddMotor(string inverterID, MotorType motorType)
        {
            ConfInverter inverter = null;
            ConfMotor motor = null;
            ConfInductionMotor inductionMotor = null;
            ConfServoMotor servoMotor = null;
            ConfExistingInductionMotor existingInductionMotor = null;
            ConfExistingServoMotor existingServoMotor = null;
            try
            {
                // gets the inverter
                inverter = (ConfInverter)((ConfInverter)colInverters[inverterID]);
                // verify what we got back is a valid entry as a inverter
                if (inverter == null)
                {
                    // No prefix check is made here; an ID without an entry in colInverters gives
                    // an empty result.
                    return "";
                }

                #region select motor type
                // Induction and Induction_Standard map to one class, Servo and Servo_NoCooling to
                // another; the existing-motor types each have their own.
                if (motorType == MotorType.Induction || motorType == MotorType.Induction_Standard)
                {
                    inductionMotor = new ConfInductionMotor();
                    motor = inductionMotor;
                }
                else if (motorType == MotorType.Servo || motorType == MotorType.Servo_NoCooling)
                {
                    servoMotor = new ConfServoMotor();
                    motor = servoMotor;
                }
                else if (motorType == MotorType.Existing_Induction)
                {
                    existingInductionMotor = new ConfExistingInductionMotor();
                    motor = existingInductionMotor;

                }
                else if (motorType == MotorType.Existing_Servo)
                {
                    existingServoMotor = new ConfExistingServoMotor();
                    motor = existingServoMotor;
                }
                else
                {
                    // Any other motor type returns an empty string before an MO number is used.
                    return "";
                }
                #endregion

                //Configures the new Motor (default value)
                motor.ID = this.CreateID("MO");
                // The motor keeps the requested type, the shared ambient and a link to its
                // inverter; the inverter holds a single Motor, so calling again for the same
                // inverter points it at the newest motor.
                motor.ConfMotorType = motorType;
                motor.Inverter = inverter;
                motor.Ambient = this.Ambient;
                inverter.Motor = motor;
                colMotors.Add(motor.ID, motor);
                return motor.ID;
            }
            catch (Exception motorEx)
            {
                // Any exception is logged and an empty ID returned.
                Utility.errorLog.WriteLine("SystemConfigurator.cs : AddMotor() returns null because" + motorEx.ToString());
                return "";
            }
        }

        /// <summary>
        /// Add Reduction to collection
        /// </summary>
        /// <param name="motorID">id of ref motor</param>
        /// <returns>reduction id</returns>
        internal string AddReduction(string motorID)
        {
            ConfReduction reduction = null;
            ConfMotor confMotor = null;
            try
            {
                // gets the motorer
                confMotor = (ConfMotor)((ConfMotor)colMotors[motorID]);
                // verify what we got back is a valid entry as a motor
                if (confMotor == null)
                {
                    // An ID without an entry in colMotors gives an empty result.
                    return "";
                }
                // A reduction has no type choice; one plain ConfReduction is created and linked to
                // the motor on both sides.
                reduction = new ConfReduction();
                //	Configures the new reducer (default value)
                reduction.ID = this.CreateID("RN");
                reduction.Motor = confMotor;
                confMotor.Reduction = reduction;
                colReductions.Add(reduction.ID, reduction);
                return reduction.ID;
            }
            catch (Exception)
            {
                // Any exception gives an empty ID without logging.
                return "";
            }
        }

        /// <summary>
        /// Add mechanics to collection
        /// </summary>
        /// <param name="reductionID">reduction id of ref reduction</param>
        /// <param name="mechanicsType">type of mechanics to add new mechanics to</param>
        /// <returns>mechanics id</returns>
        internal string AddMechanics(string reductionID, MechanicsType mechanicsType)
        {
            ConfReduction reduction = null;
            ConfMechanics confMechanics = null;
            ConfConveyorMechanics conveyorMechanics = null;
            ConfCylinderMechanics cylinderMechanics = null;
            ConfUDMechanics updownMechanics = null;
            ConfLSMechanics linearMechanics = null;
            ConfRTMechanics rotaryMechanics = null;
            ConfRPMechanics rackPMechanics = null;
            ConfFRMechanics freeRMechanics = null;
            ConfWinderMechanics winderMechanics = null;

            try
            {
                // gets the reducer
                reduction = (ConfReduction)((ConfReduction)colReductions[reductionID]);
                // verify what we got back is a valid entry as a reduction
                if (reduction == null)
                {
                    // An ID without an entry in colReductions gives an empty result.
                    return "";
                }

                #region select type
                // Winder and Unwinder both create ConfWinderMechanics; the requested type is still
                // stored on the unit below.
                if (mechanicsType == MechanicsType.Conveyor)
                {
                    conveyorMechanics = new ConfConveyorMechanics();
                    confMechanics = conveyorMechanics;
                }
                else if (mechanicsType == MechanicsType.Cylinder)
                {
                    cylinderMechanics = new ConfCylinderMechanics();
                    confMechanics = cylinderMechanics;
                }
                else if (mechanicsType == MechanicsType.FreeRotational)
                {
                    freeRMechanics = new ConfFRMechanics();
                    confMechanics = freeRMechanics;
                }
                else if (mechanicsType == MechanicsType.Linear)
                {
                    linearMechanics = new ConfLSMechanics();
                    confMechanics = linearMechanics;
                }
                else if (mechanicsType == MechanicsType.RackPinion)
                {
                    rackPMechanics = new ConfRPMechanics();
                    confMechanics = rackPMechanics;
                }
                else if (mechanicsType == MechanicsType.Rotary)
                {
                    rotaryMechanics = new ConfRTMechanics();
                    confMechanics = rotaryMechanics;
                }
                else if (mechanicsType == MechanicsType.UpDown)
                {
                    updownMechanics = new ConfUDMechanics();
                    confMechanics = updownMechanics;
                }
                else if (mechanicsType == MechanicsType.Winder || mechanicsType == MechanicsType.Unwinder)
                {
                    winderMechanics = new ConfWinderMechanics();
                    confMechanics = winderMechanics;
                }
                else
                {
                    // Any other mechanics type returns an empty string before an MS number is
                    // used.
                    return "";
                }
                #endregion

                if (confMechanics == null)
                {
                    return "";
                }

                //Configures the new mechanic (default value)
                confMechanics.ID = this.CreateID("MS");
                // The mechanics unit is linked both ways to its reduction and then stored under
                // its new ID.
                confMechanics.ConfMechanicsType = mechanicsType;
                confMechanics.Reduction = reduction;
                reduction.Mechanics = confMechanics;
                colMechanics.Add(confMechanics.ID, confMechanics);
                return confMechanics.ID;
            }
            catch (Exception)
            {
                // Any exception gives an empty ID without logging.
                return "";
            }
        }

        /// <summary>
        /// Add motion to collection
        /// </summary>
        /// <param name="mechanicsID">mechanics id </param>
        /// <returns>motion id</returns>
        internal string AddMotion(string mechanicsID)
        {
            ConfMotion confMotion = null;
            ConfMechanics confMechanics = null;
            try
            {
                // gets the mechanics
                confMechanics = (ConfMechanics)((ConfMechanics)colMechanics[mechanicsID]);
                // verify what we got back is a valid entry as a mechanics
                if (confMechanics == null)
                {
                    // An ID without an entry in colMechanics gives an empty result.
                    return "";
                }

                // A motion has no type choice; one ConfMotion is created per call.
                confMotion = new ConfMotion();

                //Configures the new motion (default value)
                confMotion.ID = this.CreateID("MN");
                // The motion is linked both ways to its mechanics unit and then stored under its
                // new MN ID.
                confMotion.Mechanics = confMechanics;
                confMechanics.Motion = confMotion;
                colMotions.Add(confMotion.ID, confMotion);

                return confMotion.ID;
            }
            catch (Exception)
            {
                // Any exception gives an empty ID without logging.
                return "";
            }
        }


    }
}
