using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Regions
{
	/// <summary>
	/// Представляет сетку плиток региона
	/// </summary>
	[Serializable]
	public class TiledRegionGrid : DeepCloneable, ISerializable
	{
		TiledRegion m_tiledRegion;

		internal TiledRegionGrid(TiledRegion tiledRegion)
		{
			this.m_tiledRegion = tiledRegion;
		}

		private TiledRegion Region
		{
			get { return this.m_tiledRegion; }
		}

		/// <summary>
		/// Возвращает начальную точку расчета плиток.
		/// </summary>
		public Point2D StartingPoint
		{
			get { return Region.StartingPoint; }
		}

		/// <summary>
		/// Угол поворота сетки в радианах.
		/// </summary>
		public double Angle
		{
			get
			{
				double curAngle = this.Region.TileGridAngle;
				if (this.Region.TilingSchema != null)
				{
					curAngle += this.Region.TilingSchema.TileAngle;
				}
				return curAngle;
			}
		}

		/// <summary>
		/// Ширина плитки
		/// </summary>
		public double Width
		{
			get
			{
				if (this.Region.TilingSchema == null)
				{
					return 0;
				}
				return this.Region.TilingSchema.MainTile.Width
					+ this.Region.TilingSchema.MainTile.JointSize * this.Region.JointSettings.InsideJointKoef
					+ this.Region.JointSettings.InsideExtraJoint;
			}
		}

		/// <summary>
		/// Высота плитки
		/// </summary>
		public double Height
		{
			get
			{
				if (this.Region.TilingSchema == null)
				{
					return 0;
				}
				return this.Region.TilingSchema.MainTile.Height
					+ this.Region.TilingSchema.MainTile.JointSize * this.Region.JointSettings.InsideJointKoef
					+ this.Region.JointSettings.InsideExtraJoint;
			}
		}

		/// <summary>
		/// Возвращает true, если сетка есть.
		/// </summary>
		public bool HasGrid
		{
			get { return this.Region.TilingSchema != null; }
		}

		/// <summary>
		/// Instantiates this object from serialized data.
		/// </summary>
		/// <param name="info">Serialized data.</param>
		/// <param name="context">Object identifying the serialization stream.</param>
		/// <remarks>
		/// If an exception is thrown while deserializing the first object in a stream, that stream might not be freed properly and any following attempts to deserialize 
		/// that stream might not be successful. Therefore,  if you aren't sure whether or not an object was used after an exception was thrown, do not mark its type 
		/// NonSerializedAttribute.
		/// </remarks>
		protected TiledRegionGrid(SerializationInfo info, StreamingContext context)
		{
			this.m_tiledRegion = (TiledRegion)info.GetValue("m_tiledRegion", typeof(TiledRegion));
		}

		/// <summary>
		/// Returns a SerializationInfo containing all the information to serialize this object with an instance of SerializationInfo.
		/// </summary>
		/// <param name="info">The System.Runtime.Serialization.SerializationInfo with data about the exception being thrown.</param>
		/// <param name="context">Contextual information about the source or destination.</param>
		/// <remarks>
		/// If an exception is thrown while deserializing the first object in a stream, that stream might not be freed properly and any following attempts to deserialize 
		/// that stream might not be successful. Therefore,  if you aren't sure whether or not an object was used after an exception was thrown, do not mark its type 
		/// NonSerializedAttribute.
		/// </remarks>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_tiledRegion", this.m_tiledRegion);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new TiledRegionGrid(this, mapDict);
		}

		/// <summary>
		/// The owner is deep-cloned through the shared mapDict.
		/// </summary>
		private TiledRegionGrid(TiledRegionGrid srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			this.m_tiledRegion = (TiledRegion)srcObj.m_tiledRegion.DeepClone(mapDict);
		}
	}
}
