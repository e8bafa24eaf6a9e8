/*
 * Base for multi-select tools acting on room elements; it adds inline editing of dimension values
 * and per-object dimension cleanup. While the tool is active, it listens for changes of the
 * current object in the room and level and rebuilds the new current object's distance dimensions.
 * GetEditingDimension picks the dimension whose shape contains a point, and ShowDimensionEditor
 * places a numeric box over that dimension's midpoint. A committed value goes through
 * changeDimension to one of two virtual hooks that derived tools override to move or resize
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.DraftElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.UI.Tools
{
  /// <summary>
  /// Абстрактный класс для инструментов мультиселекта, оперирующих с элементами комнаты,
  /// т.е. предметами мебели, проемами и проекциями
  /// </summary>
  public abstract class MultiSelectRoomElementTool : MultiSelectTool
  {
    /// <summary>
    /// At most one numeric box exists at a time; the field is null when none is shown.
    /// </summary>
    private NumericUpDownEx editor;

    public MultiSelectRoomElementTool(ToolManager manager)
      : base(manager)
    {
    }

    protected override void OnActivate()
    {
      base.OnActivate();

      // Subscription happens only for a room or level that is current at activation; OnDeactivate
      // unsubscribes from whatever is current at that point.
      if (Get.CurRoom != null)
      {
        // подписываемся на изменение текущего объекта
        Get.CurRoom.RoomObjects.SubscribeOnCurrentChange(this.HideDimension);
        Get.CurRoom.Murals.SubscribeOnCurrentChange(this.HideDimension);
      }
      if (Get.CurLevel != null)
      {
        Get.CurLevel.Apertures.SubscribeOnCurrentChange(this.HideDimension);
      }
    }

    protected override void OnStartOperation()
    {
      // Closes any open editor before the operation starts.
      HideDimensionEditor();

      EditingDimension = null;
      // A dimension counts as being edited only when it is the single back object; with zero or
      // several back objects the property stays null.
      if (ToolManager.BackObjects.Count == 1)
      {
        EditingDimension = ToolManager.BackObjects[0] as SimpleDimension;
      }
      base.OnStartOperation();
    }

    protected SimpleDimension EditingDimension { get; private set; }

    /// <summary>
    /// Returns the first dimension that was not auto-created whose shell shape, built at the view's
    /// current scale, contains the point, and switches the cursor to an I-beam as a side effect. A
    /// null list, or no hit, returns null and leaves the cursor unchanged.
    /// </summary>
    protected SimpleDimension GetEditingDimension(List<SimpleDimension> dimensions, Point2D point)
    {
      if (dimensions == null)
      {
        return null;
      }

      foreach (SimpleDimension dimension in dimensions)
      {
        if (!dimension.AutoCreated)
        {
          // получаем линию тени
          Shape shape = DraftElementManager.GetShell(dimension)?.GetShape(View.GetScale(), 1, 1, View.IsInvertedCoordSystem);
          if (shape != null && shape.Contains(point))
          {
            ChangeCursor(Cursors.IBeam);
            return dimension;
          }
        }
      }

      return null;
    }
    
    protected override void OnDeactivate()
    {

      // отписываемся
      if (Get.CurRoom != null)
      {
        Get.CurRoom.RoomObjects.IgnoreOnCurrentChange(this.HideDimension);
        Get.CurRoom.Murals.IgnoreOnCurrentChange(this.HideDimension);
      }
      if (Get.CurLevel != null)
      {
        Get.CurLevel.Apertures.IgnoreOnCurrentChange(this.HideDimension);
      }

      // Handlers are removed before the base deactivation runs; the editor and the current
      // objects' dimensions are cleared after it.
      base.OnDeactivate();

      HideDimensionEditor();

      ResetCurrentObjectsDimensions();
    }

    /// <summary>
    /// Clears the dimensions of the current mural, room object and aperture, skipping any that is
    /// null.
    /// </summary>
    public static void ResetCurrentObjectsDimensions()
    {
      if (Get.CurMural != null)
        Get.CurMural.Dimensions = null;

      if (Get.CurRoomObject != null)
        Get.CurRoomObject.Dimensions = null;

      if (Get.CurAperture != null)
        Get.CurAperture.Dimensions = null;
    }

    /// <summary>
    /// Receives the old and the new current object. The old one loses its dimensions if it is a
    /// RoomElement. The new one is tested as RoomObject, then Aperture, then RoomElement. The first
    /// match has its dimensions cleared and, in the Floor view mode only, its distance dimensions
    /// rebuilt.
    /// </summary>
    private void HideDimension(object previousCurrentObject, object currentObject)
    {
      // сбрасываем габариты со старого элемента комнаты
      var previous = previousCurrentObject as RoomElement;
      if (previous != null)
      {
        previous.Dimensions = null;
      }

      var mode = Get.UIManager.ViewMode;

      // перерисовываем габариты для нового элемента
      var roomObject = currentObject as RoomObject;
      if (roomObject != null)
      {
        roomObject.Dimensions = null;
        if (mode == ViewModes.Floor)
          DimensionsBuilder.UpdateDistanceDimensionsOnFloor(roomObject);
        return;
      }

      var aperture = currentObject as Aperture;
      if (aperture != null)
      {
        aperture.Dimensions = null;
        if (mode == ViewModes.Floor)
          DimensionsBuilder.UpdateDistanceDimensionsOnFloor(aperture);
        return;
      }

      var mural = currentObject as RoomElement;
      if (mural != null)
      {
        mural.Dimensions = null;
        if (mode == ViewModes.Floor)
          DimensionsBuilder.UpdateDistanceDimensionsOnFloor(mural);
      }
    }

    /// <summary>
    /// Does nothing when there is no editor, so callers may call it unconditionally; otherwise it
    /// detaches the handler, takes the box off the view, disposes it and resets the field.
    /// </summary>
    protected void HideDimensionEditor()
    {
      if (editor == null)
        return;
     
      this.editor.ValueChanged -= editor_ValueChanged;
      this.View.Controls.Remove(editor);

      if (editor == null)
        return;

      editor.Dispose();
      editor = null;
    }
    protected void ShowDimensionEditor(SimpleDimension dim)
    {
      // Called first so that opening a new box always closes the old one.
      HideDimensionEditor();
      editor = new NumericUpDownEx();
      editor.SetValue(DoubleEx.Empty);
      editor.Maximum = 10000;
      editor.Minimum = 0;
      editor.Size = DpiCompensateHelper.CompensateDpi(new Size(64, 24));
      editor.VisibleButtons = false;
      editor.VisibleIncrementButton = true;
      editor.UseUnitsFromSettings = true;
      editor.VisibleUnit = true;
      editor.ValueChanged += editor_ValueChanged;
      editor.BorderStyle = BorderStyle.FixedSingle;
      // Tag carries the dimension, so the change handler knows which one to apply the value to.
      editor.Tag = dim;
      ChangeDimEditorPosition(dim);
      this.View.Controls.Add(editor);
      editor.Value = (decimal)dim.CalculatedValue;
      editor.Font = new Font(Get.SkinManager.RegularFontFamily, (float)dim.FontData.Size);
      editor.FocusAndShowUnit();
      this.View.Invalidate();
    }

    private void ChangeDimEditorPosition(SimpleDimension dim)
    {
      if (dim == null || editor == null)
      {
        return;
      }
      // Centers the box on the dimension's midpoint in view coordinates: a dimension from (0,0) to
      // (200,0) centers at (100,0), and if that maps to (300,150), a 64x24 box is placed at
      // (268,138).
      double x = (dim.StartPoint.X + dim.EndPoint.X) / 2;
      double y = (dim.StartPoint.Y + dim.EndPoint.Y) / 2;
      Point2D p = this.View.Transform(new Point2D(x, y));
      editor.Location = new Point((int)p.X - editor.Width / 2, (int)p.Y - editor.Height / 2);
    }

    /// <summary>
    /// A non-empty value is applied, the box removed and the view updated; an empty one only
    /// removes the box. Both paths return focus to the view.
    /// </summary>
    private void editor_ValueChanged(object sender, EventArgs e)
    {
      editor = sender as NumericUpDownEx;
      if (!editor.Empty)
      {
        double value = editor.GetValue();
        SimpleDimension d = (SimpleDimension)editor.Tag;
        changeDimension(d, value);

        HideDimensionEditor();

        PerformUpdate();

        // Возвращаем фокус мыши обратно на вид.
        // Это нужно, т.к. после изменения площади комнаты
        // курсор курсор перемещает окно и двигая его очень 
        // быстро можно переместить окно размер которого необходимо поменять
        this.View.Focus();
      }
      else
      {
        // для корректного изменения вложенного размера
        // необходимо очистить фокус
        HideDimensionEditor();

        // Возвращаем фокус мыши обратно на вид.
        this.View.Focus();
      }
    }

    private void changeDimension(SimpleDimension dim, double value)
    {
      // Unit direction of the dimension line; it falls back to the X axis when the endpoints
      // coincide and normalizing yields zero or NaN.
      Vector2D dimAng = new Vector2D(dim.StartPoint, dim.EndPoint);
      dimAng.Normalize();
      if (dimAng.IsZero() || dimAng.IsNaN())
      {
        dimAng = Vector2D.OrtX;
      }
      switch (dim.MeasurementType)
      {
        case SimpleDimension.MeasurementTypes.Distance:
          // расстояние между объектами
          Vector2D shift = (dim.CalculatedValue - value) * dimAng;
          SetNewDistanceFromTextBox(new Vector3D(shift, 0.0));
          break;
        // All four size and position types go to the same hook with the raw typed value; any other
        // measurement type is ignored.
        case SimpleDimension.MeasurementTypes.SizeX:
        case SimpleDimension.MeasurementTypes.SizeY:
        case SimpleDimension.MeasurementTypes.XPlusDX:
        case SimpleDimension.MeasurementTypes.YPlusDY:
          // полные габариты объекта - ширина, длина, позиция
          // меняем размер
          SetObjectSizeFromTextBox(value, dim.MeasurementType);
          break;
      }
    }

    /// <summary>
    /// Метод для изменения полного размера объекта
    /// </summary>
    /// <param name="size">Целевой размер (полная ширина, длина или позиция)</param>
    /// <param name="sizeType">Тип размера</param>
    protected virtual void SetObjectSizeFromTextBox(double size, SimpleDimension.MeasurementTypes sizeType)
    {
    }
    /// <summary>
    /// Метод для изменения расстояния между объектами
    /// </summary>
    /// <param name="shift">Расстояние сдвига</param>
    protected virtual void SetNewDistanceFromTextBox(Vector3D shift)
    {
    }

    /// <summary>
    /// Определение вида габарита для ФЭ из его ConnectionPoint и для грани
    /// </summary>
    /// <param name="roomElement">Предмет интерьера (в программе)</param>
    /// <param name="face">Грань</param>
    /// <returns>SizeX, если грань параллельна оси X элемента;
    /// SizeY, если перпендикулярна ей;
    /// иначе значение по умолчанию.
    /// </returns>
    protected SimpleDimension.MeasurementTypes CalculateDimensionDirection(
      RoomElement roomElement, ConstructionFace face)
    {
      // Without a parent connector, a newly constructed Matrix4D is used in place of the parent's
      // global matrix.
      var parentMatrix = roomElement.Connector.Parent == null
        ? new Matrix4D()
        : roomElement.Connector.Parent.GlobalMatrix;

      // The element's X axis is taken into global space and flattened onto the XY plane before it
      // is compared with the face.
      var temp = parentMatrix.Transform(roomElement.Connector.OrtX);
      var xAxis = new Vector2D(temp.X, temp.Y);
      xAxis.Normalize();

      // Absolute dot product of the face direction and that axis. Within 0.001 of 1 gives SizeX,
      // and below 0.001 gives SizeY: an axis of (1,0) with a face direction of (0,1) gives 0, so
      // SizeY.
      double cosXAxis = Math.Abs(face.GlobalDirection * xAxis);

      if (Math.Abs(cosXAxis - 1.0) < 0.001d)
      {
        return SimpleDimension.MeasurementTypes.SizeX;
      }

      if (cosXAxis < 0.001d)
      {
        return SimpleDimension.MeasurementTypes.SizeY;
      }

      return default(SimpleDimension.MeasurementTypes);
    }

    protected void ChangeCursor(Cursor cursor)
    {
      // Sets both the tool's cursor and the view's cursor so they stay the same.
      this.Cursor = cursor;
      this.View.Cursor = cursor;
    }
  }
}
