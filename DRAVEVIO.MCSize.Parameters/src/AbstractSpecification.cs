/*
 * Keeps lookup tables that translate between specification IDs, their display strings and
 * positions within each motor range, which derived classes fill while building their parameter
 * tables. Derived classes add entries through the protected insert helpers. Callers then resolve
 * IDs and values through the public getters, which return -1 or null on a miss instead of
 * throwing. The insert helpers keep the first entry for a key and ignore later ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.MCSize.Parameters
{
    /// <summary>
    /// Provides a mechanism to add specifications
    /// </summary>
    [Serializable]
    public abstract class AbstractSpecification
    {
        /// <summary>
        /// Maps a motor range ID to its own table of list position to specification ID.
        /// </summary>
        protected Dictionary<int, Dictionary<int, int>> motorSpecIndexHash = new Dictionary<int, Dictionary<int, int>>();
        protected Dictionary<int, string> specIDValueHash = new Dictionary<int, string>();
        protected Dictionary<string, int> specValueIDHash = new Dictionary<string, int>();

        public abstract string[,] GetParameterDetails();

        /// <summary>
        /// Does a two-level lookup and returns -1 when either the range or the position is absent.
        /// </summary>
        public virtual int GetSpecificationID(int motorRangeID, int index)
        {
            if (motorSpecIndexHash.ContainsKey(motorRangeID))
            {
                Dictionary<int, int> specHash = motorSpecIndexHash[motorRangeID];

                if (specHash.ContainsKey(index))
                {
                    return specHash[index];
                }
            }

            return -1;
        }

        public virtual string GetSpecificationValue(int specificationID)
        {
            if (this.specIDValueHash.ContainsKey(specificationID))
                return this.specIDValueHash[specificationID];

            return null;
        }

        public virtual int GetSpecificationIDBasedOnValue(string specValue)
        {
            if (this.specValueIDHash.ContainsKey(specValue))
            {
                return this.specValueIDHash[specValue];
            }

            return -1;
        }

        /// <summary>
        /// Keeps the first value stored for an ID, so a later call with the same ID changes
        /// nothing.
        /// </summary>
        protected virtual void InsertToSpecIdValueHash(int specID, string specValue)
        {
            if (!this.specIDValueHash.ContainsKey(specID))
            {
                specIDValueHash.Add(specID, specValue);
            }
        }

        protected virtual void InsertToSpecValueIdHash(string specValue, int specID)
        {
            if (!this.specValueIDHash.ContainsKey(specValue))
            {
                this.specValueIDHash.Add(specValue, specID);
            }
        }

        protected virtual void InsertToSpecHash(int specID, string specValue)
        {
            if (!this.specIDValueHash.ContainsKey(specID))
            {
                specIDValueHash.Add(specID, specValue);
            }
        }

        /// <summary>
        /// Creates the range's table with one entry only when the range is new. For a range that
        /// already exists the call does nothing, so further entries must go through
        /// AddItemToMotorSpecIndexHash.
        /// </summary>
        protected virtual void InsertToMotorSpecIndexHash(int motorRangeID, int specID, int index)
        {
            if (!motorSpecIndexHash.ContainsKey(motorRangeID))
            {
                Dictionary<int, int> currSpecHash = new Dictionary<int, int>();
                currSpecHash.Add(index, specID);
                motorSpecIndexHash.Add(motorRangeID, currSpecHash);
            }
        }

        protected virtual void AddItemToMotorSpecIndexHash(int motorRangeID, int specID)
        {
            // The range must already exist, otherwise the indexer throws KeyNotFoundException.
            Dictionary<int, int> currSpecHash = motorSpecIndexHash[motorRangeID];
            // The new entry goes one past the last enumerated key, so keys 1 and 2 give index 3.
            int lastIndex = currSpecHash.Keys.Last<int>();
            currSpecHash.Add(lastIndex + 1, specID);
            motorSpecIndexHash[motorRangeID] = currSpecHash;
        }

        /// <summary>
        /// Translates a motor range ID into the number written to output rows: 4 becomes 1 and 12
        /// becomes 17, while any ID not listed, such as 5, gives -1.
        /// </summary>
        protected virtual int GetMotorRangeIDMapping(int motorRangeID)
        {
            switch (motorRangeID)
            {
                case 4:
                    return 1;
                case 7:
                    return 6;
                case 12:
                    return 17;
                case 3:
                    return 9;
                case 9:
                    return 10;
                case 2:
                    return 11;
                default:
                    return -1;
            }
        }
    }
}
