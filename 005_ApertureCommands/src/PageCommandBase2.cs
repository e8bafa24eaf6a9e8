/*
 * Base for commands that act on a custom output page. On mouse down, the attachment, or the
 * framework's current custom page when none is given, is passed on to MenuCommand. OnExecute
 * stores whatever attachment it receives as Page. The command is enabled, and by default
 * available, only while Page is set.
 */
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Базовый класс для работы с этапами оформления.
    /// </summary>
    public abstract class PageCommandBase2 : MenuCommand
    {
        protected CustomOutputPage Page { get; private set; }

        /// <summary>
        /// Флаг возможности команды: <see cref="PageCommandBase2"/>.
        /// </summary>
        public override bool IsEnabled { get { return (Page != null); } }

        /// <summary>
        /// Флаг возможности команды: <see cref="PageCommandBase2"/>.
        /// </summary>
        public override bool IsAvailable { get { return IsEnabled; } }

        /// <summary>
        /// Dereferences Page, so read it only while IsEnabled is true.
        /// </summary>
        protected OutputablePageElement CurrentElement { get { return Page.CurrentElement; } }

        public override void OnMouseDown(PritezaView view, Point2D position, object attachment)
        {
            // A caller that passes no attachment gets the current custom page, so commands built
            // inside menus still find a page.
            attachment = attachment ?? Priteza.Framework.Get.CurrentCustomPage;
            base.OnMouseDown(view, position, attachment);
        }

        protected override void OnExecute(object attachment)
        {
            if (attachment == null)
            {
                Page = null;
                return;
            }
            // An attachment that is not a CustomOutputPage also leaves Page null through the as
            // cast, which disables the command.
            Page = attachment as CustomOutputPage;
        }
    }

}
