/*
 * Holds one photometric light distribution: lamp data, a candela multiplier, angle counts, a
 * two-dimensional grid of AngleCandela samples and free-form keyword pairs. Each map is identified
 * by UniqueId, which is set at construction and can later be replaced through SetUniqueId. A map
 * can be duplicated in three ways: Copy builds a new map with its own keyword dictionary,
 * DeepCloneHelper goes through the copy constructor, and GetObjectData pairs with the
 * serialization constructor to write and read every property under fixed keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public class IesLightMap : DeepCloneable
    {
        /// <summary>
        /// The setter is private, so after construction only SetUniqueId, the clone constructor and
        /// the serialization constructor change it.
        /// </summary>
        public string UniqueId { get; private set; }

        /// <summary>
        /// Created empty for each new map; the clone and serialization constructors replace it with
        /// another dictionary instance.
        /// </summary>
        public Dictionary<string, string> Keywords { get; } = new Dictionary<string, string>();

        public IesLightMap(string uniqueId)
        {
            this.UniqueId = uniqueId;
        }

        public IesSpecificationType Specification { get; set; }

        public uint LampCount { get; set; }

        public float LumensPerLamp { get; set; }

        public Units Units { get; set; }

        public float CandelaMultiplier { get; set; }

        public uint VerticalAnglesCount { get; set; }

        public uint HorizontalAnglesCount { get; set; }

        public PhotometryType PhotometryType { get; set; }

        /// <summary>
        /// GetMaxAngle walks both dimensions of this grid from their lower to their upper bounds,
        /// so arrays with non-zero lower bounds are handled as well.
        /// </summary>
        public AngleCandela[,] AngleCandelas { get; set; }

        public float SizeX { get; set; }

        public float SizeY { get; set; }

        public float SizeZ { get; set; }

        public float BallastFactor { get; set; }

        public float InputWatts { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            // Returns Name as it is, which stays null until Name is assigned.
            return this.Name;
        }

        /// <summary>
        /// Originally all IES maps was parsed from predifined IES files, each one has its unique ID. 
        /// Because now it could be necessary to generate those maps (e.g. for Lambert map), there should be a method to create 
        /// such ID. 
        /// </summary>
        /// <param name="inputUniqueId">InputID. Ensure, that it is unique.</param>
        public void SetUniqueId(string inputUniqueId)
        {
            // Leaves the map unchanged when the ID is the same. No check is made against other
            // maps, so the caller must supply a unique value.
            if (this.UniqueId == inputUniqueId)
            {
                return;
            }
            this.UniqueId = inputUniqueId;
        }

        /// <summary>
        /// Get the biggest angle value between all.
        /// </summary>
        /// <returns></returns>
        public double GetMaxAngle()
        {
            // Starts below any non-negative angle, so an empty grid yields -1. A null
            // AngleCandelas throws NullReferenceException at the bound lookups.
            double maxAngle = -1;
            var ac = AngleCandelas;
            int ub0 = ac.GetUpperBound(0);
            int ub1 = ac.GetUpperBound(1);

            for (int i = ac.GetLowerBound(0); i <= ub0; ++i)
            {
                for (int y = ac.GetLowerBound(1); y <= ub1; ++y)
                {
                    var ag = ac[i, y];
                    // Only verticalAngle is compared, so horizontal angles never affect the
                    // result; with vertical angles 0, 45 and 90 spread over any cells, the method
                    // returns 90.
                    if (ag.verticalAngle > maxAngle)
                    {
                        maxAngle = ag.verticalAngle;
                    }
                }
            }
            return maxAngle;
        }

        public IesLightMap Copy()
        {
            // The copy starts with the same UniqueId, so both maps carry one identity until
            // SetUniqueId is called on one of them.
            var iesLightMapCopy = new IesLightMap(UniqueId);

            foreach (var keyvalue in Keywords)
            {
                // Entries go one by one into the copy's own dictionary, so a later keyword edit on
                // either map does not appear in the other.
                iesLightMapCopy.Keywords.Add(keyvalue.Key, keyvalue.Value);
            }
            iesLightMapCopy.Specification = Specification;
            iesLightMapCopy.PhotometryType = PhotometryType;
            iesLightMapCopy.LampCount = LampCount;
            iesLightMapCopy.LumensPerLamp = LumensPerLamp;
            iesLightMapCopy.Units = Units;
            iesLightMapCopy.CandelaMultiplier = CandelaMultiplier;
            iesLightMapCopy.VerticalAnglesCount = VerticalAnglesCount;
            iesLightMapCopy.Name = Name;
            iesLightMapCopy.HorizontalAnglesCount = HorizontalAnglesCount;
            // Only the array reference is assigned, so the copy and this map share one
            // AngleCandela grid, and a cell changed through either map is seen through both.
            iesLightMapCopy.AngleCandelas = AngleCandelas;

            iesLightMapCopy.SizeX = SizeX;
            iesLightMapCopy.SizeY = SizeY;
            iesLightMapCopy.SizeZ = SizeZ;

            iesLightMapCopy.BallastFactor = BallastFactor;
            iesLightMapCopy.InputWatts = InputWatts;

            return iesLightMapCopy;
        }

        #region Clone support

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Hands off to the copy constructor below, which first passes mapDict to the base copy
            // constructor.
            return new IesLightMap(this, mapDict);
        }

        public IesLightMap(IesLightMap s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            UniqueId = s.UniqueId;
            Specification = s.Specification;
            LampCount = s.LampCount;
            LumensPerLamp = s.LumensPerLamp;
            Units = s.Units;
            CandelaMultiplier = s.CandelaMultiplier;
            VerticalAnglesCount = s.VerticalAnglesCount;
            HorizontalAnglesCount = s.HorizontalAnglesCount;
            PhotometryType = s.PhotometryType;
            // AngleCandelas and Keywords are both taken by reference, so the clone shares the grid
            // and the keyword dictionary with its source.
            AngleCandelas = s.AngleCandelas;
            Keywords = s.Keywords;

            SizeX = s.SizeX;
            SizeY = s.SizeY;
            SizeZ = s.SizeZ;

            BallastFactor = s.BallastFactor;
            InputWatts = s.InputWatts;
            Name = s.Name;
        }
        #endregion
        #region Serialization

        /// <summary>
        /// Serialization constructor
        /// </summary>
        protected IesLightMap(SerializationInfo info, StreamingContext context)
        {
            // Every key read here must match the key written in GetObjectData; the ID is stored
            // under "UniqueID", not under the property's spelling. A missing key makes
            // SerializationInfo throw SerializationException.
            UniqueId = info.GetString("UniqueID");

            Specification = (IesSpecificationType)info.GetValue("Specification", typeof(IesSpecificationType));
            LampCount = info.GetUInt32("LampCount");
            LumensPerLamp = info.GetSingle("LumensPerLamp");
            Units = (Units)info.GetValue("Units", typeof(Units));
            CandelaMultiplier = info.GetSingle("CandelaMultiplier");
            VerticalAnglesCount = info.GetUInt32("VerticalAnglesCount");
            HorizontalAnglesCount = info.GetUInt32("HorizontalAnglesCount");
            PhotometryType = (PhotometryType)info.GetValue("PhotometryType", typeof(PhotometryType));
            AngleCandelas = (AngleCandela[,])info.GetValue("AngleCandelas", typeof(AngleCandela[,]));

            Keywords = (Dictionary<string, string>)info.GetValue("Keywords", typeof(Dictionary<string, string>));

            SizeX = info.GetSingle("SizeX");
            SizeY = info.GetSingle("SizeY");
            SizeZ = info.GetSingle("SizeZ");

            BallastFactor = info.GetSingle("BallastFactor");
            InputWatts = info.GetSingle("InputWatts");
            Name = info.GetString("Name");
        }

        /// <summary>
        /// The serializations function
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Enum values, the candela grid and the keyword dictionary are added as objects and
            // cast back in the serialization constructor, so renaming any key here needs the same
            // change there.
            info.AddValue("UniqueID", UniqueId);
            info.AddValue("Specification", Specification);
            info.AddValue("LampCount", LampCount);
            info.AddValue("LumensPerLamp", LumensPerLamp);
            info.AddValue("Units", Units);
            info.AddValue("CandelaMultiplier", CandelaMultiplier);
            info.AddValue("VerticalAnglesCount", VerticalAnglesCount);
            info.AddValue("HorizontalAnglesCount", HorizontalAnglesCount);
            info.AddValue("PhotometryType", PhotometryType);
            info.AddValue("AngleCandelas", AngleCandelas);
            info.AddValue("Keywords", Keywords);
            info.AddValue("SizeX", SizeX);
            info.AddValue("SizeY", SizeY);
            info.AddValue("SizeZ", SizeZ);
            info.AddValue("BallastFactor", BallastFactor);
            info.AddValue("InputWatts", InputWatts);
            info.AddValue("Name", Name);
        }
        #endregion
	}
}
