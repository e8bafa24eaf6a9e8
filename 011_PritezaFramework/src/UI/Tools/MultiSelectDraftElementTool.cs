/*
 * Click and rubber-band selection of drawing elements, with hover cursor feedback and an in-place
 * text editor for dimension text. Screen points are first mapped to drawing coordinates through
 * BaseDraftElementTool.Transform, then hit-tested by DraftElementManager with the view scale, the
 * drawing Scale, the unit scale and the axis orientation. A plain press resets the selection to
 * the current element; on release the rectangle selects, deselects or, for a Ctrl-click, toggles
 * one element. The dimension editor lives in dimTextBox between OpenDimTextBox and RemoveTextBox,
 * and the snapping built for an associated mode is cached in a static shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools
{
	/// <summary>
	/// Инструмент множественного выделения объектов чертежа
	/// </summary>
	public class MultiSelectDraftElementTool : MultiSelectTool
	{
		#region Fields

		//
		// Fields
		//

		private Cursor overHandPointCursor;
		/// <summary>
		/// Mode for which StoredSnapping was built; while the current mode equals it,
		/// ActivateSnapping reuses a clone instead of rebuilding.
		/// </summary>
		private AssociatedMode storedSnapingMode;
		/// <summary>
		/// Set while a dimension text editor is shown; opening another editor or pressing in the
		/// view commits and closes it first.
		/// </summary>
		private AdvancedTextBox dimTextBox; 

		#endregion

		#region Ctors

		/// <summary>
		/// Конструктор класса
		/// </summary>
		/// <param name="manager">Менеджер инструментов</param>
		public MultiSelectDraftElementTool( ToolManager manager )
			: base( manager )
		{
			// Hand cursor that OnMouseMove shows over line end knots and over dimensions.
			overHandPointCursor = Get.SkinManager.GetCursorById( "MoveHotPoint.cur" );
		}

		#endregion

		#region Overriden methods

		/// <summary>
		/// Вызывается при начале операции выделения
		/// </summary>
		protected override void OnStartOperation()
		{
			base.OnStartOperation();

			// Pending label edits are applied before the selection changes.
			LabelEditor.Instance.Apply();

			//если нажали мышь, а не alt или control...
			if( !ToolEventArgs.Control )
			{
				// Only a plain press resets the selection; with Ctrl (toggle) or Alt (subtract)
				// the existing selection must survive for OnEndOperation.
				if( !ToolEventArgs.Alt )
				{
					DraftElement mainSelectedElement = Get.CurDraftElement;
					DraftElementManager.DeselectAll();
					if( mainSelectedElement != null )
					{
						DraftElementManager.Select( mainSelectedElement );
					}

					// A press on dimension text also picks the chain segment under the cursor and,
					// with Shift held, opens the text editor.
					ChangeDimensionPath();
				}
			}
		}

		/// <summary>
		/// Вызывается при завершении операции выделения
		/// </summary>
		protected override void OnEndOperation()
		{
			PritezaView pritezaView = (PritezaView)View;

			// Corners are mapped separately, and the mapping may swap their order, so the min/abs
			// below rebuild a normal rectangle. Example: mapped corners (10,40) and (30,20) give x
			// 10, y 20, width 20, height 20.
			Point2D rectMin = BaseDraftElementTool.Transform( View.Selection.Area.Min, pritezaView );
			Point2D rectMax = BaseDraftElementTool.Transform( View.Selection.Area.Max, pritezaView );

			//Получаем абсолюитные координаты прямоугольника выделения
			Rectangle2D absoluteRect = new Rectangle2D(
				Math.Min( rectMin.X, rectMax.X ),
				Math.Min( rectMin.Y, rectMax.Y ),
				Math.Abs( rectMin.X - rectMax.X ),
				Math.Abs( rectMin.Y - rectMax.Y ) );

			// Если нажат контрл и размер прямоугольника нулевой, пробуем унасти элемент, над которым находится курсор
			if( ToolEventArgs.Control && absoluteRect.IsEmpty() )
			{
				// Ctrl with no drag toggles the element under the cursor: a selected one is
				// removed through a zero-size rectangle at that point, any other one is added.
				DraftElement element = DraftElementManager.GetDraftElementComponent( absoluteRect.Center, View.GetScale(), Scale, View.UnitScale, View.IsInvertedCoordSystem ) as DraftElement;

				if( element != null )
				{
					if( Get.Document.DraftElements.Selected.Contains( element ) )
					{
						DraftElementManager.Deselect( absoluteRect, View.GetScale(), Scale, View.UnitScale, View.IsInvertedCoordSystem );
					}
					else
					{
						DraftElementManager.Select( element, View.GetScale(), Scale, View.UnitScale, View.IsInvertedCoordSystem );
					}
				}
			}
			else
			{
				// Выделяем элементы в прямоугольнике

				if( !ToolEventArgs.Alt )
				{
					// Ctrl with a non-empty rectangle also lands here, so it adds like a plain
					// drag; Alt removes everything in the rectangle instead.
					DraftElementManager.Select( absoluteRect, View.GetScale(), Scale, View.UnitScale, View.IsInvertedCoordSystem );
				}

				// Если выделение снимается нажатием клавиши alt 

				else
				{
					DraftElementManager.Deselect( absoluteRect, View.GetScale(), Scale, View.UnitScale, View.IsInvertedCoordSystem );
				}
			}
			

			// Вызов метода базового класса

			base.OnEndOperation();

			// Если режим не локальный, вид нужно обновить

			if( DraftElementManager.Mode != DraftElementsMode.Local )
			{
				// In Local mode no hard repaint is requested here.
				View.HardInvalidate();
			}
		}
		
		#endregion
		
		#region Properties

		/// <summary>
		/// Масштаб чертежа (обёртка над свойством класса <see cref="BaseDraftElementTool">BaseDraftElementTool</see>)
		/// </summary>
		public double Scale
		{
			get
			{
				return BaseDraftElementTool.Scale;
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Closes an open dimension editor without applying its text, then applies label edits
		/// after the base deactivation.
		/// </summary>
		protected override void OnDeactivate()
		{
			RemoveTextBox( false );
			base.OnDeactivate();
			LabelEditor.Instance.Apply();
		}
		
		protected override bool OnMouseMove()
		{
			bool result = base.OnMouseMove();

			View.Cursor = Cursors.Default;
			// Feedback only when exactly one object is under the cursor: for a line, only within
			// the knot radius of either end; for a dimension, anywhere on it. Example: knot radius
			// 5 and cursor 3 units from P1 gives the hand cursor.
			if( ToolManager.BackObjects.Count == 1 )
			{
				// Объект под курсором - линия

				OutputLine outputLine = ToolManager.BackObjects[0] as OutputLine;
				if( outputLine != null )
				{
					double knotRadius = OutputLineShell.GetKnotShapeRadius( outputLine.Width, Scale, View.GetScale() );
					Point2D p = BaseDraftElementTool.Transform( ToolEventArgs.OriginalCursorPosition, (PritezaView)View );
					if( outputLine.P1.Distance( p ) < knotRadius || outputLine.P2.Distance( p ) < knotRadius )
					{
						View.Cursor = overHandPointCursor;
					}
				}
				// Объект под курсором - размерная линия

				else if( ToolManager.BackObjects[0] is Dimension )
				{
					View.Cursor = overHandPointCursor;
				}
			}

			return result;
		}

		/// <summary>
		/// Search order: a drawing element component first, then room objects by view mode. Ceiling
		/// and floor take the first visible room element; tile mode answers only when exactly one
		/// candidate is found; side elevation tries room objects, then murals; other modes try room
		/// objects, murals, then muralsEx. Null when nothing matches.
		/// </summary>
		protected override object GetBackgroundObject( Point2D p )
		{
			// Курсор указывает на элемент чертежа
			
			p = BaseDraftElementTool.Transform( p, (PritezaView)View );
			IOutputableElement ioe = DraftElementManager.GetDraftElementComponent( p, View.GetScale(), Scale, View.UnitScale, View.IsInvertedCoordSystem );
			if( ioe != null )
			{
				return ioe;
			}

			// Курсор указывает на помещение или стену

			AssociatedMode am = DraftElementManager.GetAssociatedMode();
			if( am.ViewMode == (int)ViewModes.Ceiling || am.ViewMode == (int)ViewModes.Floor )
			{
				List<RoomElement> list = OutputShell.GetVisibleRoomElements( am, p );
				if( list.Count > 0 )
				{
					return list[ 0 ];
				}
			}
			else if( am.WorkModeCategory == (int)WorkModeCategory.Tile )
			{
				List<RoomObjectOnFace> list = OutputShell.GetVisibleRoomElementsInTileMode( ( (PritezaView)View ).Data, am, p );
				if( list.Count == 1 )
				{
					return list[ 0 ];
				}
			}
			else if( am.ViewMode == (int)ViewModes.SideElevation )
			{
				OutputShell.GetVisibleRoomElementsOnElevation( ( View as PritezaView ).Data, p, out var roomObjects, out var murals );
				if( roomObjects.Count > 0 )
				{
					return roomObjects[ 0 ];
				}
				if( murals.Count > 0 )
				{
					return murals[ 0 ];
				}
			}
			else
			{
				OutputShell.GetVisibleRoomElementsOnFace( ( View as PritezaView ).Data, p, out var roomObjects, out var murals, out var muralsEx );
				if( roomObjects.Count > 0 )
				{
					return roomObjects[ 0 ];
				}
				if( murals.Count > 0 )
				{
					return murals[ 0 ];
				}
				if( muralsEx.Count > 0 )
				{
					return muralsEx[ 0 ];
				}
			}
			
			// Если ничего такого не нашли, возбращаем нулл
			
			return null;
		}

		/// <summary>
		/// True only when the press should start dragging a single visible element or a knot of a
		/// visible dimension. An open editor is committed and the press consumed, Ctrl never starts
		/// an edit, a Shift press that opened the dimension editor stops here, and more than one
		/// selected visible element blocks editing.
		/// </summary>
		public override bool IsReadyForStartEdit( Point2D p )
		{
			// Если пользователь редактирует текст размера, то текст применяется, а редактирование не начинается.
			if( dimTextBox != null )
			{
				RemoveTextBox( true );
				return false;
			}

			// Нельзя переключаться в перетаскивание вершины полилинии при нажатом ctrl
			if( ToolEventArgs.Control )
			{
				return false;
			}
			
			// Если сейчас выбран размер, то можно редактирвоать его
			if( ChangeDimensionPath() )
			{
				return false;
			}
			
			DraftElementCollection currentElements = DraftElementManager.GetVisibleDraftElements( true );
			if( currentElements.Count == 0 )
			{
				return false;
			}
			
			// Получаем только видимые выбранные
			DraftElementCollection selectedElements = new DraftElementCollection();
			foreach( DraftElement element in Get.Document.DraftElements.Selected )
			{
				if( currentElements.Contains( element ) )
				{
					selectedElements.Add( element );
				}
			}

			// Никаких действий с множеством
			if( selectedElements.Count > 1 )
			{
				return false;
			}
			
			object obj = GetBackgroundObject( p );
			DimensionKnot dimPt = obj as DimensionKnot;
			// Курсор над dimension - сдвигание габарита в точке
			if( dimPt != null )
			{
				if( currentElements.Contains( dimPt.Dimension ) )
				{
					return true;
				}

				return false;
			}
			DraftElement activeElement = obj as DraftElement;
			if( activeElement != null && currentElements.Contains( activeElement ) )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// When the associated mode matches the cached one, a clone of the stored snapping is used.
		/// Otherwise a new snapping is built, activated by the base, cloned into the static cache,
		/// driven once through Transform at the origin and reset by SetSnapping; the mode is
		/// recorded last.
		/// </summary>
		protected override void ActivateSnapping()
		{
			AssociatedMode associatedMode = DraftElementManager.GetAssociatedMode();
			if( storedSnapingMode != null && associatedMode.Equals( storedSnapingMode ) )
			{
				Snapping = StoredSnapping.Clone();
				return;
			}

			Snapping = new PritezaSnapping( View as PritezaView );
			base.ActivateSnapping();
			StoredSnapping = ( (PritezaSnapping)Snapping ).Clone();
			Snapping.Transform( Point2D.Zero, out _ );
			SetSnapping( null, false );

			storedSnapingMode = associatedMode;
		}

		/// <summary>
		/// Static and shared by all instances. The setter disposes the previous value, so assigning
		/// null releases it and earlier references to it must not be kept.
		/// </summary>
		public static PritezaSnapping StoredSnapping
		{
			get
			{
				return storedSnapingManager;
			}

			private set
			{
				if( storedSnapingManager != null )
				{
					storedSnapingManager.Dispose();
				}

				storedSnapingManager = value;
			}
		} 

		/// <summary>
		/// Returns false only when there is no current element; otherwise true. If the point hits
		/// an element outside a non-empty selection, the selection is replaced by it; a miss keeps
		/// the selection. With nothing selected, the hit element, or else the current element, is
		/// selected.
		/// </summary>
		public override bool IsSelectedObjectInPoint( Point2D p )
		{
			p = BaseDraftElementTool.Transform( p, (PritezaView)View );
			DraftElement draftElement = Get.CurDraftElement;
			if( draftElement == null )
			{
				return false;
			}

			// Управление выделением объектов чертежа

			var selectedList = DraftElementManager.GetSelectedVisibleDraftElements();

			DraftElement element = DraftElementManager.GetDraftElement( p, View.GetScale(), Scale, View.UnitScale, View.IsInvertedCoordSystem );

			if( selectedList.Count > 0 )
			{
				if( element == null )
				{
					return true;
				}

				if( !selectedList.Contains( element ) )
				{
					DraftElementManager.DeselectAll();
					DraftElementManager.Select( element );
					View.HardInvalidate();
				}
			}

			// Здесь ниодно не выделено, поэтому его нужно выделить

			else
			{
				DraftElementManager.Select( element ?? draftElement );
				View.HardInvalidate();
			}

			return true;
		}

		public override void ClearData()
		{
			base.ClearData();

			// Dropping the cache forces the next ActivateSnapping to rebuild the snapping.
			StoredSnapping = null;
			storedSnapingMode = null;
		} 
		
		#endregion

		#region Private Methods

		/// <summary>
		/// Returns true only when Shift is held, the cursor is on the text of a non-radius
		/// dimension and the editor was opened. Without Shift, hitting segment text (index zero or
		/// more) still sets the chain's selected segment.
		/// </summary>
		private bool ChangeDimensionPath()
		{
			Point2D absoluteCursorPosition = BaseDraftElementTool.Transform( ToolEventArgs.OriginalCursorPosition, (PritezaView)View );
			// Если жмем шифт - пробуем перейти к другому пути размера
			double s = View.GetScale();

			Dimension dim = FindDimensionInPoint( absoluteCursorPosition, s );
			if( dim != null && !( dim is RadiusDimension ) )
			{
				// Ищем текст в бэк. объекте

				var specialTuple = DimensionShell.GetDimensionTextShapeInPoint( absoluteCursorPosition, dim, s, View.IsInvertedCoordSystem );
				if( specialTuple != null )
				{
					if( specialTuple.Item2 >= 0 )
					{
						( (ChainDimension)dim ).SelectedElementIndex = specialTuple.Item2;
					}
				}

				if( !ToolEventArgs.Shift )
				{
					return false;
				}

				if( specialTuple != null )
				{
					OpenDimTextBox( dim as SimpleDimension, specialTuple.Item1, specialTuple.Item2 );
					View.Invalidate();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Results that are not simple dimensions come back as null.
		/// </summary>
		private SimpleDimension FindDimensionInPoint( Point2D p, double scale )
		{
			return DraftElementManager.GetDraftElement( p, scale, Scale, View.UnitScale, View.IsInvertedCoordSystem ) as SimpleDimension;
		}


		/// <summary>
		/// changeText true writes the typed text into the dimension before the box is disposed;
		/// false discards it. The handler is unhooked and the box removed from the view first.
		/// </summary>
		private void RemoveTextBox( bool changeText )
		{
			if( dimTextBox == null )
			{
				return;
			}

			dimTextBox.KeyDown -= EditBoxKeyDown;
			View.Controls.Remove( dimTextBox );

			if( changeText )
			{
				Tuple<SimpleDimension, int> tag = dimTextBox.Tag as Tuple<SimpleDimension, int>;
				if( tag != null )
				{
					AssignDimensionText( dimTextBox.Text, tag.Item1, tag.Item2 );
				}
			}

			if( dimTextBox == null )
			{
				return;
			}

			dimTextBox.Dispose();
			dimTextBox = null;
		}

		/// <summary>
		/// Any editor already open is committed first. The tag carries the dimension and segment
		/// index for the later commit; the box is 64 by 24, uses the dimension's font and starts
		/// with its whole text selected.
		/// </summary>
		protected void OpenDimTextBox( SimpleDimension dimension, Shape dimShape, int index )
		{
			RemoveTextBox( true );

			dimTextBox = new AdvancedTextBox
			{
				Size = new System.Drawing.Size( 64, 24 ),
			};
			dimTextBox.KeyDown += EditBoxKeyDown;
			dimTextBox.Tag = new Tuple<SimpleDimension, int>( dimension, index );
			dimTextBox.Text = GetDimensionText( dimension, index );
			dimTextBox.SelectionLength = dimTextBox.Text.Length;
			dimTextBox.Font = new System.Drawing.Font( dimension.FontData.Name, (float)dimension.FontData.Size );

			SetDimTextBoxLocation( dimension, dimShape.GetBounds() );

			View.Controls.Add( dimTextBox );
			dimTextBox.Focus();
			View.Invalidate();
		}

		/// <summary>
		/// The text shape centre is mapped forward through Transformation (drawing to screen) and
		/// the box centred on it. Example: centre maps to (200,100), box 64 by 24, location
		/// (168,88).
		/// </summary>
		private void SetDimTextBoxLocation( SimpleDimension dim, Rectangle2D dimShapeRect )
		{
			if( dim == null || dimTextBox == null )
			{
				return;
			}

			Point2D p = dimShapeRect.Center;
			if( BaseDraftElementTool.Transformation != null )
			{
				var matrixOld = BaseDraftElementTool.Transformation;
				var pts = new[] { new System.Drawing.PointF( (float)p.X, (float)p.Y ) };

				matrixOld.TransformPoints( pts );
				p = new Point2D( (double)pts[ 0 ].X, (double)pts[ 0 ].Y );
			}

			System.Drawing.Rectangle rect = dimTextBox.Bounds;
			dimTextBox.Location = new System.Drawing.Point(
				(int)( p.X - rect.Width / 2 ),
				(int)( p.Y - rect.Height / 2 ) );
		}

		/// <summary>
		/// Escape discards the edit; Return closes the box and assigns the text, which is read
		/// first because RemoveTextBox disposes the box.
		/// </summary>
		private void EditBoxKeyDown( object sender, KeyEventArgs e )
		{
			switch( e.KeyCode )
			{
				case Keys.Escape:
					RemoveTextBox( false );
					return;

				case Keys.Return:
					{
						dimTextBox = sender as AdvancedTextBox;
						// если ничё не ввели - отменяем нвсегда
						if( dimTextBox.Text == null )
						{
							RemoveTextBox( false );
							View.Focus();
							return;
						}
						Tuple<SimpleDimension, int> tag = dimTextBox?.Tag as Tuple<SimpleDimension, int>;
						if( tag == null )
						{
							return;
						}

						string d = dimTextBox.Text;
						RemoveTextBox( false );
						AssignDimensionText( d, tag.Item1, tag.Item2 );
					}
					break;
			}
		}

		/// <summary>
		/// Index -1, a non-chain dimension, a single segment or an index past the last segment sets
		/// the whole text; otherwise the segment's text. Example: a three-segment chain with index
		/// 2 sets segment 2, index 3 sets the whole text. The change is then pushed and the view
		/// refocused.
		/// </summary>
		private void AssignDimensionText( string text, SimpleDimension dim, int selIndex )
		{
			if( dim == null )
			{
				return;
			}

			if( selIndex == -1 )
			{
				dim.Text = text;
			}
			else
			{
				ChainDimension chain = dim as ChainDimension;
				if( chain == null || chain.SegmentsCount == 1 || chain.SegmentsCount <= selIndex )
				{
					dim.Text = text;
				}
				else
				{
					chain.GetChainElement( selIndex ).Text = text;
				}
			}

			PerformUpdate();

			ChangeManager.Invalidate( dim, ChangeAspect.Visible );
			ChangeManager.PerformUpdate();

			View.Focus();
		}

		/// <summary>
		/// Uses the same choice as AssignDimensionText, so the editor starts with the text that a
		/// commit overwrites.
		/// </summary>
		private string GetDimensionText( SimpleDimension dim, int selIndex )
		{
			if( selIndex == -1 )
			{
				return dim.Text;
			}

			if( dim is ChainDimension chain )
			{
				if( chain.SegmentsCount == 1 || chain.SegmentsCount <= selIndex )
				{
					return dim.Text;
				}

				return chain.GetChainElement( selIndex ).Text;
			}

			return dim.Text;
		} 
		#endregion
		/// <summary>
		/// Backs StoredSnapping; static, so one cache serves every instance.
		/// </summary>
		private static PritezaSnapping storedSnapingManager;
	}
}
