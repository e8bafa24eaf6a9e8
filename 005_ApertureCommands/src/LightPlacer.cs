/*
 * Applies a light template to the current room and level by collecting every change in one
 * cumulative command. The template properties are checked first. Commands that select and remove
 * existing high or auto-created lights are queued next, then fill-light arrays, niche or LED
 * aperture lights, wall focus lights and optional ceiling illumination are added. Positions come
 * either from points already stored in the template or from LightTemplatesCalculator and
 * LightCalculator. The command is invoked only if something was queued after the removal step, so
 * a template that adds nothing leaves the existing lights in place. Room, level and document state
 * are read through Get.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class LightPlacer
    {
        /// <summary>
        /// Passed as the offset argument of every CreateLightCommand queued by the
        /// ceiling-illumination pass.
        /// </summary>
        private const double DefaultLightCalculationOffset = 1200.0;
        public static void PlaceLights(LightTemplateProperties templateProperties)
        {
            Get.UIManager.SetDefaultToolType();
            // CheckLightProperies may hand back a different object or null; every later step reads
            // the returned value, not the argument.
            templateProperties = LightTemplatesCalculator.CheckLightProperies(templateProperties);

            if (templateProperties == null)
            {
                ErrorManager.Report("LightTemplateCalculator::PlaceLights", "templateProperties == null", true, true, "");
                return;
            }

            CumulativeCommand command = new CumulativeCommand(FrameworkStrings.APPLY_LIGHT_TEMPLATE);

            ClearLightsOnCeiling(command);

            // Removal always adds two commands (select and remove), so numberOfAddedCommands is 2
            // and serves as the baseline for the check at the end.
            int numberOfAddedCommands = command.Commands.Count;

            var fillLightPointsList = templateProperties.FillLightsPoints;

            // Precomputed fill points from the template are used when present; otherwise they are
            // calculated from the template.
            if (fillLightPointsList == null)
            {
                fillLightPointsList = LightTemplatesCalculator.GetFillLightPoints(templateProperties);
            }

            // Fill lights attach to the room's ceiling face, or to the first wall face when the
            // room has no ceiling surface.
            ConstructionFace filllightFace = Get.CurRoom.Ceil?.Surface?.Face ?? Get.CurRoom.WallFaces[0];

            // One RoomObject is shared by every fill-light array below, each array supplying its
            // own points.
            var fillLightObject = new RoomObject(templateProperties.FillLight, true)
            {
                Connector = new CeilingConnector(filllightFace)
            };

            foreach (var fillLightPoints in fillLightPointsList)
            {
                if (fillLightPoints.Item1.Count == 0)
                    continue;

                // Each point group carries its own height in Item2, and the light's own height is
                // subtracted from it: for example, Item2 2500 and FillLight.Height 100 give 2400.
                command.Add(new LightArrayCommand(CommandsStrings.CREATE_ROOM_OBJECT,
                    fillLightObject, fillLightPoints.Item1, fillLightPoints.Item2 - templateProperties.FillLight.Height,
                    templateProperties.FillLightBrightness, true, null, true, true));
            }

            if (templateProperties.ApertureLightType == LightTemplateProperties.ApertureLightTypes.Niche)
            {
                if (templateProperties.FocusLight != null)
                {
                    // With stored hollow points, each entry gives its aperture and locations
                    // directly. Otherwise every qualifying aperture is searched using the hollow
                    // minimum distance.
                    if (templateProperties.FocusHollowPoints != null)
                        foreach (var focusLightData in templateProperties.FocusHollowPoints)
                        {
                            command.Add(new AddLightsCommand(focusLightData.Aperture, templateProperties.FocusLight, focusLightData.LocationsData,
                                templateProperties.FocusLightBrightness, templateProperties.FocusLightIesMap, true));
                        }
                    else
                    {
                        ApplyNicheFocusLight(command, templateProperties.FocusLight, templateProperties.FocusLightBrightness,
                        templateProperties.FocusLightIesMap, templateProperties.MinDistanceBetweenLightsForHollows, true);
                    }
                }
            }
            else if (templateProperties.ApertureLightType == LightTemplateProperties.ApertureLightTypes.LED)
            {
                // LED niche lights are added only if the template's LED profile id resolves to an
                // edge object; then each aperture that passes IsAvailableForFocusLights gets one
                // AddNicheLedsCommand.
                if (Get.EdgeDBManager.GetEdgeObjectByID(templateProperties.LedProfileId) != null)
                    foreach (var aperture in Get.CurLevel.Apertures)
                    {
                        if (LightTemplatesCalculator.IsAvailableForFocusLights(aperture))
                        {
                            command.Add(
                                new AddNicheLedsCommand(aperture, templateProperties.NicheLedLocation, true)
                                );
                        }
                    }
            }

            if (templateProperties.FocusLight != null && templateProperties.ApplyFocusLightsForWalls)
            {
                // When the template names a longest wall face, its stored FocusWallPoints (points
                // plus height) are used with the fill-light face; otherwise points are calculated
                // along a wall.
                if (templateProperties.LongestWallFace != null)
                {
                    for (int i = 0; i < templateProperties.FocusWallPoints.Count; i++)
                    {
                        ApplyWallFocusLight(command, templateProperties.FocusWallPoints[i].Item1, filllightFace, templateProperties.FocusLight,
                            templateProperties.FocusWallPoints[i].Item2, templateProperties.FocusLightBrightness,
                            templateProperties.FocusLightIesMap);
                    }
                }
                else
                {
                    ApplyWallFocusLight(command, templateProperties.FocusLight, templateProperties.FocusLightBrightness,
                       templateProperties.FocusLightIesMap, templateProperties.MinDistanceBetweenLightsForWalls);
                }
            }

            if (templateProperties.IlluminateCeiling)
            {
                List<Tuple<Point2D, double>> pointsList = LightCalculator.GetLightPoints(Get.CurLevel);
                // Ceiling lights are placed at two thirds of the level height, for example 1800
                // for a 2700 level.
                double height = Get.CurLevel.Height * 2.0 / 3.0;

                foreach (var lightData in pointsList)
                {
                    command.Add(new CreateLightCommand(lightData.Item1, height, lightData.Item2, DefaultLightCalculationOffset, true));
                }
            }

            // Invoke only if a light command was added after the two removal commands.
            if (command.Commands.Count > numberOfAddedCommands)
            {
                command.Invoke();
            }
        }

        /// <summary>
        /// Adds one light array for the given points. The connector uses the face's room ceiling
        /// when one exists, else the face itself, and IES data is enabled exactly when a map is
        /// supplied.
        /// </summary>
        private static void ApplyWallFocusLight(
            CumulativeCommand command,
            List<Point2D> points,
            ConstructionFace filllightFace,
            ISanitary focusLight,
            double height,
            double brightness,
            IesLightMap iedLightMap
            )
        {
            CeilingConnector connector = new CeilingConnector(filllightFace.Room?.Ceil?.Surface?.Face ?? filllightFace);

            var focusLightObject = new RoomObject(focusLight, true)
            {
                Connector = connector
            };
            command.Add(new LightArrayCommand(
                CommandsStrings.CREATE_ROOM_OBJECT,
                focusLightObject,
                points,
                height,
                brightness,
                iedLightMap != null,
                iedLightMap,
                true,
                true));
        }

        /// <summary>
        /// Adds an AddLightsCommand for every aperture on the current level that passes
        /// IsAvailableForFocusLights.
        /// </summary>
        private static void ApplyNicheFocusLight(CumulativeCommand command, ISanitary focusLight,
            double brightness, IesLightMap iedLightMap, double minDistance, bool hollow = false)
        {
            foreach (var aperture in Get.CurLevel.Apertures)
            {
                if (LightTemplatesCalculator.IsAvailableForFocusLights(aperture))
                {
                    command.Add(new AddLightsCommand(aperture, focusLight, brightness, iedLightMap, minDistance, hollow));
                }
            }
        }

        private static void ApplyWallFocusLight(CumulativeCommand command, ISanitary focusLight,
            double brightness, IesLightMap iedLightMap, double minDistance)
        {
            WallFace wallFace;
            // The calculator also returns the wall face through the out parameter; that face is
            // used for all the light arrays below.
            var points = LightTemplatesCalculator.GetFocusLightPointsAlongWall(focusLight, minDistance, out wallFace);

            foreach (var lightData in points)
            {
                ApplyWallFocusLight(command, lightData.Item1, wallFace, focusLight, lightData.Item2, brightness, iedLightMap);
            }
        }

        private static void ClearLightsOnCeiling(CumulativeCommand command)
        {
            // Lights at or above 300 below the level height count as ceiling lights: for a 2700
            // level, any light with Z of 2400 or more.
            double minZPosition = Get.CurLevel.Height - 300;

            LightCollection allLightsAbove = new LightCollection();
            foreach (Light light in Get.Document.Lights)
            {
                // Auto-created lights are cleared whatever their height.
                if (light.AutoCreated || light.GlobalConnector.Location.Z >= minZPosition)
                    allLightsAbove.Add(light);
            }

            // RemoveLightsCommand is given no lights itself, so it is queued straight after the
            // selection of the lights to clear.
            command.Add(new SelectLightsCommand(allLightsAbove));
            command.Add(new RemoveLightsCommand());
        }
    }
}
