/*
 * Puts the sun and sky back to their defaults. The current lighting mode's stored sun settings are
 * removed first. The sun's properties are then reset from a fresh SunProperties with automatic
 * settings turned off, and in sun mode new settings are created from the reset sun. Only the
 * settings removal and creation are recorded in the returned command; the sun and sky properties
 * are assigned directly.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Класс описывает позиционирование солнца и неба по умолчанию.
    /// </summary>
    class ResetSunAndSkyCommand : LightCommandBase
    {
        #region Constructors
        /// <summary>
        /// Конструктор ResetSunAndSkyCommand.
        /// </summary>
        public ResetSunAndSkyCommand()
        {
            Description = CommandsStrings.RESET_SUN_AND_SKY;
        }
        #endregion Constructors

        #region Command methods
        /// <summary>
        /// Выполнить команду.
        /// </summary>
        protected override Command DoCommand()
        {
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            Document document = Priteza.Framework.Get.Document;

            // Установить освещения по умолчанию.
            LightingMode modeTmp = (document.CurrentLightingMode);
            SunSettings settings = document.Sun.GetSettings(modeTmp);
            if (settings != null)
            {
                command.Insert(new RemoveSunSettingsCommand(settings).Perform());
            }
            SunProperties prop = new SunProperties();

            // The default azimuth is assigned before CalculateSunAzimuth runs, which is given the
            // sun, and is then replaced by the calculated value.
            document.Sun.Azimuth = prop.Azimuth;
            document.Sun.Azimuth = Priteza.Framework.UI.Auxiliary.SunUtils.CalculateSunAzimuth(document.Sun);
            document.Sun.Altitude = prop.Altitude;
            document.Sun.Color = prop.Color;
            document.Sun.BrightnessMultiplier = prop.BrightnessMultiplier;
            document.Sun.Shadow = prop.Shadow;
            document.Sun.AutoSettings = false;
            if (modeTmp.Type == LightingModeTypes.Sun)
                command.Insert(new CreateSunSettingsCommand(LightingMode.GetLightMode(document, LightingModeTypes.Sun)).Perform());

            Sky sky = Priteza.Framework.Get.Document.Sky;
            sky.ResetPropertiesToDefault();
            // The multiplier is raised only for a physical sky and only when the user's rendering
            // mode is 0; a null user setting skips it.
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings?.RenderingMode == 0)
            {
                if (sky is PhysicalSky phSky)
                    phSky.Multiplier = 10;
            }
            return command;
        }
        #endregion Command methods
    }
}
