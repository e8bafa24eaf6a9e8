using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
	/// <summary>
	/// Представляет базовый класс видимого региона.
	/// </summary>
	[Serializable]
	public abstract class VisibleRegion : Region
	{
		/// <summary>
		/// Static, so one counter is shared by every region.
		/// </summary>
		private static uint m_selectionIndex;

		/// <summary>
		/// Задает или определяет, выделен ли регион.
		/// </summary>
		public bool Selected
		{
			get { return SelectionIndex > 0; }
			set
			{
				if (value)
				{
					if (SelectionIndex > 0)
					{
						return;
					}
					SelectionIndex = ++m_selectionIndex;
				}
				else
				{
					if (SelectionIndex > 0)
					{
						m_selectionIndex--;
					}
					SelectionIndex = 0;
				}
			}
		}

		/// <summary>
		/// Позволяет задать индекс выделения. Чем индекс больше, чем выше уровень выделения.
		/// </summary>
		public uint SelectionIndex { get; private set; }

		/// <summary>
		/// Используется для задания типа сетки
		/// </summary>
		public RegionTypes RegionType { get; set; }

		/// <summary>
		/// Позволяет определять, может ли пользователь редактировать данный регион
		/// </summary>
		public bool IsEditable { get; set; }

		/// <summary>
		/// Система координат облицовки. Не является трансформацией относительно мировых координат.
		/// </summary>
		private AffineTransform m_uvTransform;

		/// <summary>
		/// Возвращает и задает матрицу координат тектуры на облицвоке.
		/// </summary>
		public AffineTransform UVTransform
		{
			get { return m_uvTransform ?? (m_uvTransform = AffineTransform.BuildDefaultUVTransform()); }
			set { m_uvTransform = value; }
		}

		public BuildingMaterial BuildingMaterial { get; set; }

		public List<Shape> ConstructionShape { get; set; }

		/// <summary>
		/// Возвращает Bounds группы конструкционной формы для данного MainRegion
		/// </summary>
		public Rectangle2D GetConstructionShapeBounds()
		{
			if (ConstructionShape == null || ConstructionShape.Count == 0)
			{
				var initBounds = (FullArea ?? Area);
				if (initBounds == null)
				{
					return null;
				}
				return initBounds.GetBounds();
			}
			Area area = new Area();
			foreach (Shape subShape in ConstructionShape)
			{
				area.Add(subShape);
			}
			return area.GetBounds();
		}

		public RegionAllocationTypes AllocationType { get; set; }

		/// <summary>
		/// The UV transform is cloned so the copy does not share it.
		/// </summary>
		public override Region Clone()
		{
			VisibleRegion result = (VisibleRegion)base.Clone();
			result.IsEditable = IsEditable;
			result.RegionType = RegionType;
			if (m_uvTransform != null)
			{
				result.m_uvTransform = m_uvTransform.Clone();
			}
			return result;
		}

		/// <summary>
		/// Construction shapes are dropped after a transform, so bounds fall back to FullArea or
		/// Area.
		/// </summary>
		public override void Transform(AffineTransform matrix)
		{
			base.Transform(matrix);
			ConstructionShape = null;
		}

		protected VisibleRegion()
		{
			IsEditable = true;
			BuildingMaterial = BuildingMaterialConstructor.ConstructEmptyBuildingMaterial();
		}

		public abstract double GetThickness(Point2D point);

		/// <summary>
		/// Instantiates this object from serialized data.
		/// </summary>
		/// <param name="info">Serialized data.</param>
		/// <param name="context">Object identifying the serialization stream.</param>
		protected VisibleRegion(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			this.IsEditable = info.GetBoolean("m_isEditable");
			this.RegionType = (RegionTypes)info.GetValue("m_regionType", typeof(RegionTypes));
			this.m_uvTransform = (AffineTransform)info.GetValue("m_uvTransform", typeof(AffineTransform));

			SerializationInfoEx infoEx = new SerializationInfoEx(info);
			this.AllocationType = infoEx.GetValue("AllocationType", RegionAllocationTypes.Undefined);
			this.ConstructionShape = infoEx.GetValue("ConstructionShape", (List<Shape>)null);
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_isEditable", this.IsEditable);
			info.AddValue("m_regionType", this.RegionType);
			info.AddValue("m_uvTransform", this.m_uvTransform);
			info.AddValue("ConstructionShape", ConstructionShape);
			info.AddValue("AllocationType", AllocationType);
		}

		/// <summary>
		/// Each construction shape is copied, so the clone shares no shape objects with the source.
		/// </summary>
		protected VisibleRegion(VisibleRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			this.BuildingMaterial = DeepCloneable.CopyIfNotNull(srcObj.BuildingMaterial, mapDict);
			this.IsEditable = srcObj.IsEditable;
			this.RegionType = srcObj.RegionType;
			this.AllocationType = srcObj.AllocationType;
			this.m_uvTransform = (srcObj.m_uvTransform == null ? null : srcObj.m_uvTransform.Clone());
			this.ConstructionShape = null;
			if (srcObj.ConstructionShape != null)
			{
				this.ConstructionShape = new List<Shape>();
				foreach (Shape subShape in srcObj.ConstructionShape)
				{
					this.ConstructionShape.Add(subShape.Copy());
				}
			}
		}
	}
}
