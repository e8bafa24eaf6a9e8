/*
 * Models the plot that holds a document's buildings. It has a fixed width and height, a ground
 * surface in the horizontal plane at height 0, a building collection with an index selecting the
 * current building, and an environment. Bounds and maximum height are computed over the buildings
 * on demand, and the north direction is derived from the surface plane. The serialization pair
 * writes and reads every field under its field name, and the clone constructor copies the fields
 * through the deep-clone map.
 */
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

using System;
using System.Linq;
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class LandArea : AbstractChild
    {
        #region Fields
        private readonly Environment m_environment;
        private readonly PlaneSurface m_surface;
        private readonly double m_width;
        private readonly double m_height;
        /// <summary>
        /// Assigned in every constructor; the null initializer is always overwritten.
        /// </summary>
        private readonly BuildingCollection m_buildings = null;
        /// <summary>
        /// Index into m_buildings used by CurrentBuilding; stored as set, and copied by
        /// serialization and cloning.
        /// </summary>
        private int m_currentBuildingIndex;
        #endregion

        #region Constructors

        public LandArea(double width, double height)
        {
            // The collection is created with this area as its owner.
            m_buildings = new BuildingCollection(this);
            m_width = width;
            m_height = height;
            m_environment = new Environment();

            // The ground plane passes through the origin with axes (1,0,0) and (0,1,0), so the
            // plot lies in the horizontal plane at height 0.
            m_surface = new LandAreaSurface
                            {
                                Plane =
                                    new Plane(new Point3D(0, 0, 0),
                                        new Vector3D(1, 0, 0), new Vector3D(0, 1, 0))
                            };
            
            // The full area is built from half the width and half the height plus the full size;
            // for a 40 by 20 plot this is Area(20, 10, 40, 20).
            m_surface.MainRegion.FullArea = new Area(width / 2, height / 2, width, height);
        } 
        #endregion
        #region Public properties
        public Document.Document Document
        {
            // Null when the parent is not a Document, for example before the area is attached to
            // one.
            get { return Parent as Document.Document; }
        }
        /// <summary>
        /// Environment des Участка
        /// </summary>
        public Environment Environment
        {
            get { return m_environment; }
        }

        public PlaneSurface Surface
        {
            get { return m_surface; }
        }

        /// <summary>
        /// Ширина Участка
        /// </summary>
        public double Width
        {
            get { return m_width; }
        }

        /// <summary>
        /// Высота Участка
        /// </summary>
        public double Height
        {
            get { return m_height; }
        }

        /// <summary>
        /// Здания Участка
        /// </summary>
        public BuildingCollection Buildings
        {
            get { return m_buildings; }
        }
        /// <summary>
        /// Индекс текущего здания
        /// </summary>
        public int CurrentBuildingIndex
        {
            get { return m_currentBuildingIndex; }
            set { m_currentBuildingIndex = value; }
        }

        /// <summary>
        /// Текущее здание
        /// </summary>
        public Building CurrentBuilding
        {
            // Both accessors use the slot at CurrentBuildingIndex; the setter replaces the
            // building in that slot rather than changing the index.
            get { return Buildings[CurrentBuildingIndex]; }
            set { Buildings[CurrentBuildingIndex] = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Возвращает максимальную границу всех зданий
        /// </summary>
        /// <returns></returns>
        public Rectangle2D GetBuildingsBounds()
        {
            // An area without buildings gives Rectangle2D.Empty, not null.
            if (Buildings.Count == 0)
                return Rectangle2D.Empty;
            Rectangle2D bounds = null;
            foreach (var building in Buildings)
            {
                // Only each building's first level contributes, so every building needs at least
                // one level; a level without walls or rooms yields null and is skipped.
                var levelBounds = building.Levels[0].BoundingRectangle;
                if (levelBounds == null)
                    continue;
                // The first non-null rectangle becomes the result, and later ones are merged into
                // it with Add.
                if (bounds == null)
                    bounds = levelBounds;
                else
                    bounds.Add(levelBounds);
            }

            // If every first level returned null, Empty is returned instead of null.
            return bounds ?? Rectangle2D.Empty;
        }

        public double GetMaxBuildingHeight()
        {
            // The fold starts from 0.0, so no buildings gives 0; for heights 6.5 and 9.0 the
            // result is 9.0.
            return Buildings.Aggregate(0.0, (current, building) => Math.Max(current, building.GetHeight()));
        }
        #endregion
        #region Public properties
        //Направление на север
        public Vector3D NorthDirection
        {
            // Negates the surface plane's Y axis, so north follows the plane rather than a stored
            // value.
            get { return -m_surface.Plane.OrtY; }
        }
        
        #endregion
        #region Serialization
        //Контик сериализации
        protected LandArea(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Each key must match a name written in GetObjectData; reading a key that is absent
            // throws a SerializationException.
            m_buildings = (BuildingCollection)info.GetValue("m_buildings", typeof(BuildingCollection));
            m_currentBuildingIndex = info.GetInt32("m_currentBuildingIndex");
            m_environment = (Environment)info.GetValue("m_environment", typeof(Environment));
            m_height = info.GetDouble("m_height");
            m_surface = (PlaneSurface)info.GetValue("m_surface", typeof(PlaneSurface));
            m_width = info.GetDouble("m_width");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_buildings", m_buildings);
            info.AddValue("m_currentBuildingIndex", m_currentBuildingIndex);
            info.AddValue("m_environment", m_environment);
            info.AddValue("m_height", m_height);
            info.AddValue("m_surface", m_surface);
            info.AddValue("m_width", m_width);
        }
        #endregion

        #region DeepClone
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new LandArea(this, mapDict);
        }

        /// <summary>
        /// The buildings are children of the area, so the base has cloned them already; they are
        /// taken from mapDict in their order. The environment holds no state of its own.
        /// </summary>
        private LandArea(LandArea s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_width = s.m_width;
            m_height = s.m_height;
            m_currentBuildingIndex = s.m_currentBuildingIndex;
            // A fresh Environment is created instead of a clone, since the class holds no fields.
            m_environment = new Environment();
            // The surface is cloned through the same map, so references shared with other cloned
            // objects resolve to the same copies.
            m_surface = (PlaneSurface)s.m_surface.DeepClone(mapDict);
            m_buildings = new BuildingCollection(this);
            // Buildings are cloned in source order, so the copied CurrentBuildingIndex selects the
            // matching copy.
            foreach (Building building in s.m_buildings)
            {
                m_buildings.Add((Building)building.DeepClone(mapDict));
            }
        }
        #endregion
    }
}
