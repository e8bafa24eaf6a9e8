/*
 * Mirrors the current free border region along a direction fixed at construction, passing a null
 * region to BorderCommands. The constructor also sets the menu title. The command needs a view and
 * a current free border region.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class FreeBorderCommand2 : RegionCommandBase4
    {
        private readonly Vector2D mirrorDirection;

        /// <param name="title">The menu entry's title, the name of the mirror axis.</param>
        public FreeBorderCommand2(string title, Vector2D mirrorDirection)
        {
            Title = title;
            this.mirrorDirection = mirrorDirection;
        }


        protected override void OnInitialize()
        {

            BorderCommands.MirrorFreeBorder(this.mirrorDirection, (FreeBorderRegion)null);
        }


        public override bool IsAvailable
        {
            get
            {
                return View != null && Get.CurRegion is FreeBorderRegion;
            }
        }
    }
}
