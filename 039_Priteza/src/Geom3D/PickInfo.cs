/*
 * Holds the result of one pick: the picked object, the hit point, its distance and three further
 * points, all set only by the constructor.
 */
using System;
using System.Drawing;

namespace Priteza.Geom3D {
	public class PickInfo {
		public PickInfo( Object pickObject, Point3D point, Single distance, Point3D v0, Point3D v1, Point3D v2 ) {
			Point = point;
			Distance = distance;
			PickObject = pickObject;
			V0 = v0;
			V1 = v1;
			V2 = v2;
		}

		public Object PickObject { get; private set; }
		public Point3D Point { get; private set; }
		public Single Distance { get; private set; }
		public Point3D V0 { get; private set; }
		public Point3D V1 { get; private set; }
		public Point3D V2 { get; private set; }
	}
}
