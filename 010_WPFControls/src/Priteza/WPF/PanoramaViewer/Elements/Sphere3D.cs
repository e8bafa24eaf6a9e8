/*
 * Renders a sphere as a 3D element. Changing any geometry or material property calls
 * InvalidateModel, which makes WPF call OnUpdateModel. That method builds a GeometryModel3D from
 * Tessellate and assigns it to Model, which the base class copies into Visual3DModel. Tessellate
 * lays a ThetaDiv by PhiDiv grid over longitude and latitude, with positions, unit normals and
 * texture coordinates spanning 0 to 1 in both directions.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Priteza.WPF.PanoramaViewer.Elements
{
	public class Sphere3D : ModelUIElement3D
	{
		/// <summary>
		/// Both material properties share MaterialPropertyChanged, so a change to either one
		/// rebuilds the whole model, mesh included.
		/// </summary>
		public static readonly DependencyProperty MaterialProperty =
            DependencyProperty.Register("Material", typeof(Material), typeof(Sphere3D), new UIPropertyMetadata(null, MaterialPropertyChanged));

        public static readonly DependencyProperty BackMaterialProperty =
            DependencyProperty.Register("BackMaterial", typeof(Material), typeof(Sphere3D), new UIPropertyMetadata(null, MaterialPropertyChanged));

        private static void MaterialPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Sphere3D)d).InvalidateModel();
        }

        public static readonly DependencyProperty CenterProperty =
            DependencyProperty.Register("Center", typeof(Point3D), typeof(Sphere3D), new PropertyMetadata(new Point3D(0, 0, 0), CenterPropertyChanged));

        public static readonly DependencyProperty ThetaDivProperty =
            DependencyProperty.Register("ThetaDiv", typeof(int), typeof(Sphere3D), new PropertyMetadata(30, ThetaDivPropertyChanged));

        private static void ThetaDivPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Sphere3D)d).InvalidateModel();
        }

        public static readonly DependencyProperty PhiDivProperty =
            DependencyProperty.Register("PhiDiv", typeof(int), typeof(Sphere3D), new PropertyMetadata(30, PhiDivPropertyChanged));

        private static void PhiDivPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Sphere3D)d).InvalidateModel();
        }

        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register("Radius", typeof(double), typeof(Sphere3D), new PropertyMetadata(1.0, RadiusPropertyChanged));

        private static void RadiusPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Sphere3D)d).InvalidateModel();
        }

        protected override void OnUpdateModel()
		{
			GeometryModel3D model = new GeometryModel3D();
			model.Geometry = Tessellate();
            // With no Material set, the sphere falls back to the blue diffuse plus white specular
            // group from CreateMaterial.
            model.Material = Material ?? CreateMaterial(Brushes.Blue);
            model.BackMaterial = BackMaterial;
			Model = model;
		}

        static Material CreateMaterial(Brush brush)
        {
            return new MaterialGroup
            {
                Children = { new DiffuseMaterial(brush), 
                             new SpecularMaterial(Brushes.White, 80) 
                }
            };
        }

        /// <summary>
        /// Write-only: wraps the brush in a diffuse plus specular (power 80) group and stores it as
        /// Material, which in turn rebuilds the model.
        /// </summary>
        public Brush Fill
        {
            set { Material = CreateMaterial(value); }
        }

        public Material Material
        {
            get { return (Material)GetValue(MaterialProperty); }
            set { SetValue(MaterialProperty, value); }
        }

        public Material BackMaterial
        {
            get { return (Material)GetValue(BackMaterialProperty); }
            set { SetValue(BackMaterialProperty, value); }
        }

        public Point3D Center
        {
            get { return (Point3D)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        private static void CenterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Sphere3D)d).InvalidateModel();
        }

        public int ThetaDiv
        {
            get { return (int)GetValue(ThetaDivProperty); }
            set { SetValue(ThetaDivProperty, value); }
        }

        public int PhiDiv
        {
            get { return (int)GetValue(PhiDivProperty); }
            set { SetValue(PhiDivProperty, value); }
        }

        public double Radius
        {
            get { return (double)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

		internal MeshGeometry3D Tessellate()
		{
            int N = ThetaDiv;   // Horizontal slice count
            int M = PhiDiv;  // Vertical slice count
			double r = Radius;

            double dTheta = 2 * System.Math.PI / N;
            double dPhi = System.Math.PI / M;

			MeshGeometry3D mesh = new MeshGeometry3D();

            // Builds (PhiDiv + 1) rows of (ThetaDiv + 1) vertices. The last column repeats the
            // first position so texture u reaches exactly 1 at the seam. With the defaults of 30
            // and 30, that is 31 * 31 = 961 vertices.
            for (int vSlice = 0; vSlice <= M; vSlice++)
            {
                // phi runs from 0 at the top pole (y = +1) to pi at the bottom pole (y = -1);
                // theta goes once around the Y axis.
                double phi = vSlice * dPhi;
                for (int hSlice = 0; hSlice <= N; hSlice++)
                {
                    double theta = hSlice * dTheta;
                    double x = System.Math.Cos(theta) * System.Math.Sin(phi);
                    double z = System.Math.Sin(theta) * System.Math.Sin(phi);
                    double y = System.Math.Cos(phi);

					Point3D position = new Point3D(Center.X + r * x, Center.Y + r * y, Center.Z + r * z);
					// The normal is the unit direction taken before scaling by r and offsetting by
					// Center, so it holds for any Radius or Center.
					Vector3D normal = new Vector3D(x, y, z);
					Point texcoords = new Point(theta / (2 * System.Math.PI), phi / System.Math.PI);

					mesh.Positions.Add(position);
					mesh.Normals.Add(normal);
					mesh.TextureCoordinates.Add(texcoords);
                }
            }

            // Each grid cell becomes two triangles. The vertex at row v, column h has index v * (N
            // + 1) + h; cur0 and cur1 hold columns, while next0 and next1 hold the start offsets
            // of the current and next row. The defaults give 30 * 30 * 2 = 1800 triangles, or 5400
            // indices. A ThetaDiv or PhiDiv of zero or less yields no triangles.
            for (int vSlice = 0; vSlice < M; vSlice++)
            {
                for (int hSlice = 0; hSlice < N; hSlice++)
                {
                    int cur0 = hSlice;
                    int cur1 = hSlice + 1;
                    int next0 = vSlice * (N + 1);
                    int next1 = (vSlice + 1) * (N + 1);

					mesh.TriangleIndices.Add(cur0 + next0);
					mesh.TriangleIndices.Add(cur0 + next1);
					mesh.TriangleIndices.Add(cur1 + next0);

					mesh.TriangleIndices.Add(cur1 + next0);
					mesh.TriangleIndices.Add(cur0 + next1);
					mesh.TriangleIndices.Add(cur1 + next1);
                }
            }

			// Freezing makes the mesh immutable once it is handed to the model.
			mesh.Freeze();

			return mesh;
        }
    }
}
