using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools
{
	/// <summary>
	/// Базовый класс для всех инструментов, работающих с объектами чертежа (<see cref="DraftEditTool">DraftEditTool</see>, 
	/// <see cref="RoomEditTool">RoomEditTool</see>, <see cref="BaseKnotEditTool">BaseKnotEditTool</see> и т. п.)
	/// </summary>
	public class BaseDraftElementTool : PritezaTool
	{
		public BaseDraftElementTool( PritezaToolManager manager, bool snaping )
			: base( manager, snaping )
		{
		}

		/// <summary>
		/// Context menu item that fits the whole drawing into the view.
		/// </summary>
		protected System.Windows.Forms.ToolStripMenuItem CreateContextMenu_zoomItem()
		{
			var item = new AdvancedToolStripMenuItem( FrameworkStrings.ZOOM_TO_ALL, null, ( sender, e ) => View.FitToAll() );
			item.Name = "m_menuItemZoomToAll";
			item.AccessibleDescription = GetType().Name;
			return item;
		}

		#region BaseDraftElementTool implementation

		// BaseDraftElementTool implementation

		public override string InternalDescription
		{
			get
			{
				return "Base DraftElement Tool";
			}
		}

		/// <summary>
		/// Преобразует координаты, в которых сейчас находится курсор в реальные 
		/// (с учетом масштаба и просвета)
		/// </summary>
        public override Point2D Transform( Point2D p, out SnapEntity snapEntity )
		{
			if( NotNeedTransformation )
			{
				return base.Transform( p, out snapEntity );
			}

			// The point is taken from screen to page coordinates first, then snapped by the base
			// tool.
			p = Transform( p, (PritezaView)View );

			return base.Transform( p, out snapEntity );
		}
		
		public static Point2D Transform( Point2D p, PritezaView view )
		{
			if( NotNeedTransformation )
			{
				return p;
			}

			if( Transformation != null && view != null )
			{
				// The view's own scale is applied first, then the inverse of the screen matrix.
				// The stored matrix is cloned so the shared one is not inverted.
				Point2D viewScale = view.Transform( p );
				Matrix matrix = (Matrix)Transformation.Clone();
				matrix.Invert();
				PointF pointF = new PointF( (float)viewScale.X, (float)viewScale.Y );
				PointF[] pts = new PointF[] { pointF };
				matrix.TransformPoints( pts );
				p = new Point2D( (Point2D)pts[ 0 ] );
				matrix.Dispose();
			}

			return p;
		}

		public static Rectangle2D Transform( Rectangle rect, PritezaView view )
		{
			var retRect = new Rectangle2D( rect.X, rect.Y, rect.Width, rect.Height );
			if( NotNeedTransformation )
			{
				return retRect;
			}

			if( Transformation != null )
			{
				var minPoint = new Point2D( rect.X, rect.Y );
				var maxPoint = new Point2D( rect.X + rect.Width, rect.Y + rect.Height );
				using( Matrix matrix = Transformation.Clone() )
				{
					matrix.Invert();

					var pts = new[] {
						new PointF( (float)minPoint.X, (float)minPoint.Y ),
						new PointF( (float)maxPoint.X, (float)maxPoint.Y ) };

					matrix.TransformPoints( pts );
					// The width and height are not normalised, so they can be negative if the
					// matrix flips an axis.
					retRect = new Rectangle2D( pts[ 0 ].X, pts[ 0 ].Y, pts[ 1 ].X - pts[ 0 ].X, pts[ 1 ].Y - pts[ 0 ].Y );
				}
			}

			return retRect;
		}
		
		/// <summary>
		/// Перегруженный метод вывода информации на графическое устройство
		/// </summary>
		public sealed override void Draw( Graphic2D g )
		{
			if( NotNeedTransformation )
			{
				base.Draw( g );
				Draw( (PritezaGraphic2D)g );
				return;
			}

			// Если есть экранный масштаб, то нужно его учесть

			using( Matrix oldTransform = g.Graphics.Transform )
			{
				// Graphics.Transform gets a copy of tr, so it can be disposed here.
				using( Matrix tr = GetResultTransformation( g ) )
				{
					if( tr != null )
					{
						g.Graphics.Transform = tr;
					}
				}
				base.Draw( g );
				PritezaGraphic2D vg = g as PritezaGraphic2D;
				Draw( vg );

				// Restores the matrix saved before drawing.
				if( Transformation != null )
				{
					g.Graphics.Transform = oldTransform;
				}
			}
		}
		
		public static Matrix GetResultTransformation( Graphic2D g )
		{
			if( Transformation == null )
			{
				return null;
			}

			// Transformation followed by the inverse of the device matrix. A non-invertible device
			// matrix is used as it is.
			Matrix result = Transformation.Clone();
			using( Matrix gTransform = g.GetMatrix() )
			{
				if( gTransform.IsInvertible )
				{
					gTransform.Invert();
				}

				result.Multiply( gTransform );
			}

			return result;
		}

		/// <summary>
		/// Метод вывода на графическое устройство
		/// </summary>
		/// <param name="vg">Графич. устройство</param>
		protected virtual void Draw( PritezaGraphic2D vg )
		{

		}

		/// <summary>
		/// Установка свойств масштаба и матрицы преобразования
		/// </summary>
		public static void SetTransformationProperties( double scale, Matrix transformation )
		{
			Scale = scale;
			// Stores a clone; the setter disposes the previous matrix, so callers keep ownership
			// of theirs.
			Transformation = (Matrix)transformation.Clone();
		}

		/// <summary>
		/// Сброс масштаба и матрицы преобразования к значениям по умолчанию
		/// </summary>
		public static void ResetTransformation()
		{
			Scale = 1;
			Transformation = new Matrix();
		}

		#endregion

		#region Properties

		//
		// Матрица экранного преобразования
		//
		public static Matrix Transformation
		{
			get
			{
				return transformation;
			}
			set
			{
				if( transformation != null && transformation != value )
				{
					transformation.Dispose();
				}
				transformation = value;
			}
		}

		//
		// Масштаб для приведения к реальным координатам
		//
		public static double Scale
		{
			// get accessor
			get
			{
				return scale;
			}
			// set accessor
			set
			{
				if( Math.Abs( value - 0.0 ) < 0.00000001 )
				{
					scale = value;
				}
				scale = value;
			}
		}

		public static double Angle
		{
			get
			{
				return angle;
			}
			set
			{
				angle = value;
			}
		}

		/// <summary>
		/// Проверяет, нужно ли вносить экранные поправки
		/// </summary>
		public static bool NotNeedTransformation
		{
			get
			{
				// Screen corrections are skipped outside output mode and on custom output pages.
				return !PritezaView.OutputMode || DraftElementManager.GetAssociatedMode().Object is CustomOutputPage;
			}
		}

		#endregion
		
		#region Private Fields

		//
		// Private Fields
		//

		private static double scale = 1.0;
		private static double angle;
		private static Matrix transformation;
		
		#endregion

	}
}
