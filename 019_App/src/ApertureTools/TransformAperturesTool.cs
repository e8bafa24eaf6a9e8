/*
 * Two editing tools built on the framework's transform tool. TransformApertureTool edits an
 * aperture through an ApertureOnFloor prototype. OnActivate builds the prototype and its editable
 * shape, picks free or standard transformation and switches off hot points on cornered sides.
 * While dragging, ShiftObject keeps movement on the aperture's axis and GetCollisionMap supplies
 * the owner's outline, and OnAccept writes the shape back through TransformApplier.
 * TransformChainLightOnFaceTool edits a light that belongs to a container together with that
 * container's other lights on the same face: ChainLight records hold working positions that
 * OnUpdate moves by one shared delta, and OnAccept applies them. Its chain state is set in
 * OnActivate and cleared in OnDeactivate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Framework.UI.Graphics;
using Priteza.Datamodel.DraftElements;
using DralaVan;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Architect;

namespace ApertureTools
{
    /// <summary>
    /// Инструмент трансформации окон
    /// </summary>
    public class TransformApertureTool : Priteza.Framework.UI.Tools.Transform.TransformObjectTool
    {
        /// <summary>
        ///Исходный проем (прототип для трансформации)
        /// </summary>
        protected ApertureOnFloor FloorAperture
        {
            get
            {
                // The as-cast yields null when OriginalObject holds anything other than an
                // ApertureOnFloor, which is why EnableMove checks for null. The setter stores into
                // OriginalObject, so the base tool and this property always refer to the same
                // prototype.
                return OriginalObject as ApertureOnFloor;
            }
            set
            {
                OriginalObject = value;
            }
        }

        #region InternalDescription

        /// <summary>
        /// Внутренное описание инструмента (для профилирования)
        /// </summary>
        public override string InternalDescription
        {
            get
            {
                return "Transform Aperture Tool";
            }
        }

        #endregion

        #region CanActivate

        /// <summary>
        /// Инструмент МОЖЕТ активироваться только при наличии выбраного проема
        /// </summary>
        public override bool CanActivate
        {
            get
            {
                // The aperture comes from the global current selection, not from the prototype,
                // because the prototype does not exist until OnActivate runs.
                var aperture = Get.CurAperture;
                if (aperture == null) return false;

                //Запрет работы с проемами в крышах
                if (aperture.Owner is RoofDormer) return false;
                // Floor openings are refused only when their owner is a RoomFloor; other opening
                // types in a floor pass this check.
                if (aperture.Type == ApertureTypes.RoomFloorOpening && aperture.Owner is RoomFloor) return false;

                // An arc-shaped face on either side blocks activation; each face is checked on its
                // own, and a null face does not block.
                if (aperture.BackAperturableFace != null && aperture.BackAperturableFace.Shape is Arc2D) return false;
                if (aperture.FrontAperturableFace != null && aperture.FrontAperturableFace.Shape is Arc2D) return false;

                return true;
            }
        }
        #endregion

        #region EnableChangeLocationY

        /// <summary>
        /// Разрешена ли модификация высоты окна
        /// </summary>
        public override bool EnableChangeLocationY
        {
            get
            {
                // Read from the prototype on every call, so it needs OnActivate to have set
                // FloorAperture first.
                return FloorAperture.Aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Vertical;
            }
        }

        #endregion



        /// <summary>
        /// Включить возможность свободного трансформирования
        /// </summary>
        protected override bool EnableFreeTransformation
        {
            get
            {
                var aperture = FloorAperture.Aperture;

                // isVertical is cached in OnActivate before this property is first read there, so
                // the order of those two steps matters. Non-vertical apertures always use standard
                // transformation.
                if (!isVertical) return false;

                // Only FreeHollow and Hole apertures can be freely reshaped. The back half is
                // checked in preference to the front half, and a half that contains a cubic curve
                // rules free mode out. With neither half present the result is false.
                if (aperture is FreeHollow || aperture is Priteza.Datamodel.Architect.Apertures.Hole)
                {
                    if (aperture.BackHalf != null)
                    {
                        return !aperture.BackHalf.ContainsCubicCurve();
                    }
                    else if (aperture.FrontHalf != null)
                    {
                        return !aperture.FrontHalf.ContainsCubicCurve();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Толщина преобразованного объекта
        /// </summary>
        protected override Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness TransformedObjectLineThickness
        {
            get
            {
                // The null-conditional makes a missing back face fall through to the default line
                // type; only a RoofBevel construction behind the aperture forces Thick.
                if (FloorAperture.Aperture.BackAperturableFace?.Construction is RoofBevel) return Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials.LineThickness.Thick;
                return LineDrawingHelper.Instance.GetDefaultApertureLineType();
            }
        }




        /// <summary>
        /// Отключить возможность вращения элемента
        /// </summary>
        public override bool EnableRotate
        {
            get { return false; }
        }

        /// <summary>
        /// Обратная отрисовка размерных линий
        /// </summary>
        protected override bool ReverseDistanceDimensions
        {
            // Distance dimensions are reversed exactly when the height cannot be changed, that is,
            // when the base plane is not vertical.
            get { return !EnableChangeLocationY; }
        }

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="e"></param>
        public TransformApertureTool(Priteza.Framework.UI.Tools.PritezaToolManager toolManager) : base(toolManager)
        {
        }

        #endregion

        #region OnActivate

        /// <summary>
        /// Инициализация прототипа трансформации
        /// </summary>
        protected override void OnActivate()
        {
            // No null check here: activation relies on CanActivate having confirmed that a current
            // aperture exists.
            var aperture = Get.CurAperture;

            // Goes through the FloorAperture setter, so the new prototype becomes the base tool's
            // OriginalObject.
            FloorAperture = new ApertureOnFloor(aperture);

            if (aperture.EnabledLeftCorner || aperture.EnabledRightCorner)
            {
                // For an aperture with either corner enabled, the aperture's own width is copied
                // onto the prototype explicitly.
                FloorAperture.Width = aperture.Width;
            }

            //Подписываемся на событие смены текущего окна
            Get.CurLevel.Apertures.SubscribeOnCurrentChange(View.OnBeforeChangeCurrentObject);

            // The base tool edits this light copy, not the aperture; changes reach the model only
            // in OnAccept.
            EditableShape = Priteza.Framework.UI.Tools.Transform.LightConstruction.From(FloorAperture);


            // Must precede the next line, because EnableFreeTransformation returns false whenever
            // isVertical is still false.
            isVertical = aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Vertical;

            bool enableFreeTransformation = EnableFreeTransformation;

            if (enableFreeTransformation)
            {
                // In free mode the default faces are replaced by one face per side of the current
                // half, each carrying its side index. The faces are then shifted by (-X, -Y) of
                // the half's bounds: with bounds starting at (1200, 300) the shift is (-1200,
                // -300), so positions become relative to the bounds corner.
                var wallBounds = aperture.CurrentHalf.Shape.GetBounds();
                this.EditableShape.Faces.Clear();
                for (var index = 0; index < aperture.CurrentHalf.Sides.Count; index++)
                {
                    this.EditableShape.Faces.Add(new Priteza.Framework.UI.Tools.Transform.LightFace(aperture.CurrentHalf.Sides[index], index));
                }
                this.EditableShape.ShiftFaces(new Vector2D(-wallBounds.X, -wallBounds.Y));
            }

            // The operation type is set before base.OnActivate so that the base activation runs in
            // the chosen mode.
            SetOperationTypeForInternalUse(enableFreeTransformation ? Priteza.Framework.UI.Tools.Transform.TransformTypes.Free : Priteza.Framework.UI.Tools.Transform.TransformTypes.Standard);

            base.OnActivate();

            // HotPoints are read only after base.OnActivate. For non-vertical apertures the base
            // line runs through hot points 1 and 3; vertical ones keep it null.
            baseLine = isVertical ? null : new Line2D(HotPoints.HotPoints[1].Point, HotPoints.HotPoints[3].Point);


            //Отключаем горячие точки
            if (aperture.EnabledRightCorner) HotPoints.HotPoints[1].Enabled = false;
            // With the line above, this switches off the hot point on each cornered side: a right
            // corner disables point 1 and a left corner disables point 3. EnableMove also blocks
            // moving while either corner is on.
            if (aperture.EnabledLeftCorner) HotPoints.HotPoints[3].Enabled = false;

            // The EnableMove aspect of the aperture is invalidated on activation and again in
            // OnDeactivate, so listeners re-read it at both ends of an edit.
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(FloorAperture.Aperture, Priteza.Framework.ModuleCommunications.ChangeAspect.EnableMove);

        }

        #endregion

        #region OnAccept

        /// <summary>
        /// Инициализация акцепта
        /// </summary>
        protected override void OnAccept()
        {
            // The base accept runs first, then the geometry is written back.
            // EnableFreeTransformation is evaluated again here rather than cached. Free mode
            // replaces the aperture's current half with the edited shape; standard mode only
            // updates the aperture from the shape's transform location.
            base.OnAccept();

            if (EnableFreeTransformation)
            {
                TransformApplier.ReplaceByObject(FloorAperture.Aperture.CurrentHalf, this.EditableShape);

            }
            else
            {
                TransformApplier.UpdateFromTransformLocation(this.EditableShape);
            }

        }

        #endregion

        #region OnDeactivate

        /// <summary>
        /// Завершение работы инструмента
        /// </summary>
        protected override void OnDeactivate()
        {
            // Mirrors OnActivate: the same view handler is unsubscribed from the current level's
            // aperture list.
            base.OnDeactivate();

            //Отписываемся от смены текущего окна
            Get.CurLevel.Apertures.IgnoreOnCurrentChange(View.OnBeforeChangeCurrentObject);

            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(FloorAperture.Aperture, Priteza.Framework.ModuleCommunications.ChangeAspect.EnableMove);

        }

        #endregion

        #region OnUpdate

        /// <summary>
        /// Обработка обновления экрана
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            // A hard invalidate follows every base update, so the view is redrawn on each change
            // of the edited shape.
            View.HardInvalidate();
        }

        #endregion

        #region GetCollisionMap

        protected Line2D BaseLine
        {
            get
            {
                // Null for vertical apertures; otherwise the line through hot points 1 and 3
                // captured at activation.
                return baseLine;
            }
        }

        /// <summary>
        /// Cached orientation of the aperture's base plane, set in OnActivate and read by
        /// EnableFreeTransformation and UserMountingHeight.
        /// </summary>
        bool isVertical;

        /// <summary>
        /// The same list instance is returned on every call. All three points have 0 as their first
        /// coordinate and 0, 0.5 and 1 as their second.
        /// </summary>
        readonly List<SnapHotPoint> snapHotPoints = new List<SnapHotPoint>()
        {
            new SnapHotPoint(0f,0f),
            new SnapHotPoint(0f,0.5f),
            new SnapHotPoint(0f,1f)
        };

        /// <summary>
        /// Позиции положения магнитных точек
        /// </summary>
        protected override List<SnapHotPoint> SnapHotPointsPositions
        {
            get { return snapHotPoints; }
        }


        /// <summary>
        /// Two snap lines, one from (0,0) to (0,1) and one from (1,0) to (1,1), shared across calls
        /// like the snap points.
        /// </summary>
        readonly List<SnapLine> snapLines = new List<SnapLine>()
        {
            new SnapLine(0,0,0,1),
            new SnapLine(1,0,1,1)
        };


        /// <summary>
        /// Позиции положения магнитных линий
        /// </summary>
        protected override List<SnapLine> SnapLinesPositions
        {
            get { return snapLines; }
        }

        /// <summary>
        /// Backing field of BaseLine; assigned only in OnActivate.
        /// </summary>
        Line2D baseLine;

        /// <summary>
        /// Получить стены, по отношению к которым осуществляется смещение объекта 
        /// </summary>
        /// <returns></returns>
        protected override Area GetCollisionMap()
        {
            // The owner's type chooses the outline. Walls and murals give their ground shape, and
            // a roof bevel gives its own ground shape with its wall's shape added. Floors and
            // ceilings give their main region's area, and any other owner gives null.
            IAperturable aperturable = FloorAperture.Aperture.Owner;


            if (aperturable is Wall) return ((Wall)aperturable).GetShapeOnGround();
            if (aperturable is Priteza.Datamodel.Architect.Murals.Mural) return ((Priteza.Datamodel.Architect.Murals.Mural)aperturable).GetShapeOnGround();
            if (aperturable is RoofBevel)
            {
                var area = ((RoofBevel)aperturable).GetShapeOnGround();
                area.Add(((RoofBevel)aperturable).Wall.GetShapeOnGround());
                return area;
            }

            if (aperturable is RoomFloor || aperturable is RoomCeil)
            {
                // The cast to Surface gives both branches of the conditional one type, so
                // MainRegion can be read from either.
                var region = (aperturable is RoomFloor ? (Surface)((RoomFloor)aperturable).Surface : ((RoomCeil)aperturable).Surface).MainRegion;
                // The full area is preferred; the plain area is used only when FullArea is null.
                return region.FullArea ?? region.Area;
            }

            return null;
        }

        /// <summary>
        /// Исключить отрисовку определенных сущностей
        /// </summary>
        protected override bool DrawSnapEntities
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region ShiftObject

        /// <summary>
        /// Смещене объекта
        /// </summary>
        /// <param name="shift">Смещение</param>
        protected override void ShiftObject(Priteza.Geom3D.Vector3D shift)
        {
            // Movement is refused when there is no prototype or aperture, or when a corner is
            // enabled (see EnableMove).
            if (!EnableMove) return;

            // The movement axis runs through hot points 1 and 3, the same pair used for baseLine.
            Line2D ortX = new Line2D(HotPoints.HotPoints[1].Point, HotPoints.HotPoints[3].Point);

            var c = ortX.GetCenterPoint();

            // The drag is projected onto the axis: the point c+shift is projected onto ortX and c
            // is subtracted, so only the component along the axis is kept. With a horizontal axis,
            // a shift of (100, 40) becomes (100, 0); the Z of the shift is ignored.
            Point2D byPoint = c + new Vector2D(shift.X, shift.Y);

            Vector2D modifiedShift = ortX.GetProjection(byPoint) - c;

            // The shift is in world coordinates, so it is mapped through the inverse of the
            // shape's current matrix before being added to the shape's Location.
            var localMatrix = this.EditableShape.GetCurrentMatrix();
            this.EditableShape.Location += localMatrix.Inverse.Transform(modifiedShift);
        }

        #endregion

        #region CheckCorrect

        /// <summary>
        /// Проверить корректность геометрии объекта
        /// </summary>
        /// <returns></returns>
        protected override bool CheckCorrect()
        {
            //Если не получается определить удлинить размер, то возвращаем как было
            if (
                EnableResize
                &&
                this.TransformType == Priteza.Framework.UI.Tools.Transform.TransformTypes.Standard
                &&
                Get.CurAperture != null
                &&
                this.EditableShape.Width < Get.CurAperture.MinSize
                ) return false;

            // Only reached when the width check above passes. In standard mode with resizing on
            // and a current aperture, a width below MinSize is rejected before the base checks
            // run: with MinSize 300, a width of 250 returns false.
            return base.CheckCorrect();
        }

        #endregion

        #region MinSideSize

        /// <summary>
        /// Минимальный размер стороны
        /// </summary>
        protected override double MinSideSize
        {
            // Whenever there is a current aperture, its MinSize replaces the base minimum side
            // size; otherwise the base value stands.
            get
            {
                // если модификация для выбранного окна (в случае использования неправильного типа инструмента), то заменяем минимальную толщину на толщину окна
                if (Get.CurAperture != null)
                    return Get.CurAperture.MinSize;

                return base.MinSideSize;
            }
        }

        #endregion

        #region GetAdditionalDimensions

        /// <summary>
        /// Получить дополнительные размеры, относящиеся к инструменту
        /// </summary>
        /// <returns></returns>
        protected override List<SimpleDimension> GetAdditionalDimensions()
        {
            ApertureOnFloor aperture = FloorAperture;
            if (aperture != null && this.EditableShape != null)
            {
                // The shape's X direction in world space, with the shape's own rotation undone.
                // Angle is in degrees, so 90 becomes a rotation of -π/2; a NaN angle leaves the
                // direction as is.
                Vector2D ortX = this.EditableShape.Matrix.Transform(Vector2D.OrtX);
                if (!double.IsNaN(this.EditableShape.Angle)) ortX = ortX.Rotate(-this.EditableShape.Angle * Math.PI / 180.0);

                List<Segment2D> probeRays = new List<Segment2D>();

                var localMatrix = this.EditableShape.Matrix;
                // The negated normal points across the aperture toward its thickness side; it
                // offsets the second pair of rays.
                var normal = -ortX.Normal();

                var worldLocaton = localMatrix.Transform(Point2D.Zero);

                // Four rays, each a start point and a vector of length 5000 along ortX. The first
                // two start at the left end (pointing outward along -ortX) and the right end
                // (location + width·ortX, pointing along +ortX). The next two repeat them shifted
                // by the thickness along the normal.
                probeRays.Add(new Segment2D(worldLocaton, -5000 * ortX));
                probeRays.Add(new Segment2D(worldLocaton + ModifiedObjectWidth * ortX, 5000 * ortX));

                probeRays.Add(new Segment2D(worldLocaton + ModifiedObjectThickness * normal, -5000 * ortX));
                probeRays.Add(new Segment2D(worldLocaton + ModifiedObjectWidth * ortX + ModifiedObjectThickness * normal, 5000 * ortX));

                // The back face decides which dimension builder overload is used; without one, the
                // bare ortX direction is passed.
                var backFace = aperture.Aperture.BackAperturableFace;

                if (backFace != null)
                {
                    // A one-sided aperture whose back face belongs to a Mural uses the overload
                    // that takes the face's global direction and an offset of minus the thickness.
                    // The aperture itself is the only item of the object list in every branch.
                    if (aperture.Aperture != null && aperture.Aperture.IsOnesided && backFace.Construction is Priteza.Datamodel.Architect.Murals.Mural)
                    {
                        return Priteza.Framework.DraftElements.AssociatedModeShells.DimensionsBuilder.CreateDimensionsToNearestObjects(
                            probeRays,
                            backFace.GlobalDirection,
                            backFace,
                            ModifiedObjectHeight,
                            ModifiedObjectMountingHeight,
                            false,
                            new List<AbstractChild>() { aperture.Aperture },
                            true,
                            false,
                            true,
                            -ModifiedObjectThickness);
                    }
                    else
                    {
                        return Priteza.Framework.DraftElements.AssociatedModeShells.DimensionsBuilder.CreateDimensionsToNearestObjects(
                            probeRays,
                            backFace,
                            ModifiedObjectHeight,
                            ModifiedObjectMountingHeight,
                            false,
                            new List<AbstractChild>() { aperture.Aperture },
                            true,
                            false,
                            true);
                    }

                }

                return Priteza.Framework.DraftElements.AssociatedModeShells.DimensionsBuilder.CreateDimensionsToNearestObjects(
                     probeRays,
                     ortX,
                     ModifiedObjectHeight,
                     ModifiedObjectMountingHeight,
                     false,
                     new List<AbstractChild>() { aperture.Aperture },
                     true,
                     false,
                     true);
            }
            else
            {
                // With no prototype or no editable shape there is nothing to measure, so an empty
                // list is returned rather than null.
                return new List<SimpleDimension>();
            }
        }

        #endregion

        #region EnableMove

        /// <summary>
        /// Включена ли возможность перемещения проема
        /// </summary>
        protected override bool EnableMove
        {
            get
            {
                // Needed because the tool may be queried before OnActivate has created the
                // prototype.
                if (FloorAperture == null) return false;//случай, когда инструмент активировался без сформированного прототипа объекта
                if (FloorAperture.Aperture == null) return false;
                // An aperture with either corner enabled cannot be moved; this also makes
                // ShiftObject return at once.
                if (FloorAperture.Aperture.EnabledLeftCorner || FloorAperture.Aperture.EnabledRightCorner) return false;

                return base.EnableMove;
            }
        }

        #endregion

        #region MountingHeight

        /// <summary>
        /// Высота монтажа проема
        /// Для вертикальных проемов производится изменение координаты Y проема
        /// Для остальных проемов производится изменение высоты монтажа
        /// </summary>
        public override double UserMountingHeight
        {
            get
            {
                // For vertical apertures the mounting height is the shape's Y location; otherwise
                // the base mounting height is used. The getter and the setter branch on the same
                // cached isVertical, so they always agree.
                if (isVertical)
                {
                    return ModifiedObjectUserLocationY;
                }
                else
                {
                    return base.UserMountingHeight;
                }
            }
            set
            {
                if (isVertical)
                {
                    ModifiedObjectUserLocationY = value;
                }
                else
                {
                    base.UserMountingHeight = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Получить сдвиг для размерной линии горизонтального расстояния для инструмента модификации объектов
        /// </summary>
        /// <param name="ortX"></param>
        /// <returns></returns>
        protected override Vector2D GetDimensionShiftForDistanceX(Vector2D ortX)
        {
            // получение стороны окна (бэк-сайд предпочтительнее фронт-сайда)
            ConstructionFace face = FloorAperture.Aperture?.BackAperturableFace ?? FloorAperture.Aperture?.FrontAperturableFace;

            // если окно в стене
            WallFace wallFace = face as WallFace;

            // толщина для сдвига размерной линии
            double thickness = ((wallFace != null ? wallFace.Construction.Thickness : (FloorAperture.Aperture != null && FloorAperture.Aperture.IsOnesided == true ? 2 : 1) * this.EditableShape.Thickness) - this.EditableShape.Thickness) + 80;

            // перпендикуляр
            Vector2D normal = -ortX.Normal();

            // reverse
            bool reverseDistance = ReverseDistanceDimensions;
            // The reversal from ReverseDistanceDimensions is cancelled for a one-sided aperture
            // that is not in a wall.
            if (reverseDistance == true && FloorAperture.Aperture != null && FloorAperture.Aperture.IsOnesided == true && wallFace == null)
            {
                reverseDistance = false;
            }
            // The result is the normal, possibly flipped, times the thickness computed above:
            // (wall thickness, or shape thickness ×2 for one-sided and ×1 otherwise) minus shape
            // thickness, plus 80. A wall 250 thick with a shape 100 thick gives 230; a one-sided
            // aperture outside a wall with thickness 100 gives 180; a two-sided one gives 80.
            normal = reverseDistance == true ? normal * -1 : normal;

            // возврат результата
            return normal * thickness;
        }
    }


    /// <summary>
    /// Класс инструмента редактирования светильников в шторке
    /// </summary>
    public partial class TransformChainLightOnFaceTool : TransformLightOnFaceTool
    {
        #region InternalDescription

        /// <summary>
        /// Внутренное описание инструмента (для профилирования)
        /// </summary>
        public override string InternalDescription
        {
            get
            {
                return "Transform Chain Light On Face Tool";
            }
        }

        #endregion

        #region GetActiveLightOnFace

        /// <summary>
        /// Активный светильник
        /// </summary>
        protected override Priteza.Framework.UI.Auxiliary.LightOnFace GetActiveLightOnFace()
        {
            // Before a chain is built, or after deactivation, lightIndex is -1 and the base light
            // is used; otherwise the ChainLight at lightIndex is the active light. OnActivate
            // reads the base method directly for this reason.
            if (lightIndex < 0)
                return base.GetActiveLightOnFace();

            return lights[lightIndex].LightOnFace;
        }

        #endregion

        #region lightIndex

        /// <summary>
        /// Индекс активного светильника
        /// </summary>
        int lightIndex = -1;

        #endregion

        #region MakeSameSpace

        /// <summary>
        /// Позиционирование светильников с равными промежутками
        /// </summary>
        bool makeSameSpace = true;

        #endregion

        #region OnMouseMove

        /// <summary>
        /// Действие при движении мыши
        /// </summary>
        /// <returns></returns>
        protected override bool OnMouseMove()
        {
            // A single light is handled entirely by the base tool.
            if (IsSingleLight)
            {
                return base.OnMouseMove();
            }
            else
            {

                // When the active zone is a straight line, every chain light and the shape are
                // moved by the mouse move direction, and then OnUpdate runs. The base handler runs
                // afterwards in both cases.
                if (ActiveZone is StreightLine2D)
                {
                    var delta = ToolEventArgs.MoveDirection;

                    for (int i = 0; i < lights.Count; i++)
                    {
                        lights[i].Location += delta;
                    }

                    this.EditableShape.Location += delta;

                    OnUpdate();
                }
                return base.OnMouseMove();
            }
        }

        #endregion

        #region IsEdgeLight

        /// <summary>
        /// Является ли активный светильник крайним в массиве
        /// </summary>
        bool IsEdgeLight
        {
            get
            {
                // True for index 0 or Count-1; in a two-light chain both lights are edge lights.
                return lightIndex == 0 || lightIndex == lights.Count - 1;
            }
        }

        #endregion

        #region ObjectCheckZone

        /// <summary>
        /// Находится ли курсор над объектом или над любым светильником массива
        /// </summary>
        protected override bool ObjectCheckZone
        {
            get
            {
                // Hits on the edited shape itself are handled by the base; otherwise the cursor is
                // tested against every chain light except the active one.
                if (IsSingleLight)
                    return base.ObjectCheckZone;

                if (base.ObjectCheckZone)
                    return true;

                var points = new List<Point2D>();
                for (int i = 0; i < lights.Count; i++)
                {
                    if (i != lightIndex)
                    {
                        points.Add(lights[i].Location);
                    }
                }

                // Width and thickness are divided by the view scale factor before the hit test: a
                // width of 600 at scale 2 gives 300.
                double scale = this.GetViewScaleFactor();
                return TransformChainLightTool.HitsChainLight(OriginalCursorPosition, this.EditableShape.Width / scale, this.EditableShape.Thickness / scale, points);
            }
        }

        #endregion

        #region ApplyLightShift

        /// <summary>
        /// Перенести светильник в его новое местоположение
        /// </summary>
        /// <param name="index">Индекс светильника</param>
        /// <returns>Смещение светильника</returns>
        Vector2D ApplyLightShift(int index)
        {
            // The shift runs from the light's current on-face location to its working chain
            // location.
            var lightOnFace = lights[index].LightOnFace;
            var shift = new Vector2D(lightOnFace.Location, lights[index].Location);

            // For room-object chains whose light is a RoomObjectLight, the room object's global
            // connector is moved instead, by the 2D shift with Z = 0. Any other light has its
            // on-face location moved.
            if (lightType == Priteza.Datamodel.Architect.Lights.LightTypes.RoomObject)
            {
                var roomObjectLight = lightOnFace.Light as Priteza.Datamodel.Architect.Lights.RoomObjectLight;
                if (roomObjectLight != null)
                {
                    roomObjectLight.RoomObject.GlobalConnector.Location += new Priteza.Geom3D.Vector3D(shift, 0);
                }
                else
                {
                    lightOnFace.Location += shift;
                }
            }
            else
            {
                lightOnFace.Location += shift;
            }

            // The shift is returned to the caller; OnAccept does not use it.
            return shift;
        }

        #endregion

        #region ProcessDeleteKey

        /// <summary>
        /// Инициализация события нажатия клавиши Delete
        /// </summary>
        /// <returns></returns>
        public override bool HandlesDeleteKeyItself
        {
            get
            {
                // Only in chain mode does the tool take Delete itself; a single light leaves it to
                // the default handling.
                return !IsSingleLight;
            }
        }


        /// <summary>
        /// Обработка процесса нажатия на клавишу Delete
        /// </summary>
        /// <returns></returns>
        protected override bool ProcessDeleteKey()
        {
            // With more than two lights, only the active light is removed after an undo state is
            // stored, and light 0 becomes active. Deleting from three lights leaves two, and
            // re-spacing then changes nothing because there are no inner lights. With two or fewer
            // lights, edit mode is cancelled and the whole current object is deleted.
            if (lights.Count > 2)
            {
                //Сохраняем состояние
                StoreState(DralaVan.CommandsStrings.REMOVE_LIGTH);

                //Удаляем выбранный светильник
                lights.RemoveAt(lightIndex);

                //Инициализируем новый прототип трансформации
                this.ChangeActiveLight(0);

                if (makeSameSpace)
                {
                    //Вычисляем позиции радиатаров с равным проомежутком
                    MakeCorrected();
                }
            }
            else
            {
                //Прерываем режим редактирования
                Manager.CancelEditMode(false);
                //Переключаемся в режим selector
                Get.UIManager.SetDefaultToolType();
                //Удаляем объект
                ToolNavigation.DeleteCurrentObject();
            }

            // Reports the key as handled on both paths.
            return true;
        }

        #endregion

        #region OnDeactivate

        /// <summary>
        /// Обработка события деактивации активного инструмента
        /// </summary>
        protected override void OnDeactivate()
        {
            //Светильник, который отображается в инструменте изначально
            LightOnFaceObject = initialLight;

            // The initial light is put back as LightOnFaceObject before the base deactivation, so
            // the base finishes on the light the tool started with. Afterwards all chain state is
            // cleared and lightIndex returns to -1, so a later activation builds the chain from
            // scratch.
            base.OnDeactivate();

            LightOnFaceObject = null;
            lightContainer = null;
            MoveDirection = Vector2D.NaN;
            lights = null;
            initialLight = null;
            lightIndex = -1;

            #region Удаление зоны движения

            movingZone = null;

            #endregion
        }

        #endregion

        #region GetAdditionalDimensions

        protected override List<SimpleDimension> GetAdditionalDimensions()
        {
            var result = new List<SimpleDimension>();
            // Chain gap dimensions come first, one per pair of neighbours; a single light
            // contributes none.
            result.AddRange(GetChainDimensions());

            // Start point is the shape's user location for a single light, otherwise the first
            // chain light. For (1200, 800), the two dimensions run to (0, 800) and to (1200, 0).
            var startPoint = IsSingleLight ? EditableShape.UserLocation : lights[0].Location;

            result.Add(new SimpleDimension(new AssociatedMode(), startPoint, new Point2D(0, startPoint.Y)));
            result.Add(new SimpleDimension(new AssociatedMode(), startPoint, new Point2D(startPoint.X, 0)));

            return result;
        }

        #endregion

        #region Draw

        /// <summary>
        /// Реализация режима прорисовки
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphic2D g)
        {
            // The other chain lights are drawn before the base draw, so the edited shape is
            // painted over them.
            if (!IsSingleLight)
            {
                DrawLightsWithIcons(g);
            }

            base.Draw(g);
        }

        /// <summary>
        /// Отрисовать светильники с иконками
        /// </summary>
        /// <param name="g"></param>
        void DrawLightsWithIcons(Graphic2D g)
        {
            
            // The lights list is null after OnDeactivate and in single mode.
            if(lights == null) { return; }

            var vg = (PritezaGraphic2D)g;
            for (int i = 0; i < lights.Count; i++)
            {
                // The active light is skipped here; only the other lights are drawn by this loop,
                // at their working locations and angles.
                if (lightIndex != i)
                {
                    var light = lights[i];
                    LevelGraphic2D.DrawLightWithIcon(vg, light.LightOnFace.Light, light.Location, light.LightOnFace.Light.Color, true, Priteza.Framework.Skin.ColorSchema.LevelGraphic.LightColor, 1f, light.Angle);
                }
            }
        }
        #endregion

        #region fields

        // направление движения
        Vector2D MoveDirection = Vector2D.NaN;


        // прямая трансформации
        Line2D movingZone = null;

        // лист светильников
        List<ChainLight> lights = null;

        // светильник, который отображается в инструменте изначально
        Priteza.Framework.UI.Auxiliary.LightOnFace initialLight = null;

        // контейнер светильников
        Priteza.Datamodel.Architect.Lights.LightContainers.LightContainer lightContainer = null;

        // тип светильников
        Priteza.Datamodel.Architect.Lights.LightTypes lightType;

        // контекстное меню
        ToolStripItem[] customMenuItems = null;
        /// <summary>
        /// Menu items are rebuilt each time GetCustomContextMenu runs; the check state of the
        /// same-space item feeds makeSameSpace.
        /// </summary>
        ToolStripMenuItem m_menuItemMakeSameSpace = null;
        ToolStripMenuItem m_menuItemAddLight = null;
        ToolStripMenuItem m_menuItemDeleteLight = null;

        /// <summary>
        /// Ссылка на начальное местоположение светильника в исходном положении
        /// </summary>
        Point2D StartLightLocation { get { return lights?[0].Location ?? Point2D.Zero; } }

        /// <summary>
        /// Ссылка на конечное местоположение светильника в исходном положении
        /// </summary>
        Point2D EndLightLocation { get { return lights?[lights.Count - 1].Location ?? Point2D.Zero; } }


        /// <summary>
        /// Set in OnActivate; when true, each chain override here defers to the base tool.
        /// </summary>
        bool IsSingleLight { get; set; }

        /// <summary>
        /// Направления для движения не определено
        /// </summary>
        bool MoveDirectionIsUndefined { get { return Math.Abs(MoveDirection.X) < 0.01 && Math.Abs(MoveDirection.Y) < 0.01; } }

        /// <summary>
        /// Standard dimensions are off and distances are on, so GetAdditionalDimensions supplies
        /// the chain and axis dimensions.
        /// </summary>
        protected override bool EnableDrawStandardDimensions
        {
            get
            {
                return false;
            }
        }

        protected override bool EnableDrawDistances
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="e"></param>
        public TransformChainLightOnFaceTool(Priteza.Framework.UI.Tools.PritezaToolManager toolManager) : base(toolManager)
        {
            
        }

        #endregion

        #region OnObjectDrag

        /// <summary>
        /// Событие, срабатывающее при перетаскивании объекта
        /// </summary>
        /// <returns></returns>
        protected override void OnUpdate()
        {
            // The delta runs from the active light's working location to the shape's user
            // location. The active light always takes it, and a non-zero delta moves every other
            // light by the same amount, keeping the gaps. An active light at (1000, 500) with the
            // shape at (1100, 500) gives a delta of (100, 0) for all lights.
            if (lightIndex >= 0)
            {
                var delta = new Vector2D(lights[lightIndex].Location, EditableShape.UserLocation);

                lights[lightIndex].Location += delta;

                if (!delta.IsZero())
                {
                    for (int i = 0; i < lights.Count; i++)
                    {
                        if (i != lightIndex)
                        {
                            lights[i].Location += delta;
                        }
                    }

                }
            }

            // The base update runs after the chain has been brought in line.
            base.OnUpdate();
        }

        #endregion

        #region movingZone

        Area GetMovingZone(Point2D shift)
        {
            // Builds an ellipse centred on the given point, sized by the object's width and
            // thickness over the view scale. Width 600, thickness 200 at scale 2 give a 300 by 100
            // ellipse with its corner at (X-150, Y-50).
            double scale = this.GetViewScaleFactor();
            double width = ModifiedObjectWidth / scale;
            double thickness = ModifiedObjectThickness / scale;

            double x0 = shift.X - width / 2;
            double y0 = shift.Y - thickness / 2;

            return new Area(new Ellipse2D(x0, y0, width, thickness));
        }

        #endregion

        /// <summary>
        /// Добавить пункты контекстного менб
        /// </summary>
        /// <param name="point">Текущая позиция курсора</param>
        protected override void OnBeforeShowContextMenu(Point2D point)
        {
            base.OnBeforeShowContextMenu(point);
            // Custom items exist only in chain mode; GetMenuItems appends them after the base
            // items.
            if (!IsSingleLight)
            {
                customMenuItems = GetCustomContextMenu();
            }
        }

        /// <summary>
        /// Получить дополнительные пункты контекстного меню для выбранных объектов
        /// </summary>
        private ToolStripItem[] GetCustomContextMenu()
        {
            // Three items are built: same spacing (checkable), add light and remove light. Each is
            // tagged with this tool's name in AccessibleDescription.
            List<ToolStripItem> itemsCollection = new List<ToolStripItem>();

            // Сделать равные промежутки
            m_menuItemMakeSameSpace = new Priteza.Framework.UI.AdvancedToolStripMenuItem(DralaVan.CommandsStrings.MAKE_SAME_SPACE, null, OnRadiatorMakeSameSpaceCommandClick);
            m_menuItemMakeSameSpace.Name = "m_menuItemMakeSameSpace";
            m_menuItemMakeSameSpace.AccessibleDescription = "TransformChainLightOnFaceTool";
            m_menuItemMakeSameSpace.Image = GetImage(@"\Menu\checkMenu.ico");
            m_menuItemMakeSameSpace.CheckOnClick = true;
            // Clicking re-spreads the lights at once, while the check state separately sets
            // whether later add and remove actions re-spread.
            m_menuItemMakeSameSpace.CheckedChanged += new EventHandler(OnRadiatorMakeSameSpaceCommandChecked);
            itemsCollection.Add(m_menuItemMakeSameSpace);

            // Добавить светильник
            m_menuItemAddLight = new Priteza.Framework.UI.AdvancedToolStripMenuItem(DralaVan.CommandsStrings.ADD_LIGTH, null, OnRadiatorAddLightCommandClick);
            m_menuItemAddLight.Name = "m_menuItemAddLight";
            m_menuItemAddLight.AccessibleDescription = "TransformChainLightOnFaceTool";
            m_menuItemAddLight.Image = GetImage(@"\Main\plus.ico", 16);
            itemsCollection.Add(m_menuItemAddLight);

            // Удалить светильник
            m_menuItemDeleteLight = new Priteza.Framework.UI.AdvancedToolStripMenuItem(DralaVan.CommandsStrings.REMOVE_LIGTH, null, OnRadiatorRemoveLightCommandClick);
            m_menuItemDeleteLight.Name = "m_menuItemDeleteLight";
            m_menuItemDeleteLight.AccessibleDescription = "TransformChainLightOnFaceTool";
            m_menuItemDeleteLight.Image = GetImage(@"\Main\minus.ico", 16);
            itemsCollection.Add(m_menuItemDeleteLight);

            return itemsCollection.ToArray();
        }

        /// <summary>
        /// Обработчик команды установки радиатора с равным отступом
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRadiatorMakeSameSpaceCommandClick(object sender, EventArgs e)
        {
            // Applies even spacing once, whatever the state of the makeSameSpace flag.
            MakeCorrected();
        }

        /// <summary>
        /// Сбросить контур объекта для светильников на объектах помещения
        /// </summary>
        private void ResetSaniShape()
        {
            // The outline is cleared only in chain mode and only for room-object lights.
            if (IsSingleLight)
                return;

            if (lightType != Priteza.Datamodel.Architect.Lights.LightTypes.RoomObject)
                return;

            this.EditableShape.SaniShape = null;
        }

        /// <summary>
        /// Удалить светильник из массива
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRadiatorRemoveLightCommandClick(object sender, EventArgs e)
        {
            //Сохраняем состояние
            StoreState(DralaVan.CommandsStrings.REMOVE_LIGTH);

            //Удаляем выбранный светильник
            lights.RemoveAt(lightIndex);

            //Инициализируем новый прототип трансформации
            this.ChangeActiveLight(0);

            // After removing the active light and making light 0 active, the chain is re-spread
            // only while the same-space flag is on.
            if (makeSameSpace)
            {
                //Пересчитываем светильники с одинаковым промежутком
                MakeCorrected();
            }
        }

        /// <summary>
        /// Делать одинаковые промежутки между светильниками в массиве
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRadiatorMakeSameSpaceCommandChecked(object sender, EventArgs e)
        {
            // The flag follows the menu check state.
            makeSameSpace = m_menuItemMakeSameSpace.Checked;
        }

        /// <summary>
        /// A light of a container becomes a chain of the container's lights shown on this face;
        /// any other light is edited alone.
        /// </summary>
        protected override void OnActivate()
        {
            // Read from the base method because lightIndex is still -1 and the chain does not
            // exist yet.
            initialLight = base.GetActiveLightOnFace();
            Priteza.Datamodel.Architect.Lights.Light light = initialLight?.Light;
            // A missing light, a light without a container or a missing editor view keeps the tool
            // in single mode.
            IsSingleLight = light == null || !light.HasContainer || EditorView == null;
            if (!IsSingleLight)
            {
                lightContainer = light.Container;
                lightType = light is Priteza.Datamodel.Architect.Lights.RoomObjectLight ? Priteza.Datamodel.Architect.Lights.LightTypes.RoomObject : Priteza.Datamodel.Architect.Lights.LightTypes.Undefined;
                var containerLights = lightContainer.GetLights();
                // Only the container's lights shown on this editor face join the chain, in the
                // face's order: a container of four lights with three on this face yields a chain
                // of three.
                lights = EditorView.LightsOnFace.Where(l => containerLights.Contains(l.Light)).Select(l => new ChainLight(l)).ToList();
                lightIndex = lights.FindIndex(l => l.LightOnFace == initialLight);
                // Falls back to single mode when fewer than two lights are on the face or the
                // initial light is not among them.
                IsSingleLight = lights.Count < 2 || lightIndex < 0;
            }
            // The base activation runs last so that it sees the chosen mode and the active chain
            // light.
            base.OnActivate();
        }

        /// <summary>
        /// Every light of the chain is moved to its edited place.
        /// </summary>
        protected override void OnAccept()
        {
            // Chain mode does not call the base accept; instead each light is moved to its working
            // location and its light is invalidated with every aspect.
            if (IsSingleLight)
            {
                base.OnAccept();
                return;
            }
            for (int i = 0; i < lights.Count; i++)
            {
                ApplyLightShift(i);
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(lights[i].LightOnFace.Light, Priteza.Framework.ModuleCommunications.ChangeAspect.All);
            }
        }

        /// <summary>
        /// The light at the index becomes the one edited by the tool.
        /// </summary>
        private void ChangeActiveLight(int index)
        {
            lightIndex = index;
            // Rerunning the base activation makes it pick up the new active light through
            // GetActiveLightOnFace; the active zone is then cleared.
            base.OnActivate();
            ActiveZone = null;
        }

        /// <summary>
        /// First and last lights stay; the inner ones are spread evenly between them.
        /// </summary>
        private void MakeCorrected()
        {
            Point2D first = lights[0].Location;
            // The step is the first-to-last vector divided by Count-1, and inner light i is placed
            // at first + step·i. With first (0,0), last (900,0) and four lights, the step is
            // (300,0) and the inner lights land at 300 and 600.
            Vector2D step = (lights[lights.Count - 1].Location - first) * (1.0 / (lights.Count - 1));
            for (int i = 1; i < lights.Count - 1; i++)
            {
                Vector2D diff = new Vector2D(lights[i].Location, first + step * i);
                lights[i].Location += diff;
                if (i == lightIndex)
                {
                    // The same correction is applied to the edited shape, so the shape stays on
                    // the active light when that light is an inner one.
                    EditableShape.Location += diff;
                }
            }
            PerformUpdate();
        }

        private List<SimpleDimension> GetChainDimensions()
        {
            var dimensions = new List<SimpleDimension>();
            // IsSingleLight in the loop condition yields an empty list in single mode without
            // touching lights; n chain lights give n-1 gap dimensions.
            for (int i = 0; !IsSingleLight && i < lights.Count - 1; i++)
            {
                dimensions.Add(new SimpleDimension(new AssociatedMode(), lights[i].Location, lights[i + 1].Location));
            }
            return dimensions;
        }

        protected override ToolStripItem[] GetMenuItems()
        {
            var items = base.GetMenuItems();
            // The base items are returned unchanged in single mode or before the context menu has
            // built custom items; a null base array is treated as empty.
            if (IsSingleLight || customMenuItems == null)
            {
                return items;
            }
            return (items ?? new ToolStripItem[0]).Concat(customMenuItems).ToArray();
        }

        /// <summary>
        /// A copy of the last light is put one gap beyond it (600 when the chain has no gap).
        /// </summary>
        private void OnRadiatorAddLightCommandClick(object sender, EventArgs e)
        {
            StoreState(DralaVan.CommandsStrings.ADD_LIGTH);
            ChainLight last = lights[lights.Count - 1];
            // The new light is placed one gap beyond the last light, where the gap is last minus
            // second-last. Last at (1800,0) and previous at (1200,0) put the new light at
            // (2400,0). A gap shorter than 1 is replaced by (600, 0).
            Vector2D gap = last.Location - lights[lights.Count - 2].Location;
            if (gap.Length() < 1)
            {
                gap = new Vector2D(600, 0);
            }
            // A copy of the last light's model light is added to the container and wrapped on the
            // editor's face before joining the chain.
            var newLight = last.LightOnFace.Light.Copy();
            lightContainer.AddLight(newLight);
            var lightOnFace = new Priteza.Framework.UI.Auxiliary.LightOnFace(newLight, EditorView.Face);
            lights.Add(new ChainLight(lightOnFace) { Location = last.Location + gap });
            // Re-spacing keeps the first and last lights, so the new light stays at the end and
            // the others are spread toward it.
            if (makeSameSpace)
            {
                MakeCorrected();
            }
            PerformUpdate();
        }

        /// <summary>
        /// Светильник массива
        /// </summary>
        private class ChainLight
        {
            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="light">На основании данного светильника создается объект</param>
            public ChainLight(Priteza.Framework.UI.Auxiliary.LightOnFace light)
            {
                // Snapshots location, floor location and angle. Location is the working position
                // the tool edits; the LightOnFace itself is moved only by ApplyLightShift on
                // accept.
                this.LightOnFace = light;
                this.Location = light.Location;
                this.LocationOnFloor = light.Light.Location2D;
                this.Angle = light.Angle;
            }

            /// <summary>
            /// Светильник на стене
            /// </summary>
            public Priteza.Framework.UI.Auxiliary.LightOnFace LightOnFace { get; private set; }

            /// <summary>
            /// Местоположение светильника
            /// </summary>
            public Point2D Location { get; set; }

            /// <summary>
            /// Позиция светильника на полу
            /// </summary>
            public Point2D LocationOnFloor { get; set; }

            /// <summary>
            /// Угол поворота светильника
            /// </summary>
            public double Angle { get; set; }
        }
    }
}
