using System;
using System.Collections.Generic;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Geom2D;
using GalmeRel;
using Priteza.Datamodel.Common;

namespace Priteza.Wrapper3D
{
	/// <summary>
	/// A list of wrapper objects that share one WrapperObjectType and one transform.
	/// </summary>
	public class WrapperObjectCollection: List<WrapperObject>
	{
		private WrapperObjectType type;
		public WrapperObjectType Type { get { return this.type; } private set { this.type = value; } }

		private ITransform3D transform = IdentityTransform.Instance;

		public WrapperObjectCollection( WrapperObjectType type )
		{
			Type = type;
		}

		public WrapperObjectCollection( WrapperObject item, WrapperObjectType type )
		{
			Type = type;
			Add( item );
		}

		///<summary>
		/// this method adds only one element at the time
		/// if obj is group we recurse inside the group
		/// and add all its members
		///</summary>
		public void Add( Object3D obj )
		{
			if (obj is Object3DGroup)
			{
				foreach (Object3D childObj in ((Object3DGroup) obj).Children)
					this.Add( childObj );
			}
			else if (obj is MaterialObejct3D)
			{
				MaterialObejct3D materialObject = (MaterialObejct3D) obj;
				// Material objects without geometry are skipped silently; they produce no wrapper.
				if (materialObject.Geometry != null)
				{
					WrapperObject wo = null;
					// The light check has to come first because a LightMaterialObject3D also
					// passes the MaterialObejct3D test above.
					if (obj is LightMaterialObject3D)
					{
						wo = new WrapperObject( obj as LightMaterialObject3D );
					}
					else
					{
						wo = new WrapperObject( materialObject );
					}
					wo.AssociatedObject = materialObject;
					Add( wo );
				}
			}
			// A missing part (null) gives no wrapper, as a part without geometry above.
			else if (obj != null)
				throw new NotSupportedException( "object of type " + obj.GetType().Name + " not supported" );
		}

		public void Add( Priteza.Geom2D.Triangulation.IndexedTriangleCollection triangles, Priteza.Datamodel.Architect.PlaneSurface surface, Priteza.Geom2D.Shapes.AffineTransform transform )
		{
			Add( WrapperObject.BuildTriangles( triangles, surface.Plane, surface, transform ) );
		}

		public ITransform3D Transform { get { return this.transform; } set { this.transform = value; } }
	}
}
