/*
 * Builds and drives the drafting view's snapping: on activation it subscribes to snap-mode changes
 * and rebuilds its snapping objects. Those objects are chosen from the UI snap mode flags minus
 * DisableModes and can include tile, lights contour, room contour and grid objects. The room
 * contour lives in _contour, which this instance owns and disposes whenever it is replaced, on
 * deactivation and on Dispose; it is also dropped when the document closes. Moving objects are
 * snapped in two stages. SnapToContour shifts them onto the contour and returns the lines that
 * touched it, then BaseSnapToLines runs the remaining snap modes and undoes its own shift if that
 * would pull those lines off the contour or make the object overlap it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Additional;
using Priteza.Framework.Document;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Snapping of the drafting view.
    /// </summary>
    public class PritezaSnapping : Snapping, IOnDocumentClosedListener
    {
        /// <summary>
        /// Set by OnActivate and cleared by OnDeactivate; Dispose reads it to decide whether it
        /// must deactivate first.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Owned contour; the Contour property hands out this live instance, while the snapping
        /// collection receives clones of it.
        /// </summary>
        private Contour _contour;

        /// <summary>
        /// Shift object.
        /// </summary>
        /// <param name="shift">Shift vector.</param>
        public delegate void ShiftObjectHandler(Vector3D shift);
        /// <summary>
        /// Get objects snap lines.
        /// </summary>
        /// <returns>Objects lines.</returns>
        public delegate Line2DCollection GetObjectSnapLinesHandler();

        /// <summary>
        /// Gets object shape.
        /// </summary>
        /// <returns>Shape.</returns>
        public delegate Shape GetObjectShapeHandler();

        /// <summary>
        /// Starts with an empty disable list, so every snap mode enabled in the UI is allowed, and
        /// registers for document-closed notifications; Dispose unregisters.
        /// </summary>
        public PritezaSnapping(PritezaView view)
            : base(view, Priteza.Framework.UI.Tools.Snaping.SnappingOrder.All)
        {
            DisableModes = new List<ToolSnapModes>();
            OnDocumentClosedProxyListener<PritezaSnapping>.Register(this);
        }

        /// <summary>
        /// Used by Clone: passes the snapping state to the base, deep-clones the contour when one
        /// exists and takes the disable-mode list as given.
        /// </summary>
        protected PritezaSnapping(View view, IEnumerable<SnappingObject> snappingObjects, bool enableSnapping, bool enableSnappingContour, Contour contour, List<ToolSnapModes> disableModes)
            : base(view, snappingObjects, enableSnapping, enableSnappingContour)
        {
            if (contour == null)
                this._contour = null;
            else
                this._contour = contour.Clone();
            DisableModes = disableModes;
        }


        /// <summary>
        /// Drops the snapping objects and the contour reference when the document closes, so
        /// nothing built from the closed document is used for the next snap.
        /// </summary>
        void IOnDocumentClosedListener.OnDocumentClosed()
        {
            ClearSnappingObjects();
            _contour = null;
        }

        protected PritezaView View
        {
            get
            {
                return (PritezaView)base.View;
            }
        }

        /// <summary>
        /// Activates of snapping
        /// </summary>
        /// <param name="enableSnapingContour">Flag specifies whether enable editing of the contour of the room.</param>
        protected override void OnActivate(bool enableSnapingContour)
        {
            base.OnActivate(enableSnapingContour);
            // subscribe event [change snap mode].
            Get.UIManager.ChangeSnapModeEvent += this.InvalidateSnappingObjects;
            // Marked active before the contour is built, so Dispose will deactivate and release
            // it.
            _isActive = true;
            // With contour editing off the contour is not refreshed here; CreateSnappingObjects
            // still calls SetContour when object snapping is on.
            if (enableSnapingContour)
                SetContour();
            // invalidate snapping objects.
            InvalidateSnappingObjects();
        }

        /// <summary>
        /// Sets contour for a snapping.
        /// </summary>
        protected virtual void SetContour()
        {
            // Takes the room contour computed from the view's grid density and origin when contour
            // snapping is enabled, or Contour.Empty otherwise; SetContour(Contour) disposes the
            // previous one.
            SetContour(EnableSnappingContour ? DraftElementManager.GetContour(View.GridDensity, View.GridOrigin) : Contour.Empty);
        }

        /// <summary>
        ///  Deactivates snapping object.
        /// </summary>
        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            // unsubscribe event [change snap mode].
            Get.UIManager.ChangeSnapModeEvent -= this.InvalidateSnappingObjects;
            _isActive = false;
            // Releases the owned contour; with it null, SnapToContour skips contour snapping until
            // the next activation.
            if (_contour != null)
                _contour.Dispose();
            _contour = null;
        }

        /// <summary>
        /// Determines whether the specified SnapMode is supported.
        /// </summary>
        /// <param name="mode">SnapMode to check.</param>
        /// <returns>Returns true if the SnapMode is supported, otherwise false.</returns>
        public static bool IsSnapModeSupported(ToolSnapModes mode)
        {
            // Every bit of mode must be set in the current UI snap mode; for a combined value such
            // as ToTile | ToTileCenter both flags are required.
            return (Get.UIManager.SnapMode & mode) == mode;
        }

        public Contour Contour
        {
            get
            {
                return _contour;
            }
        }

        /// <summary>
        /// Snap modes excluded for this instance even when the UI enables them; checked for tile,
        /// object and grid snapping in CreateSnappingObjects.
        /// </summary>
        public List<ToolSnapModes> DisableModes { get; private set; }

        protected void SetContour(Contour contour)
        {
            // The identity check keeps the contour from disposing itself when the same instance is
            // set again.
            if (this._contour != null && this._contour != contour)
                this._contour.Dispose();
            this._contour = contour;
        }

        /// <summary>
        /// Creates snapping objects of snapping.
        /// </summary>
        /// <returns>Collection of snapping objects.</returns>
        protected override SnappingObjectCollection CreateSnappingObjects()
        {
            SnappingObjectCollection soColl = new SnappingObjectCollection();

            // In OutputPlan mode the category comes from the mode associated with the draft
            // elements, otherwise from the current work mode; only whether it is Tile matters
            // below.
            WorkModes wm = Get.UIManager.WorkMode;
            WorkModeCategory cat;
            if (wm == WorkModes.OutputPlan)
            {
                cat = (WorkModeCategory)DraftElementManager.GetAssociatedMode().WorkModeCategory;
            }
            else
            {
                cat = Get.UIManager.GetWorkModeCategory(wm);
            }
            bool isTileViewMode = (cat == WorkModeCategory.Tile);

            // Each object type is added only when its mode is on in the UI and not listed in
            // DisableModes.
            if (IsSnapModeSupported(ToolSnapModes.ToTile) && !DisableModes.Contains(ToolSnapModes.ToTile))
            {
                soColl.Add(new Tile(View.RegionsInView));
            }

            if (IsSnapModeSupported(ToolSnapModes.ToObjects) && !DisableModes.Contains(ToolSnapModes.ToObjects))
            {
                // This condition governs only the floor-view check beneath it: the lights contour
                // is added in light work mode or whenever room-light snapping is on, and only in
                // floor view.
                if (Get.UIManager.WorkMode == WorkModes.Light || IsSnapModeSupported(ToolSnapModes.ToRoomLight))

                    if (Get.UIManager.ViewMode == ViewModes.Floor)
                    {
                        LightsContour lightsContour = DraftElementManager.GetLightsContour(View.GridDensity, View.GridOrigin, IsSnapModeSupported(ToolSnapModes.ToRoomLight));

                        if (lightsContour != null)
                        {
                            soColl.Add(lightsContour);
                        }
                    }


                // Runs regardless of the light checks, refreshing the owned contour before a clone
                // of it is added.
                SetContour();

                if (Contour != null)
                {
                    // In tile view the contour clone goes after the tile object; in other views it
                    // is moved to the front of the collection.
                    if (isTileViewMode)
                    {
                        soColl.Add(Contour.Clone());
                    }
                    else
                    {
                        soColl.Insert(0, Contour.Clone());
                    }
                }


            }

            // Grid snapping also requires the grid to be drawn.
            if (IsSnapModeSupported(ToolSnapModes.ToGrid) && View.EnableDrawGrid && !DisableModes.Contains(ToolSnapModes.ToGrid))
            {
                soColl.Add(new Grid(View.GridDensity, View.GridOrigin));
            }

            if (UnderlayImageManager.GetVisibleUnderlayImage() != null)
            {
                UnderlayDxf underlayDxf = UnderlayImageManager.GetVisibleUnderlayImage() as UnderlayDxf;
                // A visible DXF underlay replaces the contour's lines with those of its visible
                // layers, transformed by the underlay matrix, and adds their combined area; this
                // changes the owned contour after its clone was placed in the collection.
                if (underlayDxf != null && this.Contour != null)
                {
                    this.Contour.Lines.Clear();
                    var visibleLines = new Line2DCollection();
                    Area totused = new Area();
                    foreach (var layer in underlayDxf.Layers)
                    {
                        if (layer.Visible)
                        {
                            var path = layer.GeneralPath.CreateTransformedPath(underlayDxf.Matrix);
                            visibleLines.AddRange(ShapeTools.CreateLinesFromShape(path, null));
                            totused.Add(path);
                        }
                    }
                    this.Contour.Add(new Contour(totused, visibleLines), totused, true);
                }
            }

            return soColl;
        }


        public override void Dispose()
        {

            // Deactivating first unsubscribes the snap-mode handler and disposes the contour, so
            // the contour check below only acts when the instance was never active.
            if (_isActive)
            {
                OnDeactivate();
            }
            base.Dispose();
            if (_contour != null)
                _contour.Dispose();
            _contour = null;
            DisableModes.Clear();
            OnDocumentClosedProxyListener<PritezaSnapping>.Unregister(this);

        }

        public PritezaSnapping Clone()
        {
            // SnappingObjectsAreValid is passed as the enableSnapping flag of the protected
            // constructor.
            return new PritezaSnapping(View, this.SnappingObjects, SnappingObjectsAreValid, EnableSnappingContour, this.Contour, DisableModes);
        }


        /// <summary>
        /// Snaps the object lines to the contour.
        /// </summary>
        /// <param name="shiftHandler">Shifts the object.</param>
        /// <param name="getLinesHandler">Gets the object lines.</param>
        /// <param name="snapDistance">Distance to snap.</param>
        /// <param name="snapEntity">Snap entity.</param>
        /// <returns>Lines snapped to the contour.</returns>
        public Line2DCollection SnapToContour(ShiftObjectHandler shiftHandler, GetObjectSnapLinesHandler getLinesHandler, double snapDistance, out SnapEntity snapEntity)
        {
            // Returns an empty collection and a null entity when object snapping is off, no
            // contour exists or the contour yields a NaN vector.
            snapEntity = null;
            Line2DCollection snappedLinesToContour = new Line2DCollection();
            if (IsSnapModeSupported(ToolSnapModes.ToObjects) && Contour != null)
            {
                Line2DCollection moveLines = getLinesHandler();

                // false is passed for wasSnapAlreadyPerformed; BaseSnapToLines passes true once
                // lines have been snapped here.
                Vector3D contourVector = Contour.SnapLines(moveLines, snapDistance, false, out snapEntity);
                if (!Vector3D.IsNaN(contourVector))
                {
                    // The object is moved at once; only a ContourLinesSnapEntity can report, given
                    // the shift vector, which lines ended up on the contour.
                    shiftHandler(contourVector);
                    ContourLinesSnapEntity snapContourEntity = snapEntity as ContourLinesSnapEntity;
                    if (snapContourEntity != null)
                        snappedLinesToContour = snapContourEntity.GetSnappedLines(contourVector);
                }
            }

            return snappedLinesToContour;
        }


        /// <summary>
        /// Second snap stage after SnapToContour: it snaps with the UI snap modes with the object
        /// flag toggled off, applies the shift through shiftHandler, and reverts it, returning NaN,
        /// when the result is rejected. snapEntity is replaced only when the shift is kept, or,
        /// when no lines were snapped to the contour, before the overlap check.
        /// </summary>
        public Vector3D BaseSnapToLines(ShiftObjectHandler shiftHandler, GetObjectSnapLinesHandler getLinesHandler,
            Line2DCollection linesSnappedToContour, Line2DCollection excludeLines, ref SnapEntity snapEntity, GetObjectShapeHandler getShapeHandler = null)
        {
            bool wasSnapAlreadyPerformed = linesSnappedToContour.Count > 0;
            // When non-empty, moveLines is the same collection object as linesSnappedToContour, so
            // the exclude lines appended next also take part in the later translation;
            // CalculateContourDistance filters them out again.
            var moveLines = linesSnappedToContour.Count > 0 ? linesSnappedToContour : getLinesHandler();
            if (linesSnappedToContour.Count > 0)
                moveLines.AddRange(excludeLines);

            ToolSnapModes snapModes = Get.UIManager.SnapMode;
            // XOR flips the ToObjects flag; when it is set in the UI mode this clears it, so the
            // contour object is not snapped to again.
            snapModes ^= ToolSnapModes.ToObjects;
            SnapEntity newSnapEntity;
            var snapVector = SnapLines(moveLines,
                snapModes,
                wasSnapAlreadyPerformed,
                out newSnapEntity);

            if (!Vector3D.IsNaN(snapVector))
            {
                shiftHandler(snapVector);
                if (linesSnappedToContour.Count > 0)
                {
                    Line2DCollection allLines = getLinesHandler();
                    // The contour-snapped lines are moved by the same vector only for the checks
                    // below and moved back afterwards, leaving the caller's lines where they were.
                    AffineTransform transform = AffineTransform.GetTranslateInstance(snapVector.X, snapVector.Y);
                    foreach (Line2D l in linesSnappedToContour)
                    {
                        l.ApplyTransformation(transform);
                    }

                    // A distance above 1 means this snap pulled the contour-snapped lines off the
                    // contour; e.g. a snapVector of (3, 0) that leaves them 1.5 away is undone
                    // with (-3, 0) and NaN is returned.
                    if (CalculateContourDistance(linesSnappedToContour, excludeLines) > 1)
                    {
                        shiftHandler(-snapVector);
                        snapVector = Vector3D.NaN;
                    }
                    else
                    {
                        Shape objectShape = getShapeHandler != null ? getShapeHandler() : null;
                        // The object must also not overlap the contour; allLines was fetched after
                        // the shift, so it describes the moved object.
                        if (objectShape != null && Contour.OverlapsObject(objectShape, allLines, excludeLines))
                        {
                            shiftHandler(-snapVector);
                            snapVector = Vector3D.NaN;
                        }
                        else
                        {
                            snapEntity = newSnapEntity;
                        }
                    }

                    foreach (Line2D l in linesSnappedToContour)
                    {
                        l.ApplyTransformation(transform.Inverse);
                    }
                }
                else
                {
                    snapEntity = newSnapEntity;
                    
                    Shape objectShape = getShapeHandler != null ? getShapeHandler() : null;
                    // With no contour-snapped lines to protect, only the overlap test can reject
                    // the shift, and an empty collection stands in for the object lines.
                    if (Contour.OverlapsObject(objectShape, new Line2DCollection(), excludeLines))
                    {
                        shiftHandler(-snapVector);
                        snapVector = Vector3D.NaN;
                    }
                }
            }
            return snapVector;
        }

        /// <summary>
        /// Measures how far the given lines are from the contour, ignoring every line found in
        /// excludeLines.
        /// </summary>
        private double CalculateContourDistance(IEnumerable<Line2D> lines, Line2DCollection excludeLines)
        {
            var clearedLines = new Line2DCollection();
            clearedLines.AddRange(lines.Where(l => !excludeLines.ContainsLine(l)));
            return Contour.CalculateDistance(clearedLines);
        }
    }
}
