/*
 * Holds the data and helpers used to lay out dimensions, plus two associated-mode shells.
 * DimensionsData carries the points, labelled segments, shift, control point and text for one
 * group of dimensions. Two DictionaryBase wrappers file those groups either by construction face
 * or by straight line. DistanceComparer orders points by how far they lie from a fixed origin.
 * RoomInfoShell produces nothing: an empty contour, no dimensions and no objects of interest.
 * LevelFloorShell needs a Level as the mode's object and collects room objects and murals across
 * all of that level's rooms.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Datamodel;
using System.Collections;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Architect;
using System.Windows.Forms;
using Priteza.Geom2D;
using GalmeRel;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect.Impacts;



namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class DimensionsData
    {
        private Point2DCollection m_Points = new Point2DCollection();
        private List<Tuple<Segment2D, string>> m_Segments = new List<Tuple<Segment2D, string>>();
        /// <summary>
        /// NaN marks "no shift set yet", so an unset shift cannot be mistaken for a real shift of
        /// zero; test it with double.IsNaN, since any comparison with NaN is false.
        /// </summary>
        private double m_Shift = double.NaN;
        public DimensionCategories DimensionCategory { get; set; } = DimensionCategories.Auto;
        /// <summary>
        /// Point2D.NaN plays the same role for the control point: it means no point has been given.
        /// </summary>
        public Point2D ControlPoint { get; set; } = Point2D.NaN;
        public DimensionsData()
        {
        }
        public DimensionsData(DimensionCategories category)
        {
            DimensionCategory = category;
        }
        public Point2DCollection Points
        {
            get { return m_Points; }
            set { m_Points = value; }
        }
        public List<Tuple<Segment2D, string>> Segments
        {
            get { return m_Segments; }
            set { m_Segments = value; }
        }
        public double Shift
        {
            get { return m_Shift; }
            set { m_Shift = value; }
        }
        public string Text { get; set;}
    }

    /// <summary>
    /// Gives a nearest-first order when handed to a sort; e.g. if x lies at distance 1 from the
    /// origin and y at distance 5, Compare returns -1, so x comes first.
    /// </summary>
    public class DistanceComparer : IComparer<Point2D>
    {
        private Point2D m_Origine;
        public DistanceComparer(Point2D origin)
        {
            m_Origine = origin;
        }

        private Point2D m_Point
        {
            get { return m_Origine; }
        }

        /// <summary>
        /// Equal distances return 0. If either distance is NaN, both tests fail and the points
        /// count as equal.
        /// </summary>
        public int Compare(Point2D x, Point2D y)
        {
            double xdis = x.Distance(m_Point);
            double ydist = y.Distance(m_Point);
            if (xdis < ydist)
            {
                return -1;
            }
            else if (xdis > ydist)
            {
                return 1;
            }
            return 0;
        }
    }
    /// <summary>
    /// The DictionaryBase's inner Hashtable is keyed by face. A missing face reads back as null,
    /// because the Hashtable getter yields null and "as" passes it through.
    /// </summary>
    public class FaceDimensionsDataDictionary : DictionaryBase
    {
        public FaceDimensionsDataDictionary()
        {
        }

        public DimensionsData this[ConstructionFace face]
        {
            get
            {
                return this.Dictionary[face] as DimensionsData;
            }
            set
            {
                // Assigning to a face that is already present replaces its data rather than adding
                // a second entry.
                this.Dictionary[face] = value;
            }
        }
        /// <summary>
        /// Exposes the inner dictionary's keys so callers can enumerate the faces that have
        /// dimension data.
        /// </summary>
        public new ICollection Keys
        {
            get
            {
                return this.Dictionary.Keys;
            }
        }
        public new ICollection Values
        {
            get
            {
                return this.Dictionary.Values;
            }
        }
    }
    /// <summary>
    /// Information del vano donde se utiliza.
    /// </summary>
    public class RoomInfoShell : AssociatedModeShell
    {
        public RoomInfoShell(AssociatedMode associatedMode)
          : base(associatedMode)
        {            
        }
        public override Contour GetContour(bool dinamicGrid)
        {
            return Contour.Empty;
        }
        public override DimensionCollection BuildAutoDimensions()
        {
            return new DimensionCollection();
        }
        public override bool IsInterestinObject(object obj)
        {
            return false;
        }
        public override string GetViewName()
        {
            // The view name is a fixed string, so every instance reports the same view.
            return "OUTPUT_ROONINFO";
        }
        public override int GetAssociatedObjectID()
        {
            return 0;
        }
    }
    public class LevelFloorShell : FloorShell
    {
        private Level m_Level;

        /// <summary>
        /// The base receives null, and Room is filled in afterwards from the level. The cast must
        /// be checked before Level.CurrentRoom is read; otherwise a non-Level object would fail
        /// later with a null reference instead of this ArgumentException.
        /// </summary>
        public LevelFloorShell(AssociatedMode associatedMode) : base(associatedMode, null)
        {
            m_Level = AssociatedMode.Object as Level;
            if (Level == null)
            {
                throw new ArgumentException("associatedMode.Object must be Level");
            }
            Room = Level.CurrentRoom;
        }
        public Level Level
        {
            get { return m_Level; }
        }
        /// <summary>
        /// Uses "is" checks, so subclasses of these types also match. Any object outside these six
        /// families returns false.
        /// </summary>
        public override bool IsInterestinObject(object obj)
        {
            if (obj is Wall)
            {
                return true;
            }
            else if (obj is Aperture)
            {
                return true;
            }
            else if (obj is RoofBevel)
            {
                return true;
            }
            else if (obj is RoofDormer)
            {
                return true;
            }
            else if (obj is Impact)
            {
                return true;
            }
            else if (obj is RoomObject)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Forwards to the two-argument overload with fixed arguments true and null.
        /// </summary>
        public override DimensionCollection BuildAutoDimensions()
        {
            return BuildAutoDimensions(true, null);
        }
        protected override DimensionCollection BuildWallDimensions()
        {
            return BuildWallDimensions(Level);
        }
        protected override List<RoomObject> GetVisibleRoomObjects()
        {
            List<RoomObject> retList = new List<RoomObject>();
            // Walks every room of the level, not just the current one. Results are appended room
            // by room in Level.Rooms order.
            foreach (Room room in Level.Rooms)
            {
                retList.AddRange(OutputShell.GetVisibleRoomObjects(room, AssociatedMode));
            }
            return retList;
        }
        protected override List<Mural> GetVisibleMurals()
        {
            List<Mural> retList = new List<Mural>();
            foreach (Room room in Level.Rooms)
            {
                retList.AddRange(OutputShell.GetVisibleRoomElements(room.Murals, AssociatedMode));
            }
            return retList;
        }
        protected override DimensionCollection BuildAdditionalDimensions()
        {
            return GetApertureDimensions(Level);
        }
        public override Contour GetContour(bool dinamicGrid)
        {
            return Contours.GetLevelContour(Level);
        }
        public override Contour GetBoundingContour()
        {
            return Contours.GetBoundingLevelContour(Level);
        }
        public override string GetViewName()
        {
            return ViewName;
        }
        /// <summary>
        /// Static, so the name can be read without building a shell; GetViewName returns this same
        /// value.
        /// </summary>
        public static string ViewName 
        {
            get { return "LEVEL_FLOOR"; }
        }
        public override int GetAssociatedObjectID()
        {
            return 0;
        }
    }
    public class LineDimensionDataDictionary : DictionaryBase
    {
        public LineDimensionDataDictionary()
        {
        }
        /// <summary>
        /// A null line returns null before the lookup, which avoids the exception a Hashtable
        /// raises on a null key. The setter has no such check.
        /// </summary>
        public DimensionsData this[StreightLine2D line]
        {
            get
            {
                if (line == null)
                {
                    return null;
                }
                return this.Dictionary[line] as DimensionsData;
            }
            set
            {
                this.Dictionary[line] = value;
            }
        }
        public new ICollection Keys
        {
            get
            {
                return this.Dictionary.Keys;
            }
        }
        public new ICollection Values
        {
            get
            {
                return this.Dictionary.Values;
            }
        }
        /// <summary>
        /// Removing a line that is not present changes nothing.
        /// </summary>
        public void Remove(StreightLine2D line)
        {
            Dictionary.Remove(line);
        }
    }
}
