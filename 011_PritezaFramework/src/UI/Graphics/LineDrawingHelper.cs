/*
 * Turns line thickness settings into GDI+ pens for constructions and apertures. On screen a
 * LineThickness counts as its integer value in pixels. In output mode it is mapped to millimetres
 * by zoom, converted to pixels through the graphic's DPI, capped using the draft scale and
 * rounded. The default wall and mural line types come from the current user settings.
 */
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Datamodel.Priteza.Datamodel.Regions;
using Priteza.Framework.UI.Tools;

namespace Priteza.Framework.UI.Graphics
{
    public class LineDrawingHelper
    {
        private LineDrawingHelper()
        {
        }

        private static LineDrawingHelper _instance;

        public static LineDrawingHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LineDrawingHelper();
                }

                return _instance;
            }
        }

        //Convert value for screen or printer drawings for LineThickness 
        public float GetDpiScaledValue(float dpi, float value)
        {
            // Converts millimetres to device units: value / 25.4 gives inches, and multiplying by
            // the DPI gives pixels. Example: 0.5 at 96 DPI gives about 1.89.
            return dpi * (value / 25.4f);
        }

        /// <summary>
        /// A construction without a building material gets a Normal pen; otherwise its material's
        /// contour line type decides.
        /// </summary>
        public Pen GetPen(Construction construction, Graphic2D graphics, Color color)
        {
            if (construction.BuildingMaterial == null)
            {
                return GetPen(LineThickness.Normal, graphics, color);
            }
            return GetPen(construction.BuildingMaterial.ContourLineType, graphics, color);
        }

        public Pen GetPen(LineThickness thickness, Graphic2D graphics, Color color, bool isShadowing = false)
        {
            return new Pen(color, GetScaledLineThickness(thickness, graphics));
        }

        public float GetScaledLineThickness(LineThickness thickness, Graphic2D graphics)
        {
            // Outside output mode no DPI scaling happens, and the enum's integer value is used as
            // the width.
            if (!PritezaView.OutputMode)
            {
                return (int) thickness;
            }

            var zoom = GetCurrentZoom(graphics);

            float lineThickness = float.NaN;

            // A zoom above 0.2/15 (about 0.0133) keeps the nominal millimetre width. At or below
            // it, each type moves one step thicker; for example, Thick goes from 0.5 to 1.0.
            switch (thickness)
            {
                case LineThickness.Thick: // 0.5
                    lineThickness = zoom > (0.2f/15.0f) ? 0.5f : 1.0f;
                    break;

                case LineThickness.Normal: // 0.35
                    lineThickness = zoom > (0.2f/15.0f) ? 0.35f : 0.5f;
                    break;

                case LineThickness.Thin: // 0.25
                    lineThickness = zoom > (0.2f / 15.0f) ? 0.25f : 0.35f;
                    break;

                case LineThickness.Slim: // 0.15
                    lineThickness = zoom > (0.2f / 15.0f) ? 0.15f : 0.25f;
                    break;
            }

            return GetScaledLineThickness(lineThickness, graphics);
        }

        public float GetScaledLineThickness(float thickness, Graphic2D graphics, bool checkMinValue = true)
        {
            float lineThickness = GetDpiScaledValue(graphics.Dpi, thickness);

            // Print preview returns the DPI-scaled width unrounded.
            if (graphics.PrintPreviewMode)
            {
                return lineThickness;
            }

            // In output mode the width is the smaller of a cap and the DPI-scaled width times
            // Scale / UnitScale. With checkMinValue the cap is the raw thickness value; without
            // it, the cap is the DPI-scaled value.
            float minLineThickness = checkMinValue ? thickness : lineThickness;
            if (PritezaView.OutputMode)
            {
                lineThickness = (float)System.Math.Min(minLineThickness, lineThickness * (graphics.Scale / graphics.UnitScale));
            }

            // The result is rounded to whole units. Example outside output mode: 0.5 at 96 DPI
            // gives 1.89, which rounds to 2.
            return (float)System.Math.Round(lineThickness, 0);
        }

        private double GetCurrentZoom(Graphic2D graphic)
        {
            // The thickness mapping above calls this only in output mode, where it yields the
            // draft tool's scale.
            return (!PritezaView.OutputMode && !graphic.PrintPreviewMode) ? graphic.Scale : BaseDraftElementTool.Scale;
        }

        public Pen GetApertureLineType(IAperturable owner, Graphic2D graphics, Color color)
        {
            if (owner is RoofBevel)
            {
                var roofBevel = ((RoofBevel) owner);
                // A roof bevel uses its wall's contour line type, or Thick when the wall is not a
                // Construction or has no building material.
                var thickness = (roofBevel.Wall as Construction)?.BuildingMaterial?.ContourLineType ?? LineThickness.Thick;
                return GetPen(thickness, graphics, color);
            }

            return GetPen(LineThickness.Normal, graphics, color);
        }

        public LineThickness GetDefaultMuralLineType()
        {
            return Get.PritezaSettings.CurrentUserSettings.MuralContourLineType;
        }

        public LineThickness GetDefaultWallLineType()
        {
            return Get.PritezaSettings.CurrentUserSettings.WallContourLineType;
        }

        public LineThickness GetDefaultApertureLineType()
        {
            return LineThickness.Normal;
        }
    }
}
