/*
 * Reads a DXF or DWG file and turns it into 2D data projected on a fixed plane. GetUnderlayShape
 * strips text entities and returns projected layers through CADProjector, while GetShapes returns
 * region paths through DxfRegionProjector. Both read through ReadDxfDwg and dispose the model once
 * the result is built.
 */
using System.Collections.Generic;
using System.IO;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.Windows;
using DxfConvert.Export;
using DxfConvert.Import;
using System.Runtime.CompilerServices;
using Priteza.Framework;
using Priteza.Datamodel;
using WW.Cad.Model.Objects;
using Priteza.Datamodel.Additional;
using Priteza.Framework.UI;

namespace DxfConvert
{
    /// <summary>
    /// Сам конвертер
    /// </summary>
    public static class DxfConvert
    {
        /// <summary>
        /// The plane passes through the origin, with the X axis and the negative Y axis as its
        /// in-plane directions.
        /// </summary>
        private static Plane PROJECT_PLANE = new Plane(Point3D.Zero, Vector3D.OrtX, -Vector3D.OrtY);

        /// <summary>
        /// Получить форму, вытянутую поверх плоскости y отрицательное
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static List<UnderlayDxfLayer> GetUnderlayShape(params object[] parameters)
        {
            // Expects a file path as the first argument and optionally a region-mode flag as the
            // second; an empty array or a non-string path yields null.
            if (parameters.Length == 0)
            {
                return null;
            }

            if (!(parameters[0] is string))
            {
                return null;
            }
            DxfModel model = ReadDxfDwg(parameters[0] as string);
            // Text entities are collected first and removed in a second loop, because removing
            // from model.Entities while enumerating it would break the enumeration.
            List<DxfEntity> texts = new List<DxfEntity>();
            foreach (DxfEntity entity in model.Entities)
            {
                if (entity is DxfText)
                {
                    texts.Add(entity);
                }
            }
            foreach (DxfEntity text in texts)
            {
                model.Entities.Remove(text);
            }

            List<UnderlayDxfLayer> layers;
            // The flag is used only when exactly two arguments are given; a non-bool second
            // argument fails the cast.
            if (parameters.Length == 2 && parameters[1] != null)
            {
                layers = GetLayers(model, (bool)parameters[1]);
            }
            else
            {
                layers = GetLayers(model, false);
            }
            model.Dispose();
            return layers;
        }

        private static List<UnderlayDxfLayer> GetLayers(DxfModel model, bool forRegion = false)
        {
            var projection = new CADProjector(model, PROJECT_PLANE);
            return projection.CreateProjection(forRegion);
        }

        public static List<GeneralPath> GetShapes(string fileName)
        {
            DxfModel model = ReadDxfDwg(fileName);
            // Null here only if a reader itself returns null; a file in use arrives as an empty
            // model.
            if (model == null)
            {
                return null;
            }
            List<GeneralPath> projectedPaths = new DxfRegionProjector(model, PROJECT_PLANE).GetDxfRegionProjection();
            model.Dispose();
            return projectedPaths;
        }

        /// <summary>
        /// Chooses the reader by extension, compared case-insensitively. ".DWG" goes to DwgReader,
        /// and everything else, including a missing extension, goes to DxfReader. An IOException
        /// shows a message and returns an empty model instead of null; other exceptions reach the
        /// caller.
        /// </summary>
        private static DxfModel ReadDxfDwg(string fileName)
        {
            DxfModel model;
            string ext = Path.GetExtension(fileName);
            try
            {
                if (string.Compare(ext, ".dwg", true) == 0)
                {
                    model = DwgReader.Read(fileName);
                }
                else
                {
                    model = DxfReader.Read(fileName);
                }

                return model;
            }
            catch (IOException)
            {
                PritezaMessageBox.Show(ModuleImpl.DxfStrings.FILE_USED_ERROR);
                return new DxfModel();
            }
        }
    }
}
