/*
 * Fits the tile grid to the wall of the current mural. It is enabled only for a StandardMural that
 * has a global connector.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    public class StandardMuralCommand : MuralCommandBase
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
                return StandardMuralCommand.IsStandardMuralConnected(Get.CurMural);
            }
        }

        public static bool IsStandardMuralConnected(Mural mural)
        {
            // The null-conditional covers both a null mural and a null connector, so either one
            // gives false before the type test.
            if (mural?.GlobalConnector == null)
            {
                return false;
            }

            if (!(mural is StandardMural))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Fits the tile grid on the wall of the current standard mural.
        /// </summary>
        protected override void Execute()
        {
            // The current mural is cast again here; if it is not a StandardMural, nothing happens.
            StandardMural __mural = Get.CurMural as StandardMural;

            if (__mural == null)
            {
                return;
            }

            new FitTileGridOnWallCommand(__mural).Invoke(true);
        }

        #endregion //Overridden methods
    }
}
