/*
 * Abstract base for single-shot tools that place an object, such as doors, windows or furniture,
 * over a background. The constructor loads an optional skin cursor. Every mouse move records the
 * background object under the unsnapped cursor as the only entry in the tool manager's BackObjects
 * and reports whether it changed. Transform measures against the current room outline before
 * deferring to the base snapping. Subclasses supply the snap lines and can override the background
 * lookup and the snap shape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Tools.Create {
    /// <summary>
    /// Classe di base per gli strumenti che pongono oggetti su uno sfondo come: Porte, Finestre, Mobili
    /// </summary>
    public abstract class PlaceObjectTool : PritezaTool {
        protected PlaceObjectTool(PritezaToolManager manager, string cursorName, bool changeableMode) : base(manager, changeableMode) {
            // A null, empty or blank cursor name keeps the default cursor.
            if(!string.IsNullOrWhiteSpace(cursorName)) {
                Cursor = Get.SkinManager.GetCursorById(cursorName);
            }
        }

        #region Implementazione - Strumento

        public override ToolModes Mode {
            get { return ToolModes.Single; }
        }

        /// <summary>
        /// Brush and pen are created on first use, with colours taken from the colour schema at
        /// that moment.
        /// </summary>
        protected readonly Lazy<SolidBrush> fBrush = new Lazy<SolidBrush>(() => new SolidBrush(ColorSchema.CreateObjectBackColor));
        protected readonly Lazy<Pen> fPen = new Lazy<Pen>(() => new Pen(ColorSchema.CreateObjectPenColor));
        private Point2D fNearestPoint = Point2D.NaN;
        
        /// <summary>
        /// The default finds no background object, so BackObjects ends up holding a single null
        /// entry.
        /// </summary>
        protected virtual object GetBackgroundObject(Point2D p) {
            return null;
        }

        protected override void OnActivate() {
            base.OnActivate();
        }

        protected override void OnDeactivate() {
            base.OnDeactivate();
        }

        protected override bool OnMouseMove() {
            // Compared by reference, so the return value is true only when a different object, or
            // null versus non-null, is now under the cursor.
            object lastBackObject = ToolManager.BackObjects.Count > 0 ? ToolManager.BackObjects[0] : null;
            object backObject = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);
            // Clearing before adding keeps BackObjects at exactly one entry after each move.
            ToolManager.BackObjects.Clear();
            ToolManager.BackObjects.Add(backObject);
            return backObject != lastBackObject;
        }

        public override Rectangle2D GetDrawingBounds() {
            return null;
        }

        public override Point2D Transform(Point2D p, out SnapEntity snapEntity) {
            // With no current room, the point goes straight to the base transform.
            if (Get.CurRoom == null) return base.Transform(p, out snapEntity);
            // Reset on every call, so a stale value from an earlier position never survives.
            fNearestPoint = Point2D.NaN;
            Area roomShape = Get.CurRoom.GetShape();
            // Points inside the room shape leave the nearest point as NaN; points outside get the
            // closest point on the room outline.
            if (!roomShape.Contains(p)) {
                var l = ShapeTools.CreateLinesFromShape(roomShape, null, double.NaN);
                var np = ShapeTools.SearchNearestPoint(l, p);
                fNearestPoint = np;
            }
            return base.Transform(p, out snapEntity);
        }

        public override void Draw(Graphic2D g) {
            base.Draw(g);
        }
        #endregion

        #region Implementazione - Funzioni di utilità

        /// <summary>
        /// Ottiene la forma dell'objectto a cui applicare gli snap (Esempio per mobili potrebbe essere un cerchio che avvolga l';oggetto, per le linee un segmento).
        /// </summary>
        protected virtual Shape GetObjectShape() {
            // The default snap shape is an empty Area.
            return (new Area());
        }

        protected abstract Line2DCollection GetObjectSnapLines();

        #endregion

        public override string InternalDescription {
            get { return "Abstract PlaceObjectTool"; }
        }
    }
}
