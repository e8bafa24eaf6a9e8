using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Framework.Util;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Snapping. To snap particular tool to all drawing objects in graphical view.
    /// </summary>
    public abstract class Snapping : IDisposable
    {
        private View _view;
        /// <summary>
        /// -1 means no pixel distance is set, and the view's own snap distance is used.
        /// </summary>
        private int _snapDistanceInPixels = -1;
        private readonly SnappingObjectCollection _snappingObjects = new SnappingObjectCollection();

        /// <summary>
        /// Snapping of edges (all snappoints ...), nodes, contour(points in contourer are preferred over left side of element)
        /// </summary>
        public SnappingOrder SnappingOrder { get; } = SnappingOrder.All;

        private bool _snappingObjectsAreValid;

        /// <summary>
        /// Construct a new instance of Snapping class.
        /// </summary>
        /// <param name="view">View.</param>
        /// <param name="snappingOrder">Snapping by edges (all snappoints)/edges and contour/contour</param>
        protected Snapping(View view, SnappingOrder snappingOrder = SnappingOrder.All)
        {
            _view = view;
            SnappingOrder = snappingOrder;
        }

        /// <summary>
        /// Construct a new instance of Snapping class. This constructor should be used only inside 3rd party snappings.
        /// </summary>
        protected Snapping(View view, IEnumerable<SnappingObject> items, bool snappingObjectsAreValid, bool enableSnappingContour) : this(view, SnappingOrder.All)
        {
            // A fresh collection is always made here, replacing the one from the field
            // initialiser.
            if (items == null)
            {
                _snappingObjects = new SnappingObjectCollection();
            }
            else
            {
                _snappingObjects = new SnappingObjectCollection();
                _snappingObjects.AddRange(items);
            }

            // If passed as valid, the given items are kept and are not rebuilt on first snap.
            _snappingObjectsAreValid = snappingObjectsAreValid;
            EnableSnappingContour = enableSnappingContour;
        }

        /// <summary>
        /// Gets view.
        /// </summary>
        protected View View
        {
            get
            {
                return _view;
            }
        }

        /// <summary>
        /// Get snap distance.
        /// </summary>
        /// <returns>Snap distance.</returns>
        public double GetSnapDistance()
        {
            if (_snapDistanceInPixels >= 0)
            {
                // Turns pixels into drawing units. Example: 10 px at scale 2 with inner scale 1
                // gives 5 units.
                return _snapDistanceInPixels / ((View.GetScale()) * View.InnerGraphicsScale);
            }

            return View.SnapDistance;
        }

        /// <summary>
        /// Gets snap distance in pixels or -1 if not set.
        /// </summary>
        public int SnapDistanceInPixels
        {
            get
            {
                return _snapDistanceInPixels;
            }

            set
            {
                _snapDistanceInPixels = value;
            }
        }

        internal Point2D Transform(Point2D p, out SnapEntity snapEntity)
        {
            // Snap objects are rebuilt lazily on first use after an invalidation.
            if(!_snappingObjectsAreValid)
            {
                ValidateSnappingObjects();
            }

            double snapDistance = GetSnapDistance();

            double len = double.MaxValue;
            Point2D ppp = Point2D.NaN;
            SnapEntity snapEntity2 = null;

            // ddir makes sure at most one Grid gets its origin changed for each call.
            bool ddir = View.EnableDrawGrid;
            // The grid origin depends on the query point, so the Grid is moved to it before it
            // transforms.
            Point2D newGO = View.GetGridOrigin(p);

            foreach (var pls in SnappingObjects)
            {
                if (ddir == true && pls is Grid)
                {
                    Grid grid = (Grid)pls;
                    Point2D goro = grid.GridOrigin;
                    if (goro.Equals(newGO) == false)
                    {
                        grid.GridOrigin = newGO;
                        ddir = false;

                    }
                }

                var pp = pls.Transform(p, snapDistance, out snapEntity);

                if (!pp.IsNaN())
                {
                    var d = pp.Distance(p);
                    // In EdgesContourNodes order the first object in the list that snaps within
                    // range wins straight away.
                    if (SnappingOrder == SnappingOrder.First && d < snapDistance)
                    {
                        return pp;
                    }

                    // The distance is weighted by the object's 1-based place in the list, so
                    // earlier objects win over later ones at equal distance. Example: d 2 at index
                    // 0 scores 2, and d 1.5 at index 2 scores 4.5.
                    var dd = (d) * (SnappingObjects.IndexOf(pls) + 1);
                    if (d < snapDistance && dd < len)
                    {
                        len = dd;
                        ppp = pp;
                        snapEntity2 = snapEntity;
                    }
                    else
                    {
                        // Objects that snapped but lost, or were out of range, clear their snapped
                        // state so it does not carry into later calls.
                        pls.ResetSnappedObjects();
                    }
                }
            }

            if (!ppp.IsNaN())
            {
                snapEntity = snapEntity2;
                return ppp;
            }
            else
            {
                snapEntity = null;
                // With no snap the point comes back unchanged and the entity is null.
                return p;
            }
        }

        /// <summary>
        /// Snap line collection.
        /// </summary>
        /// <param name="lines">Line collection.</param>
        /// <param name="snapModes">Supported snapping modes.</param>
        /// <param name="wasSnapAlreadyPerformed">In case already some snap was performed on this line collection.</param>
        /// <param name="snapEntity">Snap entity on line that prolongation was used (if any).</param>
        /// <returns>Vector of snapping if any.</returns>
        public Vector3D SnapLines(Line2DCollection lines, ToolSnapModes snapModes, bool wasSnapAlreadyPerformed, out SnapEntity snapEntity)
        {
            if (!_snappingObjectsAreValid)
            {
                ValidateSnappingObjects();
            }

            // The requested flags are split up so that any shared flag makes an object eligible.
            var snappingObjectModes = new List<ToolSnapModes>(snapModes.GetFlags());

            foreach (SnappingObject snappingObject in SnappingObjects)
            {
                var isSupported = false;
                foreach (var objectMode in snappingObject.SupportedSnapModes.GetFlags())
                {
                    if (snappingObjectModes.Any(mode => objectMode == mode))
                    {
                        isSupported = true;
                    }

                    if(isSupported)
                    {
                        break;
                    }
                }

                if (isSupported)
                {
                    // This uses the view's snap distance, not GetSnapDistance, so a pixel setting
                    // has no effect here.
                    Vector3D vec = snappingObject.SnapLines(lines, View.SnapDistance, wasSnapAlreadyPerformed, out snapEntity);
                    // The first result that is not NaN wins, so list order sets priority.
                    if (!Vector3D.IsNaN(vec))
                    {
                        return vec;
                    }
                }
            }

            snapEntity = null;
            return Vector3D.NaN;
        }

        /// <summary>
        /// Activate snapping.
        /// </summary>
        public void Activate(bool enableSnappingContour)
        {
            EnableSnappingContour = enableSnappingContour;

            // allow any tools to be re-activated
            InvalidateSnappingObjects();

            OnActivate(enableSnappingContour);
        }

        /// <summary>
        /// Tool is in contour edit mode.
        /// </summary>
        protected bool EnableSnappingContour { get; set; }

        /// <summary>
        /// On activation.
        /// </summary>
        /// <param name="enableSnappingContour">Tool is in contour edit mode.</param>
        protected virtual void OnActivate(bool enableSnappingContour)
        {
        }

        internal void Deactivate()
        {
            // Deactivate disposes the objects, while ClearSnappingObjects only drops them.
            ClearSnappingObjectsInternal();

            // allow any tools to be re-activated
            InvalidateSnappingObjects();

            OnDeactivate();
        }

        internal void ClearSnappingObjectsInternal()
        {
            if (SnappingObjects != null)
            {
                foreach (SnappingObject item in SnappingObjects)
                {
                    item.Dispose();
                }

                SnappingObjects.Clear();
            }
        }

        /// <summary>
        /// Clear snapping object list. This function does not dispose objects.
        /// If you want to dispose objects use ClearSnappingObjectsInternal.
        /// </summary>
        public void ClearSnappingObjects()
        {
            if (SnappingObjects != null)
            {
                SnappingObjects.Clear();
            }
        }

        /// <summary>
        /// On deactivation.
        /// </summary>
        protected virtual void OnDeactivate()
        {
        }

        /// <summary>
        /// Create snap objects.
        /// </summary>
        /// <returns>Updates.</returns>
        protected virtual SnappingObjectCollection CreateSnappingObjects()
        {
            return null;
        }

        private void CreateSnapObjects()
        {
            // Old objects are disposed before the new set from CreateSnappingObjects is added.
            ClearSnappingObjectsInternal();
            SnappingObjects.Clear();
            // AddRange throws if CreateSnappingObjects returns null, so a subclass that snaps must
            // override it.
            SnappingObjects.AddRange(CreateSnappingObjects());
        }

        /// <summary>
        /// Gets snapping objects.
        /// </summary>
        public SnappingObjectCollection SnappingObjects
        {
            get
            {
                return _snappingObjects;
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public virtual void Dispose()
        {
            ClearSnappingObjectsInternal();

            _view = null;
        }

        /// <summary>
        /// Snapping objects are valid (and do not need to be recreated).
        /// </summary>
        protected bool SnappingObjectsAreValid
        {
            get
            {
                return _snappingObjectsAreValid;
            }
        }

        /// <summary>
        /// Invalidate snapping objects. The whole snap collection will be recreated on next snap call.
        /// </summary>
        public void InvalidateSnappingObjects()
        {
            _snappingObjectsAreValid = false;
        }

        private void ValidateSnappingObjects()
        {
            CreateSnapObjects();
            _snappingObjectsAreValid = true;
        }
    }
}
