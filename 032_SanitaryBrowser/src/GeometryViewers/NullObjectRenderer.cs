/*
 * Provides an ObjectRenderer that does nothing: ticks and object assignments are accepted and
 * ignored.
 */
using System.Windows.Forms;
using CommonClasses.CustomWinControls;


using ErrorHandler;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.XmlUtility;
using Priteza.Wrapper3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Model;
using Priteza.Datamodel.Table.TableData;
using Priteza.Datamodel.Model.PropertyTypes;


using Priteza.Geom3D;

using Priteza.Datamodel.Settings;
using Priteza.Datamodel.Model.PfPropertyTypes;

using Priteza.Geom3D.Primitives;


using Priteza.Datamodel.Template;


namespace GeometryViewers
{
    /// <summary>
    /// Its Tick overloads and SetObject3D have empty bodies, so code can use this object without a
    /// null check and nothing is drawn or updated.
    /// </summary>
    internal class NullObjectRenderer : ObjectRenderer
    {
        public override void Tick()
        {

        }
        public override void Tick(float dx, float dy)
        {

        }
        public override void Tick(float x, float y, float z)
        {

        }
        public override void SetObject3D(Object3D noktalar)
        {

        }

        public NullObjectRenderer()
            : base()
        {

        }



    }
}
