/*
 * Captures a wall-mounted mural as template data. The first constructor copies height, thickness
 * (as Depth) and width from the Mural and records each of its faces as a straight Line2D. It picks
 * MuralType from the mural's class, testing CornerMural, then SanitaryMural, then FreeMural. Any
 * other class keeps Standard, the enum's first value. The second constructor rebuilds from stored
 * base properties, a face list and an explicit type, with no Mural attached. Neither constructor
 * fills the SaniMural settings; callers assign them.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.XmlSerializers.SanitaryLayout
{
    public class MuralObjectTemplateProperties : BaseObjectTemplateProperties
    {
        public enum MuralTypes
        {
            Standard,
            Free,
            SaniMural,
            Corner,
        }

        public MuralObjectTemplateProperties(Mural mural, int id, Point3D p, Segment2D segment, Segment2D line)
            : base(id, p, segment, line)
        {
            Mural = mural;
            Height = mural.Height;
            Depth = mural.Thickness;
            // Unlike apertures, the width comes from the mural itself rather than from the segment
            // length.
            Width = mural.Width;

            Faces = new List<ShapePart>();
            foreach (var face in Mural.Faces)
            {
                Faces.Add(new Line2D(face.StartPoint, face.EndPoint));
            }

            // The first matching type test wins.
            if (Mural is CornerMural)
            {
                MuralType = MuralObjectTemplateProperties.MuralTypes.Corner;
            }
            else if (Mural is SanitaryMural)
            {
                MuralType = MuralObjectTemplateProperties.MuralTypes.SaniMural;                
            }
            else if (Mural is FreeMural)
            {
                MuralType = MuralObjectTemplateProperties.MuralTypes.Free;
            }
        }

        public MuralObjectTemplateProperties(MuralTypes mType, List<ShapePart> faces, BaseObjectTemplateProperties obj)
            : base(obj)
        {
            Faces = faces;
            MuralType = mType;
        }
        
        public Mural Mural { get; private set; }

        public List<ShapePart> Faces { get; private set; }
                
        public MuralTypes MuralType { get; private set; }

        public double SaniMuralSize { get; set; }

        public double SaniMuralHeight { get; set; }

        public double SaniMuralSegmentLength { get; set; }

        public bool SaniMuralCutCorners { get; set; }

        public double SaniMuralMaxAdjoiningDistance { get; set; }

        public bool SaniMuralCorrectMuralSize { get; set; }

        public bool SaniMuralEnabledFootSpace { get; set; }

        public bool SaniMuralEnabledFootSpaceLight { get; set; }

        public int SaniMuralRoomObjId { get; set; }

        /// <summary>
        /// NaN marks foot space depth and height as unset until assigned, while the other SaniMural
        /// values start at zero or false.
        /// </summary>
        public double SaniMuralFootSpaceDepth { get; set; } = double.NaN;

        public double SaniMuralFootSpaceHeight { get; set; } = double.NaN;
    }
}
