using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom2D
{
    public interface IShapeEditable
    {
        // wird zum editieren verwendet,
        // da der Zugriff auf das Shape Element sowohl mit lese als
        // auch mit schreibzugriff benötigt wird.
        Area Shape
        {
            // Get-only, but the returned Area is the object that is edited, so changes reach the
            // shape itself.
            get;
        }

        Point2D Origin
        {
            get;
        }

        /// <summary>
        /// Unit direction of the local X axis that goes with Origin.
        /// </summary>
        Vector2D OrtX
        {
            get;
        }
    }
}
