/*
 * Shows a textured square ground plane as one GUI geometry primitive, built from the current size,
 * center, texture and tile size. Each setter checks its value and clears the validity flag only
 * when the value differs. Reading Primitives rebuilds the geometry while that flag is false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Datamodel.Architect.Connectors;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Priteza.Geom3D.GUI
{
	public class LandGrid : GuiElement
	{
		private readonly GeometryPrimitive m_gridGeometryPrimitive;
		/// <summary>
		/// The flag starts false, so the first read of Primitives builds the geometry.
		/// </summary>
		private bool m_isElementValid;
		private readonly GuiPrimitive[] m_primitives;
		private float m_landSize;
		private Point3DF m_landCenter;
		private ITextureSource m_tileTexture;
		private SizeF m_tileSize;

		public override IList<GuiPrimitive> Primitives
		{
			get
			{
				if (!m_isElementValid)
				{
					UpdateLandGrid();
				}
				return m_primitives;
			}
		}

		public float LandSize
		{
			set
			{
				// Zero or negative sizes throw; an equal value is ignored and leaves the flag as
				// it is.
				if (value <= 0)
				{
					throw new ArgumentException("Size of the land should be greater than zero", "value");
				}
				if (!Equals(m_landSize, value))
				{
					m_landSize = value;
					m_isElementValid = false;
				}
			}
			get
			{
				return m_landSize;
			}
		}

		public Point3DF LandCenter
		{
			set
			{
				if (!Equals(m_landCenter, value))
				{
					m_landCenter = value;
					m_isElementValid = false;
				}
			}
			get
			{
				return m_landCenter;
			}
		}

		public ITextureSource TileTexture
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value", "Tile texture is not valid.");
				}
				if (!Equals(m_tileTexture, value))
				{
					m_tileTexture = value;
					m_isElementValid = false;
				}
			}
			get
			{
				return m_tileTexture;
			}
		}

		public SizeF TileSize
		{
			set
			{
				// A zero or negative value in either dimension throws.
				if (value.Width <= 0 || value.Height <= 0)
				{
					throw new ArgumentException("Size of the tile should be greater than zero", "value");
				}
				if (!Equals(m_tileSize, value))
				{
					m_tileSize = value;
					m_isElementValid = false;
				}
			}
			get
			{
				return m_tileSize;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LandGrid"/> class.
		/// </summary>
		/// <param name="name">Element name</param>
		public LandGrid(string name, Point3DF landCenter, float landSize,
		                ITextureSource tileTexture, SizeF tileSize)
			: base(name)
		{
			// The values go through the setters so the same checks apply; an invalid argument
			// throws before the primitive is created.
			LandCenter = landCenter;

			LandSize = landSize;

			TileTexture = tileTexture;

			TileSize = tileSize;

			// The single primitive is created once and kept, and Primitives returns an array
			// holding just this instance.
			m_gridGeometryPrimitive = new GeometryPrimitive {IsUnboundProjectionMode = true, IsAnisotropeTextureFiltering = true, Pool = GuiRenderPool.PostAntialising};
			m_primitives = new GuiPrimitive[] {m_gridGeometryPrimitive};
		}

		private void UpdateLandGrid()
		{
			// Updates the same primitive object with the texture, a white tint and a new plane
			// built from size, center and tile size.
			m_gridGeometryPrimitive.Texture = TileTexture;
			m_gridGeometryPrimitive.Color = Color.White;
			m_gridGeometryPrimitive.Geometry = GeometryBuilder.BuildXYPlaneRect(LandSize, LandCenter, TileSize, false);
		}
	}
}
