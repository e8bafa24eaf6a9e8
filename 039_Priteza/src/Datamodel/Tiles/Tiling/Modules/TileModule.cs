using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Tiles.Tiling.Modules
{
    /// <summary>Defines tiling Module.</summary>
    [Serializable]
    public class TileModule : DeepCloneable, ISerializable
    {
        /// <summary>
        /// Represents the size of the joint.
        /// </summary>
        private double m_jointSize;

        /// <summary>
        /// Cached module shape. Shape is invalidated via <see cref="InvalidateShape"/>
        /// </summary>
        private Area m_cachedShape;

        /// <summary>
        /// Cached module outline
        /// </summary>
        private Area m_cachedOutline;

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TileModule()
        {
            Elements = new ModuleElementCollection();
            Elements.AddElement += Elements_AddElement;
            Elements.RemoveElement += Elements_RemoveElement;
            // The element collection is still empty here, so this only clears the vectors to NaN.
            UpdateDefaultVectors();
        }

        /// <summary>
        /// Updates vectors
        /// </summary>
        public void UpdateDefaultVectors()
        {
            if (!AutoVectors)
            {
                return;
            }
            // Vectors are set to NaN first, so with no elements they stay NaN instead of keeping
            // stale values.
            this.Vector1 = Vector2D.NaN;
            this.Vector2 = Vector2D.NaN;
            this.SetVectorsToDefault();
        }

        /// <summary>
        /// Sets vector1 and vector2 to default values (as tile bounds).
        /// </summary>
        public void SetVectorsToDefault()
        {
            if (Elements.Count == 0)
            {
                return;
            }
            // Caches are cleared first so the bounds come from the current elements and joint
            // size.
            this.InvalidateShape();
            Rectangle2D bounds = this.GetOutline().GetBounds();
            // Default repeat vectors are the outline bounds, e.g. a 304x204 outline gives (304, 0)
            // and (0, 204).
            this.Vector1 = new Vector2D(bounds.Width, 0);
            this.Vector2 = new Vector2D(0, bounds.Height);
        }

        private bool m_autoVectors = true;

        /// <summary>
        /// Gets or sets <see cref="TileModule.AutoVectors"/>
        /// </summary>
        public bool AutoVectors
        {
            get => m_autoVectors;
            set {
                m_autoVectors = value;
                // Setting true sets the vectors to defaults right away; setting false keeps the
                // current vectors.
                this.UpdateDefaultVectors();
            }
        }

        /// <summary>
        /// Represents the condition if the automatic vectors has not been initialized
        /// </summary>
        private bool m_initVectors = true;

        /// <summary>
        /// Fired when collection of modules elements changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Not used.</param>
        private void Elements_RemoveElement(object sender, EventArgs e)
        {
            // Any change to the elements allows Normalize to run again and resets automatic
            // vectors.
            m_normalized = false;
            UpdateDefaultVectors();
        }

        /// <summary>
        /// Fired when collection of modules elements changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Not used.</param>
        private void Elements_AddElement(object sender, EventArgs e)
        {
            m_normalized = false;
            UpdateDefaultVectors();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets collection of module elements.
        /// </summary>
        public ModuleElementCollection Elements { get; }

        /// <summary>
        /// Gets or sets whether the module elements of the current module are rectified.
        /// </summary>
        public bool IsRectified { get; set; }

        /// <summary>
        /// Gets or sets <see cref="TileModule.JointSize"/>
        /// </summary>
        public double JointSize
        {
            get { return m_jointSize; }
            set
            {
                if (m_jointSize != value)
                {
                    m_jointSize = value;
                    // Only the first joint change resets the vectors; later changes just clear the
                    // cached shapes.
                    if (m_initVectors)
                    {
                        m_initVectors = false;
                        UpdateDefaultVectors();
                    }
                    InvalidateShape();
                }
            }
        }

        /// <summary>Gets vector1.</summary>
        public Vector2D Vector1 { get; set; }

        /// <summary>Gets vector2.</summary>
        public Vector2D Vector2 { get; set; }

        public bool IsStripe { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Rectification for large modules.
        /// </summary>
        public static bool AutomaticRectification { get; set; }

        /// <summary>
        /// Returns <see cref="Area"/> of current module from all its elements as there are places in them.
        /// </summary>
        /// <returns><see cref="Area"/> of current module.</returns>
        public Area GetShape()
        {
            // Cleared by InvalidateShape; element caches are separate and need InvalidateElements.
            if (m_cachedShape != null)
            {
                return m_cachedShape;
            }
            GeneralPath shapes = new GeneralPath();
            foreach (ModuleElement element in Elements)
            {
                // All element shapes go into one path before the area is built and cleaned, which
                // merges them into one region.
                shapes.Append(element.GetShape(), false);
            }
            m_cachedShape = AreaTools.CleanShape(new Area(shapes));
            return m_cachedShape;
        }

        /// <summary>
        /// Gets bounds, considering element shapes and module vectors
        /// </summary>
        /// <returns>Bound rectangle</returns>
        public Rectangle2D GetBoundsWithVectors()
        {
            // Element bounds are added once shifted by each valid vector, so the result covers one
            // repeat step in each direction.
            Rectangle2D shapesRect = this.GetShape().GetBounds();
            foreach (ModuleElement element in Elements)
            {
                Rectangle2D elementShapeBounds = element.GetShape().GetBounds();
                if (!Vector1.IsNaN())
                {
                    Rectangle2D v1Shape = elementShapeBounds.Clone();
                    v1Shape.Translate(Vector1);
                    shapesRect.Add(v1Shape);
                }
                if (!Vector2.IsNaN())
                {
                    Rectangle2D v2Shape = elementShapeBounds.Clone();
                    v2Shape.Translate(Vector2);
                    shapesRect.Add(v2Shape);
                }

            }
            return shapesRect;
        }

        /// <summary>
        /// Gets module outline = <see cref="GetShape()"/> * Joint_size/2
        /// </summary>
        /// <returns>Module outline.</returns>
        public Area GetOutline()
        {
            if (this.m_cachedOutline != null)
            {
                return m_cachedOutline;
            }
            Area outlinedShape = GetShape();
            if (Area.IsNullOrEmpty(outlinedShape))
            {
                return outlinedShape;
            }
            // The outline grows by half a joint on each side, matching how element outlines are
            // built.
            m_cachedOutline = ShapeScaler.ScaleShapeProtected(outlinedShape, JointSize / 2, false);
            m_cachedOutline = AreaTools.CleanShape(m_cachedOutline);
            return m_cachedOutline;
        }

        private bool m_normalized;

        /// <summary>
        /// Sets the first element to an origin and shifts all other elements by the same relative
        /// distance
        /// </summary>
        public void Normalize(bool forcedNormalize)
        {
            // Marked as normalized before the type check, so a module with a rectangular element
            // is not checked again until forced or changed.
            if (m_normalized && !forcedNormalize) return;
            if (Elements.Count == 0) return;
            m_normalized = true;
            foreach (ModuleElement element in Elements)
            {
                // Only modules whose elements are all free shapes are moved; rectangular elements
                // are placed by magnets instead.
                if (!(element is ShapedElement))
                {
                    return;
                }
            }
            
            ShapedElement firstElement = (ShapedElement)Elements[0];
            var bounds = firstElement.GetShape().GetBounds();
            Point2D anchorPosition = firstElement.Position;
            // The anchor is the first element's corner, because Position is the centre of the
            // shape.
            anchorPosition.X -= bounds.Width / 2;
            anchorPosition.Y -= bounds.Height / 2;
            // Every element moves by the same offset, so the layout inside the module stays the
            // same and the first element's corner lands on the origin.
            Vector2D dp = Point2D.Zero - anchorPosition;
            foreach (ShapedElement element in Elements)
            {
                element.SetPosition(element.Position + dp);
            }
            // Elements are cleared before the module, so the module shape is rebuilt from fresh
            // element shapes.
            this.InvalidateElements();
            this.InvalidateShape();
        }

        /// <summary>
        /// Returns <see cref="Area"/> of current module from all its elements as there are
        /// places in them.
        /// </summary>
        ///<param name="rootCenter">Represents the first module element.</param>
        /// <returns><see cref="Area"/> of current module.</returns>
        public Area GetShape(Point2D rootCenter)
        {
            if (Elements.Count == 0)
            {
                return null;
            }

            // Moves the module so that the centre of the first element's bounds lands on
            // rootCenter.
            Point2D moduleCenter = Elements[0].GetShape().GetBounds().Center;
            return this.GetShape().CreateTransformedArea(AffineTransform.GetTranslateInstance((rootCenter - moduleCenter)));
        }

        /// <summary>
        /// Invalidates cached outline and cached shapes in module and in module elements
        /// </summary>
        public void InvalidateShape()
        {
            m_cachedShape = null;
            m_cachedOutline = null;
            // The interlocking result depends on geometry, so it is cleared together with the
            // shapes.
            m_hasInterlocking = null;
        }

        /// <summary>
        /// Invalidates cahed outline and cached shapes in module elements
        /// </summary>
        public void InvalidateElements()
        {
            foreach (ModuleElement element in Elements)
            {
                element.InvalidateShape();
            }
            m_hasInterlocking = null;
        }

        /// <summary>
        /// Returns unique tiles count
        /// </summary>
        /// <returns>Unique tiles count</returns>
        public int GetUniqueTilesCount()
        {
            int result = 0;
            ArrayList distinct = new ArrayList();
            foreach (ModuleElement me in Elements)
            {
                // Tiles are counted by TileID; duplicates are counted once.
                if (!(distinct.Contains(me.TileID)))
                {
                    distinct.Add(me.TileID);
                    result += 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns <c>true</c> if specified element can be moved
        /// </summary>
        /// <param name="element">Element</param>
        /// <returns><c>true</c> if succeeded; <c>false</c> otherwise.</returns>
        public bool CanElementBeTransformed(ModuleElement element)
        {
            // Any element in a free-shaped module may be moved; other modules use the same rule as
            // deletion.
            if (this.IsFreeShaped())
            {
                return true;
            }
            int elementIndex = GetElementIndex(element);
            if (elementIndex == -1)
            {
                return false;
            }
            return this.CanElementBeDeleted(elementIndex);
        }

        /// <summary>
        /// Removes element from module
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="rectify">Not used.</param>
        /// <returns><c>true</c> if succeeded; <c>false</c> otherwise.</returns>
        public bool RemoveElement(ModuleElement element, bool rectify)
        {
            int elementIndex = GetElementIndex(element);
            if (elementIndex == -1)
            {
                return false;
            }

            if (!this.CanElementBeDeleted(elementIndex))
            {
                return false;
            }

            // Removed before magnet cleanup, so the cleanup loops only reach the remaining
            // elements.
            this.Elements.RemoveAt(elementIndex);
            // Links are matched by magnet Identifier in both directions, so no remaining element
            // keeps a magnet link to the removed one.
            foreach (Magnet parentMag in element.ParentMagnets)
            {
                this.RemoveFromChildMagnets(parentMag.Identifier);
            }
            foreach (Magnet childMagnet in element.ChildMagnets)
            {
                this.RemoveFromParentMagnets(childMagnet.Identifier);
            }

            // The removed element's own magnet lists are emptied, so it holds no links if it is
            // used again.
            element.ChildMagnets.Clear();
            element.ParentMagnets.Clear();

            InvalidateShape();
            InvalidateElements();
            return true;
        }

        /// <summary>
        /// Checks whether module is valid
        /// </summary>
        /// <returns><c>true</c> if succeeded; <c>false</c> otherwise.</returns>
        public bool Check()
        {
            return this.CheckShapeIntersection();
        }

        /// <summary>
        /// Represents cached value of interlocking
        /// </summary>
        [NonSerialized]
        private bool? m_hasInterlocking;

        /// <summary>
        /// Checks interlocking.
        /// </summary>
        /// <returns>True if module elements can guarantee interlocking</returns>
        public bool CheckInterlocking()
        {
            if (m_hasInterlocking != null)
            {
                return m_hasInterlocking.Value;
            }
            // A single rectangle interlocks when either vector is shorter than its bounds on both
            // axes, so the copies overlap.
            if (this.Elements.Count == 1 && !this.IsFreeShaped())
            {
                Rectangle2D bounds = this.GetShape().GetBounds();
                if (!this.Vector1.IsNaN())
                {
                    if (Math.Abs(this.Vector1.X) < bounds.Width)
                    {
                        if (Math.Abs(this.Vector1.Y) < bounds.Height)
                        {
                            // This result is returned without being cached; only the false result
                            // at the end is cached.
                            return true;
                        }
                    }
                }
                if (!this.Vector2.IsNaN())
                {
                    if (Math.Abs(this.Vector2.X) < bounds.Width)
                    {
                        if (Math.Abs(this.Vector2.Y) < bounds.Height)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                TileModuleTools.GetModuleAreas(this, false, out var firstArea, out var secondArea, out var thirdArea);
                Area intersection1 = firstArea.Clone();
                intersection1.Intersect(secondArea);
                double area = intersection1.CalculateArea();
                // An overlap above 100 square units counts as interlocking; smaller ones are
                // treated as contact along edges.
                if (area > 100)
                {
                    return true;
                }
                Area intersection2 = firstArea.Clone();
                intersection2.Intersect(thirdArea);
                if (intersection2.CalculateArea() > 100)
                {
                    return true;
                }
                Area intersection3 = secondArea.Clone();
                intersection3.Intersect(thirdArea);
                if (intersection3.CalculateArea() > 100)
                {
                    return true;
                }
            }
            // Caches false, so this check runs again until the shapes are invalidated.
            return false;
        }

        /// <summary>
        /// Returns <c>true</c> if module contains free shaped tile
        /// </summary>
        /// <returns><c>true</c> if succeeded; <c>false</c> otherwise.</returns>
        public bool IsFreeShaped()
        {
            return Elements.OfType<ShapedElement>().Any();
        }

        /// <summary>
        /// Returns <c>true</c> if module is null or is empty.
        /// </summary>
        /// <param name="module">Module.</param>
        /// <returns><c>true</c> if succeeded; <c>false</c> otherwise.</returns>
        public static bool IsNullOrEmpty(TileModule module)
        {
            return module == null || module.Elements.Count == 0;
        }

        /// <summary>
        /// Set rectification to this module. Distance between tiles nodes is equal to joint.
        /// </summary>
        /// <param name="joint">Joint width.</param>
        public void SetJoint(double joint)
        {
            SetJoint(joint, true);
        }

        /// <summary>
        /// Returns true, if all elements has the same tile
        /// </summary>
        /// <returns></returns>
        private bool EqualElementsTiles()
        {
            if (Elements.Count == 0)
            {
                return true;
            }
            // Elements are compared by their initial tile size, not by tile identity.
            SizeF initSize = Elements[0].InitDBSize;
            foreach (ModuleElement element in Elements)
            {
                if (element == Elements[0])
                {
                    continue;
                }
                if (element.InitDBSize != initSize)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Set rectification to this module. Distance between tiles nodes is equal to joint.
        /// </summary>
        /// <param name="joint">Joint width.</param>
        /// <param name="performRectification">whether to perform rectification</param>
        public void SetJoint(double joint, bool performRectification)
        {
            JointSize = joint;
            // Automatic cut sizes are used only when enabled, not a stripe, with at least three
            // elements of different tile sizes.
            bool performAutomaticRectification = AutomaticRectification && !IsStripe && Elements.Count >= 3 && !EqualElementsTiles();
            
            foreach (ModuleElement element in Elements)
            {
                element.SetJointSize(joint);

                if (performRectification)
                {
                    if (performAutomaticRectification)
                    {
                        SizeF cutSize = TileModuleTools.GetTileRectifiedSize(element, (float)joint);
                        element.CutSize = cutSize;
                    }
                    else
                    {
                        // Without automatic rectification the cut size goes back to the element's
                        // real size.
                        element.CutSize = element.GetRealSize(); 
                    }                    
                }
                // Each element is invalidated after its joint and cut size change, so the new cut
                // size is used when its shape is rebuilt.
                element.InvalidateShape();
            }            
            InvalidateShape();
        }

        /// <summary>
        /// Removes rectification on module. In this case tiles nodes are not equal to JointSize.
        /// </summary>
        public void RemoveRectification()
        {
            foreach (ModuleElement element in Elements)
            {
                // Joint zero together with the real size undoes both parts of rectification.
                element.SetJointSize(0);
                element.CutSize = element.GetRealSize();
                element.InvalidateShape();
            }
            InvalidateShape();
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Returns index of specified element
        /// </summary>
        /// <param name="element">Element</param>
        /// <returns><c>-1</c> if there is no such element</returns>
        private int GetElementIndex(ModuleElement element)
        {
            for (int i = 0; i < Elements.Count; i++)
            {
                if (Elements[i] == element)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Checks whether specified element can be deleted from Elements.
        /// </summary>
        /// <param name="index">Module element index.</param>
        /// <returns><c>true</c> if succeded; <c>false</c> otherwise.</returns>
        private bool CanElementBeDeleted(int index)
        {
            if (IsFreeShaped())
            {
                return true;
            }

            ModuleElement element = Elements[index];
            // The root may be removed only when it is the last element, because the other elements
            // are placed relative to it.
            if (Elements.Count > 1)
            {
                //if there are more than 1 elements then we cannot allow root be deleted
                if (element.IsRoot)
                {
                    return false;
                }
            }

            // An element with both parents and children links others together, so removing it
            // would break the chain.
            if (element.ParentMagnets.Count > 0 && element.ChildMagnets.Count > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes element from child magnets
        /// </summary>
        /// <param name="withParentIdentifier">With parent identifier.</param>
        private void RemoveFromChildMagnets(int withParentIdentifier)
        {
            foreach (ModuleElement element in Elements)
            {
                for (int i = 0; i < element.ChildMagnets.Count; i++)
                {
                    if (element.ChildMagnets[i].Identifier == withParentIdentifier)
                    {
                        element.ChildMagnets.RemoveAt(i);
                        // Steps the index back after RemoveAt so the next item, which moved into
                        // this slot, is still checked.
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Removes element from parent magnets
        /// </summary>
        /// <param name="withChildIdentifier">With child identifier.</param>
        private void RemoveFromParentMagnets(int withChildIdentifier)
        {
            foreach (ModuleElement element in Elements)
            {
                for (int i = 0; i < element.ParentMagnets.Count; i++)
                {
                    if (element.ParentMagnets[i].Identifier == withChildIdentifier)
                    {
                        element.ParentMagnets.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Checks element shapes whether they do not intersect each other.
        /// </summary>
        /// <returns><c>true</c> if succeeded, <c>false</c> otherwise.</returns>
        private bool CheckShapeIntersection()
        {
            // An empty module passes too, because the loops below never run.
            if (Elements.Count == 1)
            {
                return true;
            }
            for (int i = 0; i < Elements.Count - 1; i++)
            {
                for (int j = i + 1; j < Elements.Count; j++)
                {
                    Debug.Assert(Elements[i].GetShape().GetBounds().Area > 0 && Elements[j].GetShape().GetBounds().Area > 0);
                    // Each element shape is tested against the other's bounding box, which is
                    // stricter than testing shape against shape.
                    if (Elements[i].GetShape().Intersects(Elements[j].GetShape().GetBounds()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Called during table opening to update CutSize due to format chages
        /// </summary>
        public void UpdateRectification()
        {
            SetJoint(JointSize);
            Vector2D v1;
            Vector2D v2;
            // Keeps rectification only when the module can still be solved with it; otherwise it
            // is removed.
            if (!TileModuleTools.SolveModule(this, out v1, out v2))
                this.RemoveRectification();
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Initiailizes a new instance of <see cref="TileModule"/>
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        protected TileModule(SerializationInfo info, StreamingContext context)
        {
            IsRectified = info.GetBoolean("m_isRectified");
            Vector1 = (Vector2D)info.GetValue("m_vector1", typeof(Vector2D));
            Vector2 = (Vector2D)info.GetValue("m_vector2", typeof(Vector2D));
            m_jointSize = info.GetDouble("m_jointSize");
            m_cachedShape = (Area)info.GetValue("m_cachedShape", typeof(Area));
            Elements = (ModuleElementCollection)info.GetValue("m_elements", typeof(ModuleElementCollection));
            try
            {
                // Projects stored without this field throw SerializationException, so the stripe
                // flag falls back to false.
                this.IsStripe = info.GetBoolean("m_isStripe");
            }
            catch (SerializationException)
            {
                this.IsStripe = false;
            }
            // Elements stored in the old format are rebuilt as RectangularElement, with their
            // state copied over.
            if (Elements.IsOldVersionElements())
            {   //All elements are rectangular, old format
                ModuleElementCollection newElements = new ModuleElementCollection();
                foreach (ModuleElement dCloth in Elements)
                {
                    RectangularElement converted = new RectangularElement(dCloth.Tile, dCloth.InitDBSize, dCloth.JointSize, dCloth.Angle);
                    dCloth.CopyTo(converted);
                    newElements.Add(converted);
                }
                this.Elements = newElements;
            }
        }

        /// <inheritdoc/>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_isRectified", IsRectified);
            info.AddValue("m_vector1", Vector1);
            info.AddValue("m_vector2", Vector2);
            info.AddValue("m_jointSize", m_jointSize);
            info.AddValue("m_cachedShape", m_cachedShape);
            info.AddValue("m_elements", Elements);
            info.AddValue("m_isStripe", this.IsStripe);
        }

        #endregion

        /// <inheritdoc/>
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TileModule(this, mapDict);
        }

        /// <summary>
        /// Deep Cloned copy constructor.
        /// </summary>
        /// <param name="s">Source.</param>
        /// <param name="mapDict">Mapping dictionary.</param>
        protected TileModule(TileModule s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // The interlocking cache is not copied, so the clone works it out again when needed.
            m_autoVectors = s.m_autoVectors;
            m_cachedOutline = (Area)DeepCloneable.CopyIfNotNull(s.m_cachedOutline, mapDict);
            m_cachedShape = (Area)DeepCloneable.CopyIfNotNull(s.m_cachedShape, mapDict);
            m_initVectors = s.m_initVectors;
            m_jointSize = s.m_jointSize;
            m_normalized = s.m_normalized;

            Elements = new ModuleElementCollection();
            foreach (ModuleElement itrSrcE in s.Elements)
            {
                // Elements are cloned through the shared map, so objects shared with the source
                // are cloned only once.
                Elements.Add((ModuleElement)itrSrcE.DeepClone(mapDict));
            }

            this.IsRectified = s.IsRectified;
            this.Vector1 = s.Vector1;
            this.Vector2 = s.Vector2;
            this.IsStripe = s.IsStripe;
        }

        /// <summary>
        /// Checks whether two modules are the same
        /// </summary>
        /// <param name="tileModule">Module to compare</param>
        /// <returns>True if successful, false otherwise</returns>
        internal bool EqualModule(TileModule tileModule)
        {
            if (this.Vector1 != tileModule.Vector1) return false;
            if (this.Vector2 != tileModule.Vector2) return false;
            if (this.IsStripe != tileModule.IsStripe) return false;
            if (this.AutoVectors != tileModule.AutoVectors) return false;
            if (this.JointSize != tileModule.JointSize) return false;
            if (this.Elements.Count != tileModule.Elements.Count) return false;
            // Starts at index 0, so every element is compared.
            for (int i = 0; i < this.Elements.Count; ++i)
            {
                if (!this.Elements[i].EqualModuleElement(tileModule.Elements[i]))
                    return false;
            }
            return true;
        }
    }
}
