using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.DB.IDM;

namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// Basic shape of IDM-Carcases (including frontals).
    /// </summary>
    public abstract partial class IDMCarcaseBasicShape
    {
        /// <summary>
        /// Function checks if a connector is connected to the surface of a cabinet object
        /// </summary>
        /// <returns>True, if the connector is connected with surface the of the object, else False</returns>
        public virtual bool ConnectedToSurface(AbstractConnector connector, IDMObject idmObject, IDMCabinetSideTypes cabinetSideType)
        {
            // Default check: connected only when the connector lies on Y = 0, with a tolerance of
            // 2.
            return connector.Location.Y.AlmostEqualTo(0, 2);
        }

        /// <summary>
        /// Function checks if a connector is connected to the surface of an object (Cabinet or worktop)
        /// </summary>
        protected bool ConnectedToObjectSurface(AbstractConnector connector, IDMObject idmObject, IDMCabinetSideTypes cabinetSideType)
        {
            double diff = 10.0; //mm

            // For a child, the shape of the parent decides the orientation; a root object uses its
            // own construction id.
            bool isRightShape = false;
            if (idmObject.Parent != null)
                isRightShape = IsRightShape(idmObject.Parent.CONSTRUCTION_ID);
            if (idmObject.Parent == null)
                isRightShape = IsRightShape(idmObject.CONSTRUCTION_ID);

            //Transform to the relative coordinate system, if a worktop is selected ->for the translation into the canonical coordinate system
            if (idmObject.Parent == null && !(idmObject is IDMWorktopObject))
            {
                IDMWorktopObject.WorktopTypes wType = IDMWorktopObject.WorktopTypes.Main;
                if (cabinetSideType == IDMCabinetSideTypes.Left && !isRightShape)
                    wType = IDMWorktopObject.WorktopTypes.SideRight;
                else if (cabinetSideType == IDMCabinetSideTypes.Right && isRightShape)
                    wType = IDMWorktopObject.WorktopTypes.SideLeft;
                IDMWorktopObject wp = (IDMWorktopObject) IDMDatabaseBuilder.GetWorktop(idmObject, wType);

                if (wp != null)
                {
                    RoomObject roomObj = GetRoomObject(wp);
                    if (roomObj != null)
                    {
                        AffineTransform at2d = roomObj.GetMatrix2D();

                        Point2D topLeft2d = at2d.Transform(Point2D.Zero);
                        Point2D topRight2d = at2d.Transform(new Point2D(roomObj.Width, 0));

                        Double height = roomObj.GlobalMountingHeight;
                        Segment2D face = new Segment2D(topLeft2d, topRight2d);
                        // When the worktop is tied to a room object, the answer comes from that
                        // object's front face alone, at its mounting height, with a 600 search
                        // depth and the 10 mm tolerance.
                        if (Priteza.Framework.UI.Tools.Util.ConnectorsHelper.GetConnectedFace(face, height, 600, diff) != null)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // The connector is copied before being moved, so the caller's connector is
                        // not changed. At a zero location it is not copied, and adding the zero
                        // vector leaves it unchanged.
                        if (!((IDMEquipmentProxy)wp).Location.Equals(Point3D.Zero, diff))
                            connector = connector.Copy();
                        connector.Location = connector.Location + new Vector3D(((IDMEquipmentProxy)wp).Location);

                        // The checks below then measure against the worktop's width instead of the
                        // cabinet's.
                        idmObject = wp;
                    }
                }
            }


            //negative side has to be used, because of shape orientation
            if (isRightShape)
            {
                // Right shapes are mirrored, so the left and right sides swap before the side
                // checks.
                if (cabinetSideType == IDMCabinetSideTypes.Left)
                    cabinetSideType = IDMCabinetSideTypes.Right;
                else if (cabinetSideType == IDMCabinetSideTypes.Right)
                    cabinetSideType = IDMCabinetSideTypes.Left;
            }

            // From here on, all coordinates are in the plane of the worktop or wall, with Y as the
            // depth away from the wall.
            Point2D c2 = connector.Location.ToPointXY();

            Vector2D v = Vector2D.OrtX;
            Vector2D v2 = v.Rotate(connector.RotationZ * Math.PI / 180.0);

            // p is the far end of the object's width along the connector direction. Example:
            // rotation 90 degrees and width 600 gives p = c2 + (0, 600).
            Point2D p = c2 + idmObject.Width * v2;

            double minY = Math.Min(c2.Y, p.Y);
            // A mirrored shape measures from its largest X, a normal one from its smallest.
            double minMaxX = (isRightShape) ? Math.Max(c2.X, p.X) : Math.Min(c2.X, p.X);

            if (idmObject is IDMWorktopObject && idmObject.Parent != null)
            {
                //find other worktop -> calculate the other width
                foreach (IDMObject wp in idmObject.Parent.Children)
                {
                    if (wp != idmObject && wp.BaseType == IDMTypeKeys.KitchenWorktop && wp is IDMWorktopObject)
                    {
                        IDMWorktopObject wp2 = (IDMWorktopObject)wp;
                        // The other worktop's offset relative to this one is added to the
                        // connector, so the extent covers both parts of a corner worktop. Only the
                        // first such sibling is used.
                        double p2X = connector.Location.X + wp2.Location.X - ((IDMWorktopObject)idmObject).Location.X;
                        minMaxX = (isRightShape) ? Math.Max(minMaxX, p2X) : Math.Min(minMaxX, p2X);
                        double p2Y = connector.Location.Y + wp2.Location.Y - ((IDMWorktopObject)idmObject).Location.Y;
                        minY = Math.Min(minY, p2Y);
                        break;
                    }
                }
            }

            if (cabinetSideType == IDMCabinetSideTypes.Left)
            {
                // A left side touches at X of 0, or at the wall length when the connector lies on
                // a wall measured from the other end.
                bool real = (minMaxX.AlmostEqualTo(0, diff));
                bool afterCorrection = false;
                Wall wall = connector.Parent as Wall;
                if (wall != null)
                {
                    afterCorrection = (minMaxX.AlmostEqualTo(wall.Length, diff));
                }
                return (real | afterCorrection);
            }
            else if (cabinetSideType == IDMCabinetSideTypes.Right)
                return (minY.AlmostEqualTo(0, diff));

            // Sides other than left and right never count as connected.
            return false;
        }

        /// <summary>
        /// Robot uses a slightly different method to calculate the worktop offsets, as the branding is set in a different way
        /// </summary>
        public IDMMaterialData SetWorktopOffset(IDMObject idmObject)
        {
            IDMWorktopObject idmWorktop = idmObject as IDMWorktopObject;
            IDMObject idmWorktopObjectParent = idmObject;
            if (idmWorktop == null)
            {
                // Only carcases and units carry a worktop. Any other object without a worktop type
                // gives null.
                if (idmObject.BaseType != IDMTypeKeys.BaseCabinet && idmObject.BaseType != IDMTypeKeys.KitchenUnit)
                    return null;
                // Every worktop child is processed, each with freshly fetched material. The result
                // is always null on this path, so callers only get a material when they pass the
                // worktop itself.
                foreach (IDMObject obj in idmObject.Children)
                {
                    idmWorktop = obj as IDMWorktopObject;
                    if (idmWorktop != null)
                    {
                        IDMMaterialData material = IDMMaterialBuilder.Instance.GetWorktopMaterialData(idmObject);
                        SetWorktopOffset(idmWorktopObjectParent, material, idmWorktop.GetCarcaseWidth());
                    }
                }
                return null;
            }
            else
            {
                idmWorktopObjectParent = idmWorktop.Parent;
                // The idmWorktop check cannot fail here, since this branch is only entered when
                // the cast succeeded.
                if (idmWorktopObjectParent == null || idmWorktop == null)
                    return null;
                if (idmWorktopObjectParent.BaseType != IDMTypeKeys.BaseCabinet && idmWorktopObjectParent.BaseType != IDMTypeKeys.KitchenUnit)
                    return null;

                IDMMaterialData idmMaterial = IDMMaterialBuilder.Instance.GetWorktopMaterialData(idmObject);
                SetWorktopOffset(idmWorktopObjectParent, idmMaterial, idmWorktop.GetCarcaseWidth());
                return idmMaterial;
            }

        }

        /// <summary>
        /// Method, which sets the worktop texture left and right offset
        /// </summary>
        protected virtual void SetWorktopOffset(IDMObject idmWorktopObjectParent, IDMMaterialData material, IDMWorktopObject idmWorktopObject)
        {
            // The width used is the carcase width worked out for the worktop, not the worktop's
            // own width.
            SetWorktopOffset(idmWorktopObjectParent, material, GetCarcaseWidth(idmWorktopObject));
        }


        /// <summary>
        /// Method, which sets the worktop texture left and right offset
        /// </summary>
        protected void SetWorktopOffset(IDMObject idmParentObject, IDMMaterialData material, double width)
        {
            // A null parent leaves the material and all positions unchanged.
            if (idmParentObject == null)
                return;

            // TextureAllignment is in radians; turns counts quarter turns. Example: pi/2 gives 1
            // turn, so an odd count swaps the repeat length to TextureHeight because the pattern
            // is rotated 90 degrees.
            double turns = Math.Abs(material.TextureAllignment * 180 / Math.PI / 90);
            double tmpPosition = material.TextureWidth;
            // Only whole odd quarter turns (90, 270 degrees, and so on) select TextureHeight; the
            // cast truncates, so 1.5 turns also counts as odd.
            if ((int)turns % 2 == 1 && turns - (int)turns < 1)
                tmpPosition = material.TextureHeight;

            IDMObject idmObjCabinetLeft = idmParentObject.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, true);
            IDMObject idmObjCabinetRight = idmParentObject.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, false);
            if (idmObjCabinetLeft != null)
            {
                if (idmObjCabinetLeft.BaseType == IDMTypeKeys.BaseCabinet || idmObjCabinetLeft.BaseType == IDMTypeKeys.KitchenUnit)
                {
                    double leftPos = idmObjCabinetLeft.WorktopTexturePositionRight;
                    // A single subtraction brings a neighbour value of up to twice the repeat back
                    // into range; larger values stay above the repeat.
                    if (leftPos > tmpPosition)
                        leftPos -= tmpPosition;
                    // The left edge takes the rest of the repeat that the left neighbour leaves
                    // open. Example: repeat 1000, neighbour right 300, so left here is 700.
                    idmParentObject.WorktopTexturePositionLeft = (tmpPosition - leftPos);
                    // If the width fits inside the rest of the current repeat, the right edge is
                    // just shifted by the width. Otherwise it wraps. Example: repeat 1000, leftPos
                    // 300, width 900 gives (1200 % 1000) = 200.
                    if (width < (tmpPosition - leftPos))
                        idmParentObject.WorktopTexturePositionRight = leftPos + width;
                    else
                        idmParentObject.WorktopTexturePositionRight = ((leftPos + width) % tmpPosition);
                    // The returned material takes this cabinet's right edge, so the pattern
                    // continues across the joint.
                    material.TextureOffset = idmParentObject.WorktopTexturePositionRight;
                    // A connected left cabinet wins; the right neighbour is not looked at in that
                    // case.
                    return;
                }
            }
            if (idmObjCabinetRight != null)
            {
                if (idmObjCabinetRight.BaseType == IDMTypeKeys.BaseCabinet || idmObjCabinetRight.BaseType == IDMTypeKeys.KitchenUnit)
                {
                    double rightPos = idmObjCabinetRight.WorktopTexturePositionLeft;
                    // normalization of value
                    idmParentObject.WorktopTexturePositionRight = tmpPosition - rightPos;
                    material.TextureOffset = tmpPosition - rightPos;
                    // The left edge is set only after the offset is used up across the width. When
                    // the width is not larger than the offset, the value is not wrapped and can
                    // exceed the repeat.
                    if (width - material.TextureOffset > 0)
                    {
                        idmParentObject.WorktopTexturePositionLeft = ((width - material.TextureOffset) % tmpPosition);
                    }
                    else
                        idmParentObject.WorktopTexturePositionLeft = rightPos + width;
                    return;
                }
            }
            // With no connected cabinet on either side, the pattern starts at the right edge, and
            // the left edge is the width modulo the repeat. Example: 1300 % 1000 = 300.
            idmParentObject.WorktopTexturePositionRight = 0; //because connected to the work top
            idmParentObject.WorktopTexturePositionLeft = (width % tmpPosition);
        }


        /// <summary>
        /// Method, which returns the worktop offset left and right
        /// </summary>
        protected double GetWorktopOffset(IDMWorktopObject idmObject, IDMMaterialData material, bool worktopType)
        {
            double worktopOffsetRight = 0;
            IDMObject idmObjectParent = idmObject?.Parent;
            // A null worktop or a worktop without a parent gives offset 0 with no side effects.
            if (idmObjectParent == null)
                return 0;
            double turns = Math.Abs(material.TextureAllignment * 180 / Math.PI / 90);
            double tmpPosition = material.TextureWidth;
            if ((int)turns % 2 == 1 && turns - (int)turns < 1)
                tmpPosition = material.TextureHeight;

            // The worktop Width is used as the length along the texture repeat, named thickness
            // here.
            double thickness = idmObject.Width;

            IDMObject idmObjCabinetLeft = idmObjectParent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, true);
            // The parent's left position is written as a side effect even though only the right
            // offset is returned.
            if (idmObjCabinetLeft != null)
            {
                if ((worktopType && idmObject.WorktopType == IDMWorktopObject.WorktopTypes.Main) || (!worktopType && idmObject.WorktopType == IDMWorktopObject.WorktopTypes.SideRight))
                {
                    double leftPos = idmObjCabinetLeft.WorktopTexturePositionRight;
                    if (leftPos > tmpPosition)
                        leftPos -= tmpPosition;
                    idmObjectParent.WorktopTexturePositionLeft = tmpPosition - leftPos;
                    if (thickness < (tmpPosition - leftPos))
                        worktopOffsetRight = leftPos + thickness;
                    else
                        worktopOffsetRight = ((leftPos + thickness) % tmpPosition);
                }
            }
            else
            {
                if (worktopType && idmObject.WorktopType == IDMWorktopObject.WorktopTypes.Main)
                {
                    // Without a left neighbour, the left edge is the remainder of the length
                    // within one repeat.
                    idmObjectParent.WorktopTexturePositionLeft = thickness % tmpPosition;
                }
                else if (!worktopType && idmObject.WorktopType == IDMWorktopObject.WorktopTypes.SideRight)
                {
                    idmObjectParent.WorktopTexturePositionLeft = thickness % tmpPosition;
                }
            }

            // The right-side pass runs after the left-side pass and can overwrite the offset
            // computed there.
            IDMObject idmObjCabinetRight = idmObjectParent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, false);
            if (idmObjCabinetRight != null)
            {
                if ((!worktopType && idmObject.WorktopType == IDMWorktopObject.WorktopTypes.Main) || (worktopType && idmObject.WorktopType == IDMWorktopObject.WorktopTypes.SideLeft))
                {
                    double rightPos = idmObjCabinetRight.WorktopTexturePositionLeft;
                    // normalization of value
                    idmObjectParent.WorktopTexturePositionRight = (tmpPosition - rightPos);
                    worktopOffsetRight = tmpPosition - rightPos;
                    // This compares against the material's existing TextureOffset, not the
                    // worktopOffsetRight just computed, so the material must already hold an
                    // offset before the call.
                    if (thickness - material.TextureOffset > 0)
                    {
                        idmObjectParent.WorktopTexturePositionLeft = ((thickness - material.TextureOffset) % tmpPosition);
                    }
                    else
                        idmObjectParent.WorktopTexturePositionLeft = worktopOffsetRight + thickness;

                }
            }
            else
            {
                if (worktopType && idmObject.WorktopType == IDMWorktopObject.WorktopTypes.SideLeft)
                {
                    // With no right neighbour, the right offset is the repeat minus the length.
                    // This value goes negative when the worktop is longer than one repeat.
                    idmObjectParent.WorktopTexturePositionRight = tmpPosition - thickness;
                    worktopOffsetRight = tmpPosition - thickness;
                }
                else if (!worktopType && idmObject.WorktopType == IDMWorktopObject.WorktopTypes.Main)
                {
                    idmObjectParent.WorktopTexturePositionRight = tmpPosition - thickness;
                    worktopOffsetRight = tmpPosition - thickness;
                }
            }

            // The result is 0 when no branch matched, for example with a worktop type the selector
            // does not cover.
            return worktopOffsetRight;
        }


        /// <summary>
        /// Robot uses a slightly different method to calculate the CeilingFiller texture offsets, as the branding is set in a different way
        /// </summary>
        public IDMMaterialData SetCeilingFillerOffset(IDMObject idmObject, double width)
        {
            IDMCeilingFiller idmCeilingFiller = idmObject as IDMCeilingFiller;
            IDMObject idmCeilingFillerParent = idmObject;
            if (idmCeilingFiller == null)
            {
                if (idmObject.BaseType != IDMTypeKeys.KitchenCeilingfiller && idmObject.BaseType != IDMTypeKeys.KitchenCeilingfillerUnit && idmObject.BaseType != IDMTypeKeys.KitchenCeilingfillerCarcase)
                    return null;
                // The first ceiling filler child is taken; any later ones are ignored.
                foreach (IDMObject obj in idmObject.Children)
                {
                    idmCeilingFiller = obj as IDMCeilingFiller;
                    if (idmCeilingFiller != null)
                        break;
                }
            }
            else
            {
                idmCeilingFillerParent = idmCeilingFiller.Parent;
            }
            // Also catches a parent object that has no filler child, or a filler without a parent.
            if (idmCeilingFillerParent == null || idmCeilingFiller == null)
                return null;
            if (idmCeilingFillerParent.BaseType != IDMTypeKeys.KitchenCeilingfiller && idmCeilingFillerParent.BaseType != IDMTypeKeys.KitchenCeilingfillerUnit && idmCeilingFillerParent.BaseType != IDMTypeKeys.KitchenCeilingfillerCarcase)
                return null;

            // The material is fetched for the object passed in, which may be the filler or its
            // parent.
            IDMMaterialData idmMaterial = IDMMaterialBuilder.Instance.GetCeilingFillerMaterialData(idmObject);
            SetCeilingFillerOffset(idmCeilingFillerParent, idmMaterial, idmCeilingFiller, width);
            return idmMaterial;
        }

        /// <summary>
        /// Method, which sets the ceiling filler texture left and right offset
        ///
        /// For easier understanding, think of some ExtendedUnit (wall unit) *extends* a normal one (base/floor unit). Decide if you think of ExtendedUnit has CeilingFiller or normal unit
        /// 
        /// for extended unit:  width &gt; &gt; left  and for right &lt; 0 (smaller than 0)
        /// if width &lt; right -> width(size) is inside the texture
        /// if width &gt; right -> set offset to right and subtract it from overall width (width = width - right(=offset), because already used)
        /// if width &lt; left (!and! that means width is smaller than 0 (&lt; 0 )) -> texture offset is left - width
        /// if width &gt; left (and right negativ) -> use available texture left and after this normalize it via modulo -> x %= width (that will be the offset for the left one)
        /// 
        /// for base/floor unit: width &gt; &gt; right  and right is bigger than 0
        /// if width &lt; left -> left = left - width and right = left
        /// if width &gt; left -> right = left &amp; width = width - left
        /// if width &gt;width (=modulo) -> you may already have a next laminate on the left side -> width modulo is left offset and (width-width (new value)) is the right offset
        /// 
        /// !! I HATE THIS FUNCTION !!
        /// </summary>
        protected virtual void SetCeilingFillerOffset(IDMObject idmCeilingFillerParent, IDMMaterialData material, IDMCeilingFiller idmCeilingFiller, double width)
        {
            if (idmCeilingFillerParent == null)
                return;

            double turns = Math.Abs(material.TextureAllignment * 180 / Math.PI / 90);
            double tmpPosition = material.TextureWidth;
            if ((int)turns % 2 == 1 && turns - (int)turns < 1)
                tmpPosition = material.TextureHeight;

            IDMObject idmObjCeilingFillerLeft = idmCeilingFillerParent.GetConnectedCabinet(IDMTypeKeys.KitchenCeilingfiller, true);
            IDMObject idmObjCeilingFillerRight = idmCeilingFillerParent.GetConnectedCabinet(IDMTypeKeys.KitchenCeilingfiller, false);
            // A filler on the left side ignores its right neighbour, and one on the right side
            // ignores its left neighbour, so only the open side continues the pattern.
            if (idmCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Left)
                idmObjCeilingFillerRight = null;
            if (idmCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right)
                idmObjCeilingFillerLeft = null;
            if (idmObjCeilingFillerLeft != null)
            {
                if (idmObjCeilingFillerLeft.BaseType == IDMTypeKeys.KitchenCeilingfiller || idmObjCeilingFillerLeft.BaseType == IDMTypeKeys.KitchenCeilingfillerUnit || idmObjCeilingFillerLeft.BaseType == IDMTypeKeys.KitchenCeilingfillerCarcase)
                {
                    double leftPos = idmObjCeilingFillerLeft.CeilingFillerTexturePositionRight;
                    if (leftPos > tmpPosition)
                        leftPos -= tmpPosition;
                    idmCeilingFillerParent.CeilingFillerTexturePositionLeft = (tmpPosition - leftPos);
                    double normalizePosition = leftPos;
                    if (width < (tmpPosition - leftPos))
                        normalizePosition = leftPos + width;
                    else
                        normalizePosition = ((leftPos + width) % tmpPosition);
                    // A left-side filler keeps the parent's right position, because that side
                    // belongs to the neighbour the filler does not join.
                    if(idmCeilingFiller.LocationType != IDMCeilingFiller.CeilingFillerSideTypes.Left)
                        idmCeilingFillerParent.CeilingFillerTexturePositionRight = normalizePosition;
                    material.TextureOffset = normalizePosition;
                    return;
                }
            }
            if (idmObjCeilingFillerRight != null)
            {
                if (idmObjCeilingFillerRight.BaseType == IDMTypeKeys.KitchenCeilingfiller || idmObjCeilingFillerRight.BaseType == IDMTypeKeys.KitchenCeilingfillerUnit || idmObjCeilingFillerRight.BaseType == IDMTypeKeys.KitchenCeilingfillerCarcase)
                {
                    double rightPos = idmObjCeilingFillerRight.CeilingFillerTexturePositionLeft;
                    // normalization of value
                    idmCeilingFillerParent.CeilingFillerTexturePositionRight = tmpPosition - rightPos;
                    material.TextureOffset = tmpPosition - rightPos;
                    // A right-side filler leaves the parent's left position untouched.
                    if (idmCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right)
                        return;
                    if (width - material.TextureOffset > 0)
                        idmCeilingFillerParent.CeilingFillerTexturePositionLeft = ((width - material.TextureOffset) % tmpPosition);
                    else
                        idmCeilingFillerParent.CeilingFillerTexturePositionLeft = rightPos + width;
                    return;
                }
            }
            if (idmCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right)
            {
                // With no neighbour, a right-side filler ends on a repeat boundary. The value is
                // negative while the width is less than the repeat. Example: 400 - 1000 = -600.
                idmCeilingFillerParent.CeilingFillerTexturePositionRight = width - tmpPosition;
                material.TextureOffset = width - tmpPosition;
            }
            else if (idmCeilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Left)
            {
                idmCeilingFillerParent.CeilingFillerTexturePositionLeft = width % tmpPosition;
                material.TextureOffset = 0;
            }
            else
            {
                // With no neighbour and no side given, the pattern starts at the right edge at 0.
                idmCeilingFillerParent.CeilingFillerTexturePositionRight = 0; //because connected to the front plate
                idmCeilingFillerParent.CeilingFillerTexturePositionLeft = width % tmpPosition;
                material.TextureOffset = 0;
            }
        }

        /// <summary>
        /// Robot uses a slightly different method to calculate the RecessElement texture offsets, as the branding is set in a different way
        /// </summary>
        public IDMMaterialData SetRecessElementOffset(IDMObject idmObject, double width)
        {
            IDMRecessElementObject idmRecessElement = idmObject as IDMRecessElementObject;
            IDMObject idmRecessElementParent = idmObject;
            if (idmRecessElement == null)
            {
                // Only a carcase is searched for a recess child; a unit passed directly is
                // accepted only through its recess child.
                if (idmObject.BaseType != IDMTypeKeys.BaseCabinet)
                    return null;
                foreach (IDMObject obj in idmObject.Children)
                {
                    idmRecessElement = obj as IDMRecessElementObject;
                    if (idmRecessElement != null)
                        break;
                }
            }
            else
            {
                idmRecessElementParent = idmRecessElement.Parent;
            }
            if (idmRecessElementParent == null || idmRecessElement == null)
                return null;
            if (idmRecessElementParent.BaseType != IDMTypeKeys.BaseCabinet && idmRecessElementParent.BaseType != IDMTypeKeys.KitchenUnit)
                return null;

            // The recess material is the variation material of the parent, not of the recess
            // element.
            IDMMaterialData idmMaterial = IDMMaterialBuilder.Instance.GetVariationMaterial(idmRecessElementParent, IDMVariationTypes.RECESSELEMENT);
            IDMObject idmObjRecessElementLeft = idmRecessElementParent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, true);
            IDMObject idmObjRecessElementRight = idmRecessElementParent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, false);
            bool reverseLamination = ReverseLamination(idmMaterial);
            // This writes the right neighbour's left position before this element's own offsets
            // are computed. The order matters because the recursive step reads neighbour
            // positions.
            if(idmObjRecessElementRight != null) 
            {
                if(!reverseLamination)
                {
                    if(idmRecessElement.LocationType == IDMRecessElementObject.RecessElementTypes.Right || idmObjRecessElementLeft == null)
                    {
                        // Without reversed lamination, the right neighbour's left position is set
                        // to minus the width.
                        idmObjRecessElementRight.RecessElementTexturePositionLeft = -width;
                    }
                } else 
                {
                    if(idmRecessElement.LocationType == IDMRecessElementObject.RecessElementTypes.Right)
                    {
                        idmObjRecessElementRight.RecessElementTexturePositionLeft = width % idmMaterial.TextureWidth;
                    } else
                    {
                        // With reversed lamination, the right neighbour continues from this
                        // element's current left position plus the width, wrapped to the texture
                        // width (not the rotated repeat).
                        idmObjRecessElementRight.RecessElementTexturePositionLeft = (idmRecessElementParent.RecessElementTexturePositionLeft + width) % idmMaterial.TextureWidth;
                    }
                }
            }
            SetRecessElementOffset(idmRecessElementParent, idmMaterial, idmRecessElement, width);
            return idmMaterial;
        }

        /// <summary>
        /// Method, which sets the recess element texture left and right offset
        ///
        /// For easier understanding, think of some ExtendedUnit (wall unit) *extends* a normal one (base/floor unit). Decide if you think of ExtendedUnit has RecessElement or normal unit
        /// 
        /// for extended unit:  width &gt; &gt; left  and for right &lt; 0 (smaller than 0)
        /// if width &lt; right -> width(size) is inside the texture
        /// if width &gt; right -> set offset to right and subtract it from overall width (width = width - right(=offset), because already used)
        /// if width &lt; left (!and! that means width is smaller than 0 (&lt; 0 )) -> texture offset is left - width
        /// if width &gt; left (and right negativ) -> use available texture left and after this normalize it via modulo -> x %= width (that will be the offset for the left one)
        /// 
        /// for base/floor unit: width &gt; &gt; right  and right is bigger than 0
        /// if width &lt; left -> left = left - width and right = left
        /// if width &gt; left -> right = left &amp; width = width - left
        /// if width &gt; width (=modulo) -> you may already have a next laminate on the left side -> width modulo is left offset and (width-width (new value)) is the right offset
        /// 
        /// !! I HATE THIS FUNCTION !!
        /// </summary>
        protected virtual void SetRecessElementOffset(IDMObject idmRecessElementParent, IDMMaterialData material, IDMRecessElementObject idmRecessElement, double width)
        {
            if (idmRecessElementParent == null)
                return;

            double turns = Math.Abs(material.TextureAllignment * 180 / Math.PI / 90);
            double tmpPosition = material.TextureWidth;
            if ((int)turns % 2 == 1 && turns - (int)turns < 1)
                tmpPosition = material.TextureHeight;
            bool reverseLamination = ReverseLamination(material);

            IDMObject idmObjRecessElementLeft = idmRecessElementParent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, true);
            IDMObject idmObjRecessElementRight = idmRecessElementParent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, false);
            // As with ceiling fillers, a side placement cuts off the neighbour on the opposite
            // side.
            if (idmRecessElement.LocationType == IDMRecessElementObject.RecessElementTypes.Left)
                idmObjRecessElementRight = null;
            if (idmRecessElement.LocationType == IDMRecessElementObject.RecessElementTypes.Right)
                idmObjRecessElementLeft = null;
            if (idmObjRecessElementLeft != null)
            {
                if (idmObjRecessElementLeft.BaseType == IDMTypeKeys.BaseCabinet || idmObjRecessElementLeft.BaseType == IDMTypeKeys.KitchenUnit)
                {
                    double leftPos = idmObjRecessElementLeft.RecessElementTexturePositionRight;
                    // With reversed lamination, the pattern runs left to right. The left edge
                    // copies the neighbour's right edge, and the right edge adds the width modulo
                    // the repeat.
                    if(reverseLamination)
                    {
                        if(idmRecessElement.LocationType != IDMRecessElementObject.RecessElementTypes.Right)
                        {
                            idmRecessElementParent.RecessElementTexturePositionLeft = idmObjRecessElementLeft.RecessElementTexturePositionRight;
                            
                        }
                        if(idmRecessElement.LocationType != IDMRecessElementObject.RecessElementTypes.Left)
                        {
                            // When the location is RightSide, the left position used here is the
                            // parent's existing value, because it was not overwritten above.
                            idmRecessElementParent.RecessElementTexturePositionRight = (idmRecessElementParent.RecessElementTexturePositionLeft + width) % tmpPosition;
                        }
                        material.TextureOffset = idmRecessElementParent.RecessElementTexturePositionLeft;
                    } else
                    {
                        if (leftPos > tmpPosition)
                            leftPos -= tmpPosition;
                        idmRecessElementParent.RecessElementTexturePositionLeft = (tmpPosition - leftPos);
                        double normalizePosition = leftPos;
                        if (width < (tmpPosition - leftPos))
                            normalizePosition = leftPos + width;
                        else
                            normalizePosition = ((leftPos + width) % tmpPosition);
                        if (idmRecessElement.LocationType != IDMRecessElementObject.RecessElementTypes.Left)
                            idmRecessElementParent.RecessElementTexturePositionRight = normalizePosition;
                        material.TextureOffset = normalizePosition;
                    }
                    return;
                }
            }
            if (idmObjRecessElementRight != null)
            {
                if (idmObjRecessElementRight.BaseType == IDMTypeKeys.BaseCabinet || idmObjRecessElementRight.BaseType == IDMTypeKeys.KitchenUnit)
                {
                    double rightPos = idmObjRecessElementRight.RecessElementTexturePositionLeft;
                    if(reverseLamination)
                    {
                        idmRecessElementParent.RecessElementTexturePositionRight = idmObjRecessElementRight.RecessElementTexturePositionLeft;
                        if(idmRecessElement.LocationType != IDMRecessElementObject.RecessElementTypes.Right)
                        {
                            idmRecessElementParent.RecessElementTexturePositionLeft = idmObjRecessElementRight.RecessElementTexturePositionLeft - width;
                            // One wrap is enough while the width is under one repeat. Example:
                            // repeat 1000, neighbour left 200, width 500 gives -300 + 1000 = 700.
                            if(idmRecessElementParent.RecessElementTexturePositionLeft < 0)
                                idmRecessElementParent.RecessElementTexturePositionLeft += tmpPosition;
                            material.TextureOffset = idmRecessElementParent.RecessElementTexturePositionLeft;
                        }
                        else
                        {
                            // For a right-side element the offset is not wrapped and may be
                            // negative.
                            material.TextureOffset = idmRecessElementParent.RecessElementTexturePositionRight - width;
                        }
                    } else
                    {
                        // normalization of value
                        idmRecessElementParent.RecessElementTexturePositionRight = tmpPosition - rightPos;
                        // The modulo maps a neighbour left of 0 to offset 0 instead of a full
                        // repeat.
                        material.TextureOffset = (tmpPosition - rightPos) % tmpPosition;
                        if (idmRecessElement.LocationType == IDMRecessElementObject.RecessElementTypes.Right)
                            return;
                        if (width - material.TextureOffset > 0)
                            idmRecessElementParent.RecessElementTexturePositionLeft = ((width - material.TextureOffset) % tmpPosition);
                        else
                            idmRecessElementParent.RecessElementTexturePositionLeft = rightPos + width;
                    }
                    return;
                }
            }
            if (idmRecessElement.LocationType == IDMRecessElementObject.RecessElementTypes.Right)
            {
                if(reverseLamination)
                {
                    // Reversed lamination with no neighbour starts the pattern at the left edge;
                    // the right edge is the width modulo the repeat.
                    idmRecessElementParent.RecessElementTexturePositionRight = width % tmpPosition;
                    material.TextureOffset = 0;
                } else
                {
                    idmRecessElementParent.RecessElementTexturePositionRight = width - tmpPosition;
                    material.TextureOffset = width - tmpPosition;
                }
            }
            else if (idmRecessElement.LocationType == IDMRecessElementObject.RecessElementTypes.Left)
            {
                if(reverseLamination)
                {
                    // This is negative when the width is greater than the repeat, because it is
                    // not wrapped.
                    idmRecessElementParent.RecessElementTexturePositionLeft = tmpPosition - width;
                    material.TextureOffset = tmpPosition - width;
                } else
                {
                    idmRecessElementParent.RecessElementTexturePositionLeft = width % tmpPosition;
                    material.TextureOffset = 0;
                }
            }
            else
            {
                if(reverseLamination)
                {
                    idmRecessElementParent.RecessElementTexturePositionRight = width % tmpPosition;
                    idmRecessElementParent.RecessElementTexturePositionLeft = 0;
                    material.TextureOffset = 0;
                } else
                {
                    idmRecessElementParent.RecessElementTexturePositionRight = 0; //because connected to the front plate
                    idmRecessElementParent.RecessElementTexturePositionLeft = width % tmpPosition;
                    material.TextureOffset = 0;
                }
            }
        }

        /// <summary>
        /// True when the texture is turned by a half turn (180 or 540 degrees), so the laminate
        /// pattern runs from left to right instead of from right to left.
        /// </summary>
        protected bool ReverseLamination(IDMMaterialData material)
        {
            double turns = Math.Abs(material.TextureAllignment * 180 / Math.PI / 90);
            return (int)Math.Round(turns) % 4 == 2;
        }
        #region shape to shape checks


        /// <summary>
        /// Shape ids 1, 27, 20, 2 and 16 are the shared, non-unique shapes; every other id,
        /// including null or empty, counts as unique.
        /// </summary>
        public static bool IsUniqueWorktopShape(string shapeId)
        {
            if (shapeId == "1")
                return false;
            else if (shapeId == "27")
                return false;
            else if (shapeId == "20")
                return false;
            else if (shapeId == "2")
                return false;
            else if (shapeId == "16")
                return false;
            return true;
        }


        /// <summary>
        /// A unique worktop shape fits only an object with the same id. Any non-unique worktop
        /// shape fits any non-unique object shape.
        /// </summary>
        public static bool IsApplicableWorktop(string worktopShapeId, string objectShapeId)
        {
            bool worktopIsUnique = IsUniqueWorktopShape(worktopShapeId);
            //finde gleiche Schubladennummern
            if (worktopIsUnique && worktopShapeId == objectShapeId)
                return true;

            //finde zum Teil gleiche Schubladennummern
            if (!worktopIsUnique && !IsUniqueWorktopShape(objectShapeId))
                return true;

            return false;
        }
        #endregion
        #region bounding box functions

        /// <summary>
        /// The base shape has no side bounding box; callers must handle null unless a derived shape
        /// overrides this.
        /// </summary>
        virtual public BoundingBox GetBoundingBoxOfLeftOrRightSide(IDMObject idmObject, Matrix4D transform, bool right)
        {
            return null;
        }
        #endregion
        #region IDM Shape helper

        /// <summary>
        /// Enhanced version of the normal ParseDivisionPattern (as it has one additional empty division) -> this one has none. May not be used on legacy projects/previews.
        /// </summary>
        public static List<IdmDivision> ParseFrontDivisions(string divisionPattern, char separator = 'Z')
        {
            return IDMFrontDivisionParser.ParseDivisionPattern(divisionPattern, separator);
        }

        #endregion
    }
}
