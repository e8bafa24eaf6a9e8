using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.Rules;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Tiling.Boards
{
    /// <summary>
    /// Subclasses that add state must override GetObjectData and call this base version, and
    /// provide their own serialization constructor.
    /// </summary>
    [Serializable]
    public abstract class TilingBoard : ISerializable
    {
        public abstract double Measure();
        public abstract TileCollection GetUsedTiles();
        public abstract List<RegionMaterial> GetUsedMaterials();

        private readonly TilingRuleCollection m_rules = new TilingRuleCollection();

        protected TilingBoard()
        {
            this.Name = String.Empty;
        }

        public TilingRuleCollection Rules
        {
            get
            {
                return this.m_rules;
            }
        }

        /// <summary>
        /// Returns the name of a board.
        /// </summary>
        public string Name { get; protected set; }
        /// <summary>
        /// Sets the name of a board, throws an exception when the name is empty. 
        /// </summary>
        /// <exception cref="ArgumentException"/>
        /// <param name="name"></param>
        public void SetName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("name of the board cannot be empty");
            }
            this.Name = name;
        }

        /// <summary>
        /// Gets the main series of tiles used for creation of the board.
        /// </summary>
        public Series MainSeries { get; protected set; }
        /// <summary>
        /// Sets the main series, throws an exception when the series is null. 
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        /// <param name="mainSeries"></param>
        public void SetMainSeries(Series mainSeries)
        {
            if (mainSeries == null)
            {
                throw new ArgumentNullException("mainSeries", "main series cannot be empty");
            }
            this.MainSeries = mainSeries;
        }



        protected TilingBoard(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx si = new SerializationInfoEx(info);

            // These keys must stay the same as the names written in GetObjectData, or stored
            // boards will not load.
            this.MainSeries = si.GetValue<Series>("m_mainSeries");
            this.Name = si.GetValue<string>("m_name");

            // The Rules key may be missing from stored data, so an empty collection is used then.
            this.m_rules = si.GetValue<TilingRuleCollection>("Rules", new TilingRuleCollection());
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Field-style key names are kept for compatibility with data already stored.
            info.AddValue("m_mainSeries", this.MainSeries);
            info.AddValue("m_name", this.Name);
            info.AddValue("Rules", this.Rules);
        }
    }
}
