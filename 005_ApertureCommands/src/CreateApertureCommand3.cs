/*
 * Creates an aperture across two walls as two halves. One half is placed at the background wall's
 * end point and the other at the foreground wall's start point, each through
 * CreateApertureCommand2. The halves come either from a given aperture, which is placed itself
 * alongside a copy of it, or from two template builds through the ApertureConstructor. The corner
 * flags give the first half only its right corner and the second only its left. Both undo commands
 * are gathered into one UndoCumulativeCommand.
 */
namespace ApertureCommands
{
	using System;

	using DralaVan;
	using Priteza.Datamodel.Architect;
	using Priteza.Datamodel.Architect.Apertures;
	using Priteza.Framework;
	using Priteza.Framework.Command;
	using Priteza.Framework.ModuleCommunications;

	/// <summary>
	/// Команда создания апертуры между стенами.
	/// </summary>
	public class CreateApertureCommand3 : ApertureCommand
    {
        /// <summary>
        /// Only one of apertureConstructor and sourceAperture is set, depending on which
        /// constructor was used.
        /// </summary>
        private readonly ApertureConstructor apertureConstructor;
        private readonly Aperture sourceAperture;
        private readonly Wall backgroundWall;
        private readonly Wall foregroundWall;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateApertureCommand3"/> class.
        /// </summary>
        /// <param name="apertureConstructor">Конструктор создаваемого проёма.</param>
        /// <param name="backgroundWall">Стена позади проёма.</param>
        /// <param name="foregroundWall">Стена перед проёмом.</param>
        public CreateApertureCommand3(ApertureConstructor apertureConstructor, Wall backgroundWall, Wall foregroundWall)
            : base(CommandsStrings.CREATE_APERTURE)
        {
            if (apertureConstructor == null)
            {
                throw new ArgumentNullException("apertureConstructor");
            }
            if (backgroundWall == null)
            {
                throw new ArgumentNullException("prevWall");
            }
            if (foregroundWall == null)
            {
                throw new ArgumentNullException("nextWall");
            }

            this.apertureConstructor = apertureConstructor;
            this.backgroundWall = backgroundWall;
            this.foregroundWall = foregroundWall;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateApertureCommand3"/> class.
        /// </summary>
        /// <param name="aperture">The aperture.</param>
        /// <param name="backgroundWall">Стена позади проёма.</param>
        /// <param name="foregroundWall">Стена перед проёмом.</param>
        public CreateApertureCommand3(Aperture aperture, Wall backgroundWall, Wall foregroundWall)
            : base(CommandsStrings.CREATE_APERTURE)
        {
            if (aperture == null)
            {
                throw new ArgumentNullException("aperture");
            }
            if (backgroundWall == null)
            {
                throw new ArgumentNullException("prevWall");
            }
            if (foregroundWall == null)
            {
                throw new ArgumentNullException("nextWall");
            }

            this.sourceAperture = aperture;
            this.backgroundWall = backgroundWall;
            this.foregroundWall = foregroundWall;
        }

        #region Overrides of Command

        /// <summary>
        /// Выполнение команды
        /// </summary>
        /// <returns>Команда для отмены</returns>
        protected override Command DoCommand()
        {
            UndoCumulativeCommand result = new UndoCumulativeCommand(this);


            // The level's current aperture serves as a template only when the constructor's
            // aperture type equals its type. Otherwise, and always on the source-aperture path,
            // null is passed instead.
            Aperture currentAperture = Get.CurLevel.CurrentAperture;
            if (currentAperture == null || this.apertureConstructor == null || this.apertureConstructor.GetApertureType() != currentAperture.Type)
            {
                currentAperture = null;
            }
            // On the constructor path, ConstructApertureFromTemplate is called twice, so the two
            // halves are separate objects.
            Aperture aperture = this.sourceAperture ?? ConstructApertureFromTemplate(null, currentAperture, this.apertureConstructor);
            Aperture secondaryAperture = this.sourceAperture != null ? this.sourceAperture.Copy() : ConstructApertureFromTemplate(null, currentAperture, this.apertureConstructor);

            // For framed windows the inner frame is switched off on both halves. The cast relies
            // on that type being a WindowAperture.
            if (aperture.Type == ApertureTypes.FramedWindow)
            {
                ((WindowAperture)aperture).InnerFrameEnable = false;
                ((WindowAperture)secondaryAperture).InnerFrameEnable = false;
            }

            aperture.EnabledRightCorner = true;
            aperture.EnabledLeftCorner = false;
            // InvokeWithUndo returns each half's undo command, which is added to the combined
            // result.
            result.Insert(new CreateApertureCommand2(
                aperture,
                this.backgroundWall,
                this.backgroundWall.EndPoint,
                true).InvokeWithUndo(true));
            
            secondaryAperture.EnabledRightCorner = false;
            secondaryAperture.EnabledLeftCorner = true;
            result.Insert(new CreateApertureCommand2(
                secondaryAperture,
                this.foregroundWall,
                this.foregroundWall.StartPoint,
                true).InvokeWithUndo(true));
            

            return result;
        }

        #endregion
	}
}
