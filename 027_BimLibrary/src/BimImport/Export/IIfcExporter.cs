/*
 * Declares a disposable exporter that builds a model from walls, doors, windows and mesh-based
 * proxy elements, then writes it out through SaveAs. Each of the three element exports returns a
 * string, and doors and windows also take a parent id string.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace BimImport.Export
{
    public interface IIfcExporter : IDisposable
    {
        /// <summary>
        /// When mountingHeight is omitted, it is 0.
        /// </summary>
        string ExportStraightWall(Point2D centerPoint, double length, double width, double height, Vector3D direction, double mountingHeight = 0);
        string ExportDoor(string parentGlobalId, Point2D centerPoint, double depth, double width, double height, double mountingHeight = 0);
        string ExportWindow(string parentGlobalId, Point2D centerPoint, double depth, double width, double height, double mountingHeight = 0);

        void SaveAs(string path);
        void CreateBuildingElementProxy(string name, Point3D location, Vector2D vector, List<Point3DFCollection> pointsList, List<Int32Collection> indexesList, List<Vector3DFCollection> vectorsList, string description = null);
    }
}
