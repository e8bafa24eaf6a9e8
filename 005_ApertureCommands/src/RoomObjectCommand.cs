/*
 * Menu command offered while a room object is current. Running it calls
 * MuralSizing.DeleteCurrentRoomObject, which takes no argument from this command.
 */
using Priteza.Framework;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Sanitary;

namespace ApertureCommands
{

	public class RoomObjectCommand : ActionBase
	{
        /// <summary>
        /// Флаг возможности команды: <see cref="RoomObjectCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get 
            { 
                return Priteza.Framework.Get.CurRoomObject != null;
            }
        }

        protected override void OnInitialize()
        {
            MuralSizing.DeleteCurrentRoomObject();
        }

    }
}
