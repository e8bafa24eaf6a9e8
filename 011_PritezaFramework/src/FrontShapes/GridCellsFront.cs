/*
 * Builds a framed plate carrying a centered grid of rectangular cells made of the glass material.
 * The public Build resolves the glass, body and back-left materials and calls the private Build.
 * That method reads the frame, spacing and cell attributes, lets GetPlateWithFrame create the
 * plate, and works out the cell count and size from whichever of them are given. When no cell
 * values are set, or the cells do not fit, the plain plate is returned; when the height is too
 * small, null is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;

namespace FrontShapes
{
    class GridCellsFront :DoorFrontShapeBuilder
    {
        public override Object3D Build(string databaseID, Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, IDMMaterialData mainMaterial)
        {
            Dictionary<string, double> dictionary = new Dictionary<string, double>();
            foreach (string item in new List<string> { AttrNameDict.LEFT_FRAME, AttrNameDict.RIGHT_FRAME, AttrNameDict.DOWN_FRAME, AttrNameDict.UP_FRAME, AttrNameDict.THICKNESS, AttrNameDict.CELL_SPACE_Y, AttrNameDict.CELL_SPACE_X, AttrNameDict.ED, AttrNameDict.CELL_COUNT_X, AttrNameDict.CELL_COUNT_Y, AttrNameDict.CELL_WIDTH, AttrNameDict.CELL_HEIGHT })
            {
                dictionary.Add(item, getDoorAttributeValue(frontShape, item, 0.0));
            }

            IDMMaterialData glassMaterial = GetFrontMaterial(databaseID, frontShape, mainMaterial);
            IDMMaterialData bodyMaterial = mainMaterial != null ? mainMaterial : GetParameterMaterial(databaseID, frontShape, default_body_material);
            // The back_left_material entry is used by the private Build as the frame material of
            // the plate.
            Dictionary<string, IDMMaterialData> materials = new Dictionary<string, IDMMaterialData> { { glass_material, glassMaterial }, { default_body_material, bodyMaterial }, { back_left_material, GetParameterMaterial(databaseID, frontShape, back_left_material) } };

            return Build(back, front, h, frontShape, materials, mainMaterial);
        }

        private Object3D Build(Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, Dictionary<string, IDMMaterialData> materials, IDMMaterialData defaultMaterial)
        {
            double defaultValue = 1.0;
            double leftFrame = getDoorAttributeValue(frontShape, AttrNameDict.LEFT_FRAME, defaultValue);
            double rightFrame = getDoorAttributeValue(frontShape, AttrNameDict.RIGHT_FRAME, defaultValue);
            double downFrame = getDoorAttributeValue(frontShape, AttrNameDict.DOWN_FRAME, defaultValue);
            double upFrame = getDoorAttributeValue(frontShape, AttrNameDict.UP_FRAME, defaultValue);
            double thickness = getDoorAttributeValue(frontShape, AttrNameDict.THICKNESS, defaultValue);
            double rowSpace = getDoorAttributeValue(frontShape, AttrNameDict.CELL_SPACE_Y, defaultValue);
            double columnSpace = getDoorAttributeValue(frontShape, AttrNameDict.CELL_SPACE_X, defaultValue);
            double cellWidth = getDoorAttributeValue(frontShape, AttrNameDict.CELL_WIDTH, 0.0);
            double cellHeight = getDoorAttributeValue(frontShape, AttrNameDict.CELL_HEIGHT, 0.0);
            // Counts are read as doubles and truncated toward zero by the int cast, so 2.9 columns
            // become 2.
            int columns = (int)getDoorAttributeValue(frontShape, AttrNameDict.CELL_COUNT_X, 0.0);
            int rows = (int)getDoorAttributeValue(frontShape, AttrNameDict.CELL_COUNT_Y, 0.0);
            double edgeDistance = getDoorAttributeValue(frontShape, AttrNameDict.ED, 0.0);

            // The height check uses cellHeight as read, so it counts as zero when the height is
            // still to be derived.
            if (h < downFrame + upFrame + 2.0 * (edgeDistance + rowSpace + cellHeight)) return null;
            if (defaultMaterial == null) defaultMaterial = IDMMaterialBuilder.Instance.GetHelperMaterialData();
            IDMMaterialData bodyMaterial = GetMaterial(default_body_material, materials, defaultMaterial);
            IDMMaterialData glassMaterial = GetMaterial(glass_material, materials, bodyMaterial);
            IDMMaterialData frameMaterial = GetMaterial(back_left_material, materials, bodyMaterial);
            Object3DGroup result = GetPlateWithFrame(back, front, bodyMaterial, h, leftFrame, rightFrame, downFrame, upFrame, thickness, edgeDistance, frameMaterial);
            // With all four cell values at zero, no grid is wanted and only the framed plate is
            // returned.
            if (columns == 0 && cellWidth == 0.0 && rows == 0 && cellHeight == 0.0) return result;

            // The usable area is the opening minus the edge distance on both sides.
            double innerLength = front.Length - leftFrame - rightFrame - 2.0 * edgeDistance;
            double innerHeight = h - downFrame - upFrame - 2.0 * edgeDistance;
            if (columns == 0)
            {
                // A given cell width fixes the column count: each column needs one width plus one
                // gap, and one spare gap is added back. For example, inner length 500, thickness
                // 2, gap 10 and width 90 give (500 − 4 + 10) / 100 = 5 columns.
                if (cellWidth > 0.0) columns = (int)((innerLength - 2.0 * thickness + columnSpace) / (cellWidth + columnSpace));
                else columns = 1;
            }
            if (rows == 0)
            {
                if (cellHeight > 0.0) rows = (int)((innerHeight - 2.0 * thickness + rowSpace) / (cellHeight + rowSpace));
                else rows = 1;
            }
            // A cell larger than the usable area truncates the count to 0, so the count is raised
            // to 1 here.
            if (columns == 0) columns = 1;
            if (rows == 0) rows = 1;
            // Derived size subtracts each cell's share of the gap total, so the cells fill the
            // inner area evenly.
            if (cellWidth == 0.0) cellWidth = (innerLength - 2.0 * thickness - columnSpace * (columns - 1)) / columns;
            if (cellHeight == 0.0)
            {
                cellHeight = (innerHeight - 2.0 * thickness - rowSpace * (rows - 1)) / rows;
                // A derived single row lower than 20 units is too thin, so no cells are added.
                if (cellHeight < 20.0 && rows == 1) return result;
            }
            // The maximum counts ignore the thickness margin and cap counts that were given by
            // attribute. For example, an explicit 8 columns where only 5 fit become 5.
            int maxColumns = (int)((innerLength + columnSpace) / (cellWidth + columnSpace));
            int maxRows = (int)((innerHeight + rowSpace) / (cellHeight + rowSpace));
            if (maxColumns == 0 || maxRows == 0) return result;
            columns = Math.Min(columns, maxColumns);
            rows = Math.Min(rows, maxRows);

            // Leftover space is split equally on both sides to center the grid. For example, 4
            // derived cells of 116.5 with gaps of 10 in 500 leave 4, so offsetX is 2.
            double offsetX = (innerLength - columns * cellWidth - (columns - 1) * columnSpace) / 2.0;
            double offsetZ = (innerHeight - rows * cellHeight - (rows - 1) * rowSpace) / 2.0;
            Vector2D direction = ((StreightLine2D)front).GetNormalizedVector();
            Vector2D normal = ((StreightLine2D)front).Normal;
            double startX = leftFrame + edgeDistance + offsetX;
            double startZ = downFrame + edgeDistance + offsetZ;
            // origin is the lower-left cell corner on the front line, moved by thickness along the
            // front normal; each cell spans back from there by thickness.
            Point2D origin = ((StreightLine2D)front).P1 + startX * direction + thickness * normal;
            // Rows are built bottom-up and columns from P1 toward P2. Each cell is a glass slab
            // cellHeight tall, stepped by cell size plus gap and lifted by startZ.
            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    Point2D cellOrigin = origin + (cellWidth + columnSpace) * column * direction;
                    Object3D cell = IDMCarcaseBasicShape.GetGeometryByParallelLines(new Segment2D(cellOrigin, cellOrigin + cellWidth * direction), new Segment2D(cellOrigin - thickness * normal, cellOrigin + cellWidth * direction - thickness * normal), glassMaterial, cellHeight);
                    cell.Transform = (ITransform3D)Matrix4D.BuildTranslation(0.0, 0.0, startZ + (cellHeight + rowSpace) * row);
                    cell.CompileTransform();
                    result.Children.Add(cell);
                }
            }

            return result;
        }
    }
}
