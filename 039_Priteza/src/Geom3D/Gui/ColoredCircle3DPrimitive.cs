using System.Drawing;

namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// Цветной 3D круг.
    /// </summary>
    public class ColoredCircle3DPrimitive : GuiPrimitive
    {
        /// <summary>
        /// Центр.
        /// </summary>
        public Point3D Center { get; set; }

        /// <summary>
        /// Нормаль круга.
        /// </summary>
        public Vector3D Normal { get; set; }

        /// <summary>
        /// Радиус.
        /// </summary>
        public float Radius { get; set; }

        /// <summary>
        /// Количество сегментов.
        /// </summary>
        public int NumberSegments { get; set; }

        /// <summary>
        /// Цвет.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Если задать TRUE, то круг будет всегда видимым.
        /// </summary>
        public bool IsVisibleBehindObjectsInSpace { get; set; }

        // If this is set to TRUE, then circle will be rotated to camera

        /// <summary>
        /// Если задано true, то круг будет перпендикулярен к камере.
        /// False по умолчанию.
        /// </summary>
        public bool IsCameraFaced { get; set; }

        /// <summary>
        /// Длина дуги.
        /// </summary>
        public float ArcLenght { get; set; }

        /// <summary>
        /// Центр дуги.
        /// </summary>
        public Point3D ArcCenter { get; set; } 

        /// <summary>
        /// Includes the arc fields, so changing the arc alone changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ((((((((17 * 23 + Center.GetHashCode()) * 23 + Normal.GetHashCode()) * 23 + Radius.GetHashCode()) * 23 + NumberSegments.GetHashCode()) * 23 +
                Color.GetHashCode()) * 23 + IsVisibleBehindObjectsInSpace.GetHashCode()) * 23 + IsCameraFaced.GetHashCode()) * 23 + ArcLenght.GetHashCode()) * 23 + ArcCenter.GetHashCode();
        }
    }
}
