/*
 * Fits the current standard mural to the floor's tile grid through FitMuralToTileGridCommand.
 * IsTileableMural requires a StandardMural with a global connector at Z of zero, and a tiled
 * region somewhere under the floor's main region. Execute runs only after that check passes in
 * CommandBase.
 */
using System;
using Priteza.Framework;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
    public class TileFitCommand : MuralCommandBase
    {
        #region Components

        #region Constructors
        #endregion //Constructors

        #endregion //Components

        #region Overridden methods
        public override bool CanExecute
        {
            get
            {
                return TileFitCommand.IsTileableMural(Get.CurMural);
            }
        }

        public static bool IsTileableMural(Mural mural)
        {
            if (mural?.GlobalConnector == null)
            {
                return false;
            }

            if (!(mural is StandardMural))
            {
                return false;
            }

            // The connector's Z must lie within 0.001 of zero: Z = 0.0005 passes, Z = 0.002 fails.
            if (Math.Abs(mural.GlobalConnector.Location.Z) > 0.001)
            {
                return false;
            }

            return IsTileGrid();
        }

        private static bool IsTileGrid()
        {
            // Any missing link from room to main region yields null through the null-conditional
            // chain, and thus false.
            MainRegion mainRegion = Get.CurRoom?.Floor?.TopFace?.Surface?.MainRegion;
            if (mainRegion == null)
            {
                return false;
            }

            // One TiledRegion anywhere in the hierarchy is enough; with none, the result is false.
            foreach (var item in mainRegion.RegionsInHiererhy)
            {
                if (item is TiledRegion)
                {
                    return true;
                }
            }
            return false;
        }

        private Double MaxDistanceToFitTileGrid
        {
            get { return Get.PritezaSettings.CurrentUserSettings.MaxDistanceToFitTileGrid; }
        }

        /// <summary>
        /// Fits the current standard mural to the tile grid.
        /// </summary>
        protected override void Execute()
        {
            StandardMural __mural = Get.CurMural as StandardMural;

            if (__mural == null)
            {
                return;
            }
            new FitMuralToTileGridCommand(__mural).Invoke(true);
        }

        #endregion //Overridden methods
    }
}
