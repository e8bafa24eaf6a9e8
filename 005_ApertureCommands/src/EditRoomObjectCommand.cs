/*
 * Menu command offered when the current room object exists and is not an Impact. Running it passes
 * that current object to SanitaryCategoryResolver.SwitchActiveMural.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Impacts;

namespace ApertureCommands
{

	public class EditRoomObjectCommand : ActionBase
	{

        /// <summary>
        /// Флаг возможности команды: <see cref="EditRoomObjectCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get { 
                RoomObject obj = Priteza.Framework.Get.CurRoomObject;
                return ((obj != null) && (!(obj is Impact)));
            }
        }

        protected override void OnInitialize()
        {
            SanitaryCategoryResolver.SwitchActiveMural(Priteza.Framework.Get.CurRoomObject);
        }
    }
    
    
}
