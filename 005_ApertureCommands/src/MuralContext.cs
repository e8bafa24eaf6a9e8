/*
 * Builds the mural that the paint or copy mural command places, choosing the mural class and its
 * starting sizes from a creation type fixed at construction. CreateMural reads the current user
 * settings on each call through the UserSettings property, so changed settings apply to the next
 * mural without a new context. For the clipboard type it returns a deep clone of the clipboard's
 * mural, which it gets through getMuralFromClipboard.
 */
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    /// <summary>
    ///Paint Mural command helper -  only <see cref="CreateMuralType"></see>
    /// </summary>
    public class MuralContext
    {
        /// <summary>
        /// Set only by the constructor and never changed, so every CreateMural call on one instance
        /// builds the same kind of mural.
        /// </summary>
        private Priteza.Framework.UI.Auxiliary.CreateMuralType mType;
        public MuralContext(Priteza.Framework.UI.Auxiliary.CreateMuralType type)
        {
            this.mType = type;
        }

        /// <summary>
        /// Paint mural/Copy mural 
        /// </summary>
        public Priteza.Framework.UI.Auxiliary.CreateMuralType MuralCreationType
        {
            get { return this.mType; }
        }


        /// <summary>
        /// Read anew on every access rather than cached, so each size lookup in CreateMural sees
        /// the settings current at that moment.
        /// </summary>
        protected Priteza.Framework.Settings.UserSettings UserSettings
        {
            get { return Get.PritezaSettings.CurrentUserSettings; }
        }


        /// <summary>
        /// A new mural of the creation type, sized from the user settings; a copy of the mural on
        /// the clipboard for FromClipboard (null when there is none). Countertops start as a block
        /// that their command sizes and turns into a countertop.
        /// </summary>
        public Mural CreateMural()
        {
            Mural mural;
            switch (mType)
            {
                case CreateMuralType.Block:
                case CreateMuralType.Countertop:
                    mural = new StandardMural();
                    SetSize(mural, UserSettings.BlockWidth, UserSettings.BlockThickness, UserSettings.BlockHeight);
                    break;
                case CreateMuralType.Corner:
                    mural = new CornerMural();
                    SetSize(mural, UserSettings.CornerWidth, UserSettings.CornerThickness, UserSettings.CornerHeight);
                    break;
                case CreateMuralType.Column:
                    mural = new ColumnMural();
                    SetSize(mural, UserSettings.ColumnWidth, UserSettings.ColumnThickness, UserSettings.ColumnHeight);
                    break;
                case CreateMuralType.Free:
                    // The footprint is a rectangle at the origin built from the block thickness
                    // and then the block width; only its height comes from the free mural setting.
                    mural = new FreeMural(new Priteza.Geom2D.Shapes.Area(new Priteza.Geom2D.Shapes.Rectangle2D(0, 0, UserSettings.BlockThickness, UserSettings.BlockWidth)));
                    mural.Height = UserSettings.FreeMuralHeight;
                    break;
                // The roof corner kinds get no sizes here; only their corner type is passed to the
                // constructor.
                case CreateMuralType.RoofCorner:
                    mural = new RoofCornerMural(RoofCornerTypes.Standard);
                    break;
                case CreateMuralType.RoofCornerTriangular:
                    mural = new RoofCornerMural(RoofCornerTypes.Triangular);
                    break;
                case CreateMuralType.PipeShaft:
                    mural = new PipeShaftMural(UserSettings.PipeShaftWidth, UserSettings.PipeShaftThickness, UserSettings.PipeShaftSideThickness);
                    break;
                case CreateMuralType.FromClipboard:
                    // The null-conditional skips the clone when the clipboard holds no mural, and
                    // the as cast yields null if the clone is not a Mural, so this branch can
                    // return null.
                    mural = getMuralFromClipboard()?.DeepClone() as Mural;
                    break;
                // Any creation type not listed above gets a StandardMural with the divider sizes.
                default:
                    mural = new StandardMural();
                    SetSize(mural, UserSettings.DividerWidth, UserSettings.DividerThickness, UserSettings.DividerHeight);
                    break;
            }
            return mural;
        }

        /// <summary>
        /// Sets the three dimensions in the order width, thickness, height; each caller passes the
        /// matching width, thickness and height settings of one mural kind.
        /// </summary>
        private static void SetSize(Mural mural, double width, double thickness, double height)
        {
            mural.Width = width;
            mural.Thickness = thickness;
            mural.Height = height;
        }

        private static Mural getMuralFromClipboard()
        {
            IClipboardData clipboardData = Clipboard.GetData();

            if (clipboardData == null)
                return null;

            // Returns null both when the clipboard is empty and when it holds something other than
            // a Mural.
            return clipboardData.Object as Mural;
        }
    }
}
