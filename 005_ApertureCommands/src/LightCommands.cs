/*
 * Static entry points through which UI code reads and changes the document's lights, light
 * containers, sun and sky. Getters read Get.CurLight, a passed collection or user settings, and
 * return DoubleEx.NaN, Color.Empty, false or 0 when nothing applies. Setters build one command
 * object per change and run it, mostly with Invoke(true). Most batch setters gather the per-light
 * commands into a single CumulativeCommand. When lights are moved or removed, room-object lights
 * and edge-profile lights go to room-element, room-object or edge commands instead of light
 * commands. Sky setters dispatch on the concrete type of Get.Document.Sky, and some of them ignore
 * or reject types they do not handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Exceptions;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Framework.UI.Auxiliary;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Datamodel.Architect.Connectors;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.Settings;

namespace ApertureCommands
{
    /// <summary>
    /// Most members read Get.CurLight, Get.Document or Get.CurLevel when they are called, so
    /// results follow whatever light, document and level are current at that moment, and nothing is
    /// cached between calls.
    /// </summary>
    public class LightCommands
    {
        public const double DefaultScale = 1.0;


        /// <summary>
        /// Private and empty so the class cannot be instantiated; every member is static.
        /// </summary>
        private LightCommands() { }

        #region Get

        /// <summary>
        /// Read from the current user's settings on every access, so a changed setting shows up on
        /// the next read.
        /// </summary>
        public static double CeilingHidingDistance
        {
            get { return Get.PritezaSettings.CurrentUserSettings.DistanceToCeilingForHidingObjects; }
        }

        /// <summary>
        /// Returns the name that Get.GetObjectName gives for the current light, or an empty string
        /// when no light is current, so callers never get null.
        /// </summary>
        public static string GetCurrentLightName()
        {
            Light curLight = Get.CurLight;
            if (curLight != null)
            {
                return Get.GetObjectName(curLight);
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// NaN means there is no editable radius: either no light is current or its
        /// EnabledEditRadius flag is off; otherwise the radius is wrapped unchanged.
        /// </summary>
        public static DoubleEx GetLightRadius()
        {
            Light curLight = Get.CurLight;

            if (curLight != null && curLight.EnabledEditRadius)
            {
                return new DoubleEx(curLight.Radius);
            }
            else
            {
                return DoubleEx.NaN;
            }
        }

        /// <summary>
        /// Yields one radius for a multi-selection: NaN when lights is null or no light allows
        /// radius edits, DoubleEx.Empty when editable radii differ, otherwise the shared value.
        /// Lights with EnabledEditRadius off are skipped and do not affect the result.
        /// </summary>
        public static DoubleEx GetCommonLightRadius(LightCollection lights)
        {
            if (lights == null)
            {
                return DoubleEx.NaN;
            }

            // Appends the current light to the caller's collection itself, so after the call that
            // collection also holds Get.CurLight, and any caller reusing it sees the extra entry.
            if (Get.CurLight != null && !lights.Contains(Get.CurLight))
            {
                lights.Add(Get.CurLight);
            }

            bool hasValues = false;
            bool sameValues = true;
            // NaN marks that no editable radius has been seen yet; the first editable light sets
            // the reference value and each later one is compared with it.
            double val = Double.NaN;
            foreach (Light light in lights)
            {
                if (light.EnabledEditRadius)
                {
                    if (Double.IsNaN(val))
                    {
                        val = light.Radius;
                    }
                    else if (Math.Abs(light.Radius - val) >= 0.01)
                    {
                        // Radii within 0.01 of the first editable radius count as equal. With a
                        // first radius of 3.0, a radius of 3.005 keeps sameValues true while 3.02
                        // sets it false. The comparison is always against the first value, not the
                        // previous one.
                        sameValues = false;
                    }

                    hasValues = true;

                    // Stops at the first mismatch, because the result is then Empty whatever
                    // follows; hasValues has already been set to true at this point.
                    if (!sameValues)
                        break;
                }
            }

            if (!hasValues)
            {
                return DoubleEx.NaN;
            }

            if (!sameValues)
            {
                return DoubleEx.Empty;
            }

            return new DoubleEx(val, false);
        }

        /// <summary>
        /// Z of the light's connector; NaN when no light is current or location edits are disabled.
        /// The second DoubleEx argument is true only for EdgeProfileLightContainer lights, through
        /// the negated IfNeedShowPosition.
        /// </summary>
        public static DoubleEx GetLightZLocation()
        {
            Light curLight = Get.CurLight;

            if (curLight != null && curLight.EnabledEditLocation)
            {
                return new DoubleEx(curLight.Connector.Location.Z, !IfNeedShowPosition(curLight));
            }

            return DoubleEx.NaN;
        }

        /// <summary>
        /// Returns twice the stored Cutoff, so a cutoff of 30 gives 60. The result is NaN when the
        /// current light is not a SpotLight. It is also NaN for a spot with an IES map whose cutoff
        /// is 170 or more: 175 with an IES map gives NaN, while 175 without one gives 350.
        /// </summary>
        public static DoubleEx GetSpotLightAngle()
        {
            SpotLight curSpotLight = Get.CurLight as SpotLight;

            if (curSpotLight == null)
            {
                return DoubleEx.NaN;
            }

            if (curSpotLight.IesMap != null)
            {
                if (curSpotLight.Cutoff >= 170.0)
                {
                    return DoubleEx.NaN;
                }
            }

            return new DoubleEx(curSpotLight.Cutoff * 2.0);
        }

        public static Color GetCurrentLightColor()
        {
            return Get.CurLight == null ? Color.Empty : Get.CurLight.Color;
        }

        /// <summary>
        /// Returns the color shared by every listed light, or Color.Empty when the list is null or
        /// empty or when any light's color differs from the first. The check uses Color's ==
        /// operator, which compares more than the ARGB value, so a named color and an ARGB color
        /// with the same components count as different.
        /// </summary>
        public static Color GetCommonLightColor(LightCollection selectedLights)
        {
            if (selectedLights == null || selectedLights.Count == 0)
            {
                return Color.Empty;
            }

            Color color = selectedLights[0].Color;

            for (int i = 1; i < selectedLights.Count; ++i)
            {
                if (color != selectedLights[i].Color)
                {
                    color = Color.Empty;
                    break;
                }
            }

            return color;
        }

        /// <summary>
        /// Same rules as GetLightZLocation, reading the connector's X; GetLightYLocation below does
        /// the same for Y.
        /// </summary>
        public static DoubleEx GetLightXLocation()
        {
            Light curLight = Get.CurLight;

            if (curLight != null && curLight.EnabledEditLocation)
            {
                return new DoubleEx(curLight.Connector.Location.X, !IfNeedShowPosition(curLight));
            }

            return DoubleEx.NaN;
        }

        public static DoubleEx GetLightYLocation()
        {
            Light curLight = Get.CurLight;

            if (curLight != null && curLight.EnabledEditLocation)
            {
                return new DoubleEx(curLight.Connector.Location.Y, !IfNeedShowPosition(curLight));
            }

            return DoubleEx.NaN;
        }

        /// <summary>
        /// True for every light except EdgeProfileLightContainer; the location getters negate it,
        /// so their DoubleEx flag is true only for edge-profile containers.
        /// </summary>
        private static bool IfNeedShowPosition(Light light)
        {
            return !(light is EdgeProfileLightContainer);
        }

        /// <summary>
        /// This getter and the two below return fixed defaults when no light is current: false for
        /// shadow, 0 for shadow quality and false for enabled.
        /// </summary>
        public static bool GetCurrentLightShadow()
        {
            return Get.CurLight == null ? false : Get.CurLight.Shadow;
        }

        public static int GetCurrentLightShadowQuality()
        {
            return Get.CurLight == null ? 0 : Get.CurLight.ShadowsQuality;
        }

        public static bool HasCurrentLight()
        {
            return Get.CurLight != null;
        }

        public static bool IsCurrentLightEnabled()
        {
            return Get.CurLight == null ? false : Get.CurLight.IsEnabled;
        }

        #endregion

        #region Set

        /// <summary>
        /// Runs NextLightCommand through Invoke(true); ApplyLightSecondaryDefaults below does the
        /// same with PreviousLightCommand.
        /// </summary>
        public static void ApplyLightDefaults()
        {
            new NextLightCommand().Invoke(true);
        }

        public static void ApplyLightSecondaryDefaults()
        {
            new PreviousLightCommand().Invoke(true);
        }

        /// <summary>
        /// blank selects BlankInvoke instead of Invoke(true); both paths build the same
        /// BrightnessCommand from radius with the flag false.
        /// </summary>
        public static void SetLightRadiusCommand(double radius, bool blank = false)
        {
            if (blank)
            {
                new BrightnessCommand(radius, false).BlankInvoke();
            }
            else
            {
                new BrightnessCommand(radius, false).Invoke(true);
            }
        }

        /// <summary>
        /// Batch counterpart of SetLightRadiusCommand: one BatchBrightnessCommand carries every
        /// light with its own value, so lights can receive different values in one command.
        /// </summary>
        public static void SetLightsFromTuples(List<Tuple<Light, double>> lightsWithRadius, bool blank = false)
        {
            if (blank)
            {
                new BatchBrightnessCommand(lightsWithRadius, false).BlankInvoke();
            }
            else
            {
                new BatchBrightnessCommand(lightsWithRadius, false).Invoke(true);
            }
        }

        /// <summary>
        /// A room-object light is moved by translating its room object along Z by the requested
        /// height minus the current MountingHeight; other lights get a LightMountingHeightCommand.
        /// For example, a current height of 2400 and a requested 2600 give a move of (0, 0, 200).
        /// </summary>
        public static void SetLightMountingHeight(double val)
        {
            if (Get.CurLight is RoomObjectLight)
            {
                {
                    var light = Get.CurLight;
                    var roomEl = new List<RoomElement>() { ((RoomObjectLight)light).RoomObject };
                    // A room-object light without a room object is left as it is, and no command
                    // runs.
                    if (roomEl[0] != null)
                        new TranslateElementsCommand(CommandsStrings.SET_LIGTH_MOUNTINGHEIGHT, roomEl,
                          new Vector3D(0, 0, val - light.MountingHeight), WorkModes.TransformRoomElement, false)
                          .Invoke(true);
                }
            }
            else
            {
                new LightMountingHeightCommand(val, false).Invoke(true);
            }
        }

        public static void SetLightDimension(double val)
        {
            new SpotLightRadiusCommand(val, false).Invoke(true);
        }

        /// <summary>
        /// Puts two steps in one CumulativeCommand named SET_LIGTH_COLOR: temperature use is
        /// switched off for the light first, then its color is set, so both run as one command.
        /// </summary>
        public static void SetLightColor(Light light, Color val)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_COLOR);
            cmd.Insert(new UseTemperatureCommand(false, light, false));
            cmd.Insert(new LightColorCommand(light, val, false));
            cmd.Invoke(true);
        }

        /// <summary>
        /// A room-object light moves by val minus DistanceX along X through its room object, so
        /// DistanceX 100 and val 250 give (150, 0, 0); other lights use LightXDistanceCommand.
        /// SetLightYDistance below follows the same pattern on Y with DistanceY.
        /// </summary>
        public static void SetLightXDistance(double val)
        {
            if (Get.CurLight is RoomObjectLight)
            {
                {
                    Light light = Get.CurLight;
                    List<RoomElement> roomEl = new List<RoomElement>() { ((RoomObjectLight)light).RoomObject };
                    if (roomEl[0] != null)
                        new TranslateElementsCommand(CommandsStrings.SET_LIGTH_XDISTANCE, roomEl,
                          new Vector3D(val - light.DistanceX, 0, 0), WorkModes.TransformRoomElement, false)
                          .Invoke(true);
                }
            }
            else
            {
                new LightXDistanceCommand(val, false).Invoke(true);
            }
        }

        public static void SetLightYDistance(double val)
        {
            if (Get.CurLight is RoomObjectLight)
            {
                {
                    Light light = Get.CurLight;
                    List<RoomElement> roomEl = new List<RoomElement>() { ((RoomObjectLight)light).RoomObject };
                    if (roomEl[0] != null)
                        new TranslateElementsCommand(CommandsStrings.SET_LIGTH_YDISTANCE, roomEl,
                          new Vector3D(0, val - light.DistanceY, 0), WorkModes.TransformRoomElement, false)
                          .Invoke(true);
                }
            }
            else
            {
                new LightYDistanceCommand(val, false).Invoke(true);
            }
        }

        public static void SetLightShadowEnabled(bool val)
        {
            new LightShadowCommand(val, false).Invoke(true);
        }

        /// <summary>
        /// Sets the shadow flag on every listed provider in one DROP_SHADOW command. The foreach
        /// casts each element to Light, so an element that is not a Light throws
        /// InvalidCastException before anything is invoked. The batch setters below loop the same
        /// way.
        /// </summary>
        public static void SetLightsFromTuples(List<ICommonLightPropertiesProvider> lights, bool val)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.DROP_SHADOW);

            foreach (Light light in lights)
            {
                cmd.Insert(new LightShadowCommand(val, light, false));
            }

            cmd.Invoke(true);
        }

        /// <summary>
        /// Each light gets a temperature-use command. Only when val is true does it also get a
        /// color command with the given color; with val false the colors stay as they are.
        /// </summary>
        public static void SetLightsTemperatureUsage(List<ICommonLightPropertiesProvider> lights, bool val, Color color)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_USE_TEMPERATURE);

            foreach (Light light in lights)
            {
                cmd.Insert(new UseTemperatureCommand(val, light, false));

                if (val)
                {
                    cmd.Insert(new LightColorCommand(light, color, false));
                }
            }

            cmd.Invoke(true);
        }

        /// <summary>
        /// Every light gets a temperature command followed by a color command with the same color,
        /// all inside one SET_LIGTH_TEMPERATURE command.
        /// </summary>
        public static void SetLightsTemperature(List<ICommonLightPropertiesProvider> lights, double val, Color color)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_TEMPERATURE);

            foreach (Light light in lights)
            {
                cmd.Insert(new TemperatureCommand(val, light, false));
                cmd.Insert(new LightColorCommand(light, color, false));
            }

            cmd.Invoke(true);
        }

        /// <summary>
        /// This setter and the three below share one shape: one command per light is added with Add
        /// and the cumulative command is invoked once. An empty list still invokes an empty
        /// cumulative command.
        /// </summary>
        public static void SetLightsSourceRadius(List<ICommonLightPropertiesProvider> lights, double val)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_SOURCE_RADIUS);

            foreach (Light light in lights)
            {
                cmd.Add(new SourceRadiusCommand(val, light, false));
            }

            cmd.Invoke(true);
        }

        public static void SetLightsSourceLength(List<ICommonLightPropertiesProvider> lights, double val)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_SOURCE_LENGTH);

            foreach (Light light in lights)
            {
                cmd.Add(new SourceLengthCommand(val, light, false));
            }

            cmd.Invoke(true);
        }

        public static void SetLightsGiSource(List<ICommonLightPropertiesProvider> lights, bool val)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_IS_GI_SOURCE);

            foreach (Light light in lights)
            {
                cmd.Add(new SetLightGiSourceCommand(val, light, false));
            }

            cmd.Invoke(true);
        }

        public static void SetLightsRecessedSource(List<ICommonLightPropertiesProvider> lights, bool val)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_IS_RECESSED_SOURCE);

            foreach (Light light in lights)
            {
                cmd.Add(new RecessedSourceCommand(val, light, false));
            }

            cmd.Invoke(true);
        }

        public static void ApplyIesMap(IesLightMap iesMap)
        {
            new SetLightIesMapCommand(iesMap, false).Invoke(true);
        }

        /// <summary>
        /// Only providers whose EnabledSetIesMap is true are touched. Providers that are not a
        /// Light get IesMap assigned directly, outside any command. Lights instead get a
        /// SetLightIesMapCommand. The cumulative command runs only if at least one light was added,
        /// so a list of only non-Light providers changes them without invoking anything.
        /// </summary>
        public static void SetLightsIesMap(List<ICommonLightPropertiesProvider> lights, IesLightMap iesMap)
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_IES_MAP);

            foreach (ICommonLightPropertiesProvider lightContainer in lights)
            {
                if (lightContainer.EnabledSetIesMap)
                {
                    Light light = lightContainer as Light;
                    if (light == null)
                    {
                        lightContainer.IesMap = iesMap;
                    }
                    else
                    {
                        cmd.Add(new SetLightIesMapCommand(iesMap, light, false));
                    }
                }
            }

            if (cmd.Commands.Count > 0)
            {
                cmd.Invoke(true);
            }
        }

        public static void SetLightsQuality(int shadowLevel)
        {
            new ShadowsQualityCommand(shadowLevel, false).Invoke(true);
        }

        public static void SetLightLevel(double cutoff)
        {
            new SetGlobalHighlightCommand(cutoff).Invoke(true);
        }

        /// <summary>
        /// Takes no light, unlike SetLightVisible below, which targets the one light it is given.
        /// </summary>
        public static void SetAllLightsVisible(bool val)
        {
            new LightVisibilityCommand(val, false).Invoke(true);
        }

        public static void SetLightVisible(Light light, bool val)
        {
            new LightVisibilityCommand(light, val, false).Invoke(true);
        }

        /// <summary>
        /// Gathers visibility changes for the listed lights into one SET_LIGHTS_VISIBLE command and
        /// hands it straight to Command.Processor.Do(cmd, true), instead of calling
        /// cmd.Invoke(true) as the other setters do.
        /// </summary>
        public static void SetLightsFromTuples(List<Light> lights, bool val)
        {
            var cmd = new CumulativeCommand(CommandsStrings.SET_LIGHTS_VISIBLE);

            foreach (var light in lights)
            {
                cmd.Insert(new LightVisibilityCommand(light, val, false));
            }

            Command.Processor.Do(cmd, true);
        }

        /// <summary>
        /// Uses BlankInvoke rather than Invoke(true), like the blank path of SetLightRadiusCommand.
        /// </summary>
        public static void SetLightVisibleWithoutUndo(Light light, bool val)
        {
            new LightVisibilityCommand(light, val, false).BlankInvoke();
        }

        public static void SetLightPower(double distance)
        {
            new LightRadiusCommand(distance, false).Invoke(true);
        }

        /// <summary>
        /// One LightRadiusCommand per light inside a single SET_LIGTH_RADIUS command, with the same
        /// radius for every light.
        /// </summary>
        public static void SetLightsRadius(ICollection<Light> lights, double radius)
        {
            var cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_RADIUS);
            foreach (var light in lights)
            {
                cmd.Insert(new LightRadiusCommand(light, radius, false));
            }
            cmd.Invoke(true);
        }

        /// <summary>
        /// Calls SetLightColor once per light, so each light produces its own cumulative command
        /// rather than sharing one command for the whole set.
        /// </summary>
        public static void SetLightsColor(IEnumerable<Light> lights, Color color)
        {
            foreach (Light light in lights)
            {
                SetLightColor(light, color);
            }
        }

        /// <summary>
        /// Unlike SetLightMountingHeight, room-object lights are not routed to their room object
        /// here; every light gets a LightMountingHeightCommand inside one SET_LIGTH_MOUNTINGHEIGHT
        /// command.
        /// </summary>
        public static void SetLightsMountingHeight(ICollection<Light> lights, double mountingHeight)
        {
            var cmd = new CumulativeCommand(CommandsStrings.SET_LIGTH_MOUNTINGHEIGHT);
            foreach (var light in lights)
            {
                cmd.Insert(new LightMountingHeightCommand(light, mountingHeight, false));
            }
            cmd.Invoke(true);
        }

        #endregion

        #region Locate

        /// <summary>
        /// MoveLightToPoint and PlaceLightAtPoint both build a LightSelectCommand from a location;
        /// the latter also passes fromPanel as a second argument.
        /// </summary>
        public static void MoveLightToPoint(Point2D location)
        {
            new LightSelectCommand(location).Invoke(true);
        }

        public static void SetLightPlacement(Light light, bool getNewPositionFromCursor = false)
        {
            new LightSelectCommand(light, getNewPositionFromCursor).Invoke(true);
        }

        public static void PlaceLightAtPoint(Point2D location, bool fromPanel)
        {
            new LightSelectCommand(location, fromPanel).Invoke(true);
        }

        public static void PlaceLightsFromList(List<Light> lights)
        {
            new LightSelectCommand(lights).Invoke(true);
        }

        /// <summary>
        /// Lookup only: delegates to LightSelectCommand.FindLightAt and runs no command.
        /// </summary>
        public static Light GetLightAtPoint(Point2D location)
        {
            return LightSelectCommand.FindLightAt(location);
        }

        /// <summary>
        /// SpotLight instances go to CreateSpotLightCommand and return early. Every other light,
        /// and a null light, falls through to CreateLightCommand.
        /// </summary>
        public static void SetSpotOrPointLightLocation(Light point, Point2D location, bool fromPanel)
        {
            var spot = point as SpotLight;
            if (spot != null)
            {
                new CreateSpotLightCommand(spot, location, fromPanel).Invoke(true);
                return;
            }

            new CreateLightCommand(point, location, fromPanel).Invoke(true);
        }

        public static void ApplyLightContainer(LightContainer container)
        {
            new AddLightCommand(container).Invoke(true);
        }

        /// <summary>
        /// Delegates to CreateLightBase.GetMountingHeight and passes sameSide through unchanged.
        /// </summary>
        public static double ComputePointLightValue(Point2D p, bool sameSide = false)
        {
            return CreateLightBase.GetMountingHeight(p, sameSide);
        }

        /// <summary>
        /// Only FloodLight and SpotLight are handled: FloodLight creates through
        /// SetPointLightRadius (CreateLightCommand) and SpotLight through SetSpotLightRadius
        /// (CreateSpotLightCommand). Any other LightTypes value does nothing. val defaults to NaN
        /// and is passed on as is.
        /// </summary>
        public static void SetLightTypeAtPoint(LightTypes lightType, Point2D location, double val = Double.NaN)
        {
            switch (lightType)
            {
                case LightTypes.FloodLight:
                    {
                        SetPointLightRadius(location, val);
                    }
                    break;
                case LightTypes.SpotLight:
                    {
                        SetSpotLightRadius(location, val);
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates lights at all points with one CreateLightsCommand rather than one command per
        /// point.
        /// </summary>
        public static void SetLightTypeAtPoints(LightTypes lightType, List<Point2D> points, double val = Double.NaN)
        {
            new CreateLightsCommand(lightType, points, val).Invoke(true);
        }

        public static void PlaceLightsFromList(List<Point2D> points2D)
        {
            new CreateLightsCommand(points2D).Invoke(true);
        }

        public static void SetLightPoints(Light light, List<Point2D> points2D, double val = Double.NaN)
        {
            new CreateLightsCommand(light, points2D, val).Invoke(true);
        }

        public static void ApplyAperture(Aperture aperture)
        {
            var cmd = new AddLightsCommand(aperture);

            cmd.Invoke(true);
        }


        public static void ApplyNicheLedLocations(Aperture aperture, NicheLedLocations ledPositions)
        {
            var cmd = new AddNicheLedsCommand(aperture, ledPositions, false);

            cmd.Invoke(true);
        }

        public static void SetPointLightRadius(Point2D p, double val = Double.NaN)
        {
            var cmd = new CreateLightCommand(p, val);
            cmd.Invoke(true);
        }

        public static void SetSpotLightRadius(Point2D p, double val = Double.NaN)
        {
            var cmd = new CreateSpotLightCommand(p, val);
            cmd.Invoke(true);
        }

        /// <summary>
        /// preview is passed to AddLightCommand2 unchanged; the command is invoked the same way
        /// whether or not preview is set.
        /// </summary>
        public static void ConnectLightToConnector(Light light, AbstractConnector connector, bool preview = false)
        {
            var cmd = new AddLightCommand2(light, connector, preview);
            cmd.Invoke(true);
        }

        #endregion

        #region Delete

        /// <summary>
        /// Rules for a multi-selection. Null or empty gives false, and a single light defers to
        /// CanRemoveLight. Otherwise the result is false when the first light's container is the
        /// object the current tool is transforming. It is also false when any light is a system
        /// light, which shows the warning once if showMessage is set.
        /// </summary>
        public static bool CanRemoveLights(List<Light> selectedLights, bool showMessage)
        {
            if (selectedLights == null || selectedLights.Count == 0)
            {
                return false;
            }

            if (selectedLights.Count == 1)
            {
                return CanRemoveLight(selectedLights[0], showMessage);
            }

            if (ToolManager.CurrentTransformedObject != null && selectedLights[0].Container == ToolManager.CurrentTransformedObject)
            {
                return false;
            }

            foreach (Light selectedLight in selectedLights)
            {
                if (IsSystemLight(selectedLight))
                {
                    if (showMessage)
                    {
                        PritezaMessageBox.Show(CommandsStrings.CANNOT_REMOVE_SYSTEM_LIGHT, PritezaMessageBoxTypes.Warning, false, null);
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sun and portal lights count as system lights and are never removable; the document
        /// filters further down exclude the same two types.
        /// </summary>
        public static bool IsSystemLight(Light light)
        {
            return light is SunLight || light is PortalLight;
        }

        private static bool IsGroupOfLightsSelected(List<Light> selectedLights, List<Light> groupLights)
        {
            foreach (Light light in groupLights)
            {
                if (!selectedLights.Contains(light))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// False for a null light or one with no document, through the null-conditional check. Also
        /// false while the light's container is the object being transformed by the current tool.
        /// System lights are refused as well and show a warning when showMessage is set.
        /// </summary>
        public static bool CanRemoveLight(Light light, bool showMessage)
        {
            if (light?.Document == null)
            {
                return false;
            }

            if (ToolManager.CurrentTransformedObject != null && light.Container == ToolManager.CurrentTransformedObject)
            {
                return false;
            }

            if (IsSystemLight(light))
            {
                if (showMessage)
                {
                    PritezaMessageBox.Show(CommandsStrings.CANNOT_REMOVE_SYSTEM_LIGHT, PritezaMessageBoxTypes.Warning, false, null);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// With a selection, removes all selected lights through one RemoveLightsCommand once
        /// CanRemoveLights agrees. Otherwise removes the current light, sending room-object lights
        /// to RemoveRoomObjectCommand and edge-profile lights to RemoveEdgeCommand for their edge.
        /// </summary>
        public static void RemoveSelectedLights()
        {
            if (Get.Document.Lights.Selected.Count > 0)
            {
                if (CanRemoveLights(Get.Document.Lights.Selected.ToList(), true))
                {
                    new RemoveLightsCommand().Invoke(true);
                }
            }
            else
            {
                Light light = Get.CurLight;
                if (CanRemoveLight(light, true))
                {
                    RoomObjectLight roomObjectLight = light as RoomObjectLight;
                    if (roomObjectLight != null)
                    {
                        new RemoveRoomObjectCommand(roomObjectLight.RoomObject).Invoke(true);
                        return;
                    }

                    EdgeProfileLightContainer edgeLight = light as EdgeProfileLightContainer;
                    if (edgeLight != null)
                    {
                        // Only a PlaneEdgeProfile with an edge can be removed this way; any other
                        // profile, or a missing edge, returns without removing anything and
                        // without a message.
                        PlaneEdgeProfile edgeProfile = edgeLight.EdgeProfile as PlaneEdgeProfile;
                        if (edgeProfile == null || edgeProfile.Edge == null)
                        {
                            return;
                        }

                        new RemoveEdgeCommand(edgeProfile.Edge).Invoke(true);
                        return;
                    }

                    // Plain lights use the parameterless RemoveLightCommand here, whereas
                    // RemoveLight below passes the light explicitly.
                    new RemoveLightCommand().Invoke(true);
                }
            }
        }

        /// <summary>
        /// lights must not be null, because Count is read before any check; an empty collection
        /// does nothing.
        /// </summary>
        public static void RemoveLightCollection(LightCollection lights)
        {
            if (lights.Count > 0 && CanRemoveLights(lights, true))
            {
                new RemoveLightsCommand(lights).Invoke(true);
            }
        }

        /// <summary>
        /// Same routing as the no-selection branch of RemoveSelectedLights, applied to the given
        /// light.
        /// </summary>
        public static void RemoveLight(Light light)
        {
            if (CanRemoveLight(light, true))
            {
                RoomObjectLight roomObjectLight = light as RoomObjectLight;
                if (roomObjectLight != null)
                {
                    new RemoveRoomObjectCommand(roomObjectLight.RoomObject).Invoke(true);
                    return;
                }

                EdgeProfileLightContainer edgeLight = light as EdgeProfileLightContainer;
                if (edgeLight != null)
                {
                    PlaneEdgeProfile edgeProfile = edgeLight.EdgeProfile as PlaneEdgeProfile;
                    if (edgeProfile == null || edgeProfile.Edge == null)
                    {
                        return;
                    }

                    new RemoveEdgeCommand(edgeProfile.Edge).Invoke(true);
                    return;
                }

                new RemoveLightCommand(light).Invoke(true);
            }
        }

        #endregion

        #region Reset

        /// <summary>
        /// Resets the lights and the sun-and-sky setup together inside one RESET_LIGHTS command.
        /// </summary>
        public static void ResetLights()
        {
            CumulativeCommand cmd = new CumulativeCommand(CommandsStrings.RESET_LIGHTS);
            cmd.Add(new ResetLightsCommand());
            cmd.Add(new ResetSunAndSkyCommand());
            cmd.Invoke(true);
        }

        /// <summary>
        /// Removes every light after index 0 directly from the document's collection, without a
        /// command object. It counts down so that each RemoveAt leaves the lower indices in place;
        /// with 4 lights it removes indices 3, 2 and 1. The remaining first light, if present and
        /// not null, is then marked AutoCreated.
        /// </summary>
        public static void KeepOnlyFirstLight()
        {
            LightCollection lights = Get.Document.Lights;
            for (int i = lights.Count - 1; i >= 1; i--)
            {
                lights.RemoveAt(i);
            }

            if (Get.Document.Lights.Count > 0 && Get.Document.Lights[0] != null)
            {
                Get.Document.Lights[0].AutoCreated = true;
            }
        }

        /// <summary>
        /// Needs both a current level and a current light. The two reference points lie on the
        /// horizontal line through the center of the level's inner bounds, half the width to each
        /// side: a center of (500, 300) and a width of 400 give (300, 300) and (700, 300). Because
        /// both points share Y, CalcCommonMiddlePoint keeps each light's Y and centers only X.
        /// </summary>
        public static void CenterLightsInLevel()
        {
            if (Get.CurLevel == null || Get.CurLight == null)
            {
                return;
            }

            var rect = Get.CurLevel.GetInnerBounds();
            var offset = new Vector2D(rect.Width/2, 0);

            var pt1 = rect.Center - offset;
            var pt2 = rect.Center + offset;

            // With a selection the selected lights move as a group; otherwise only the current
            // light moves.
            if (Get.Document.Lights.Selected.Count > 0)
            {
                CenterLightsBetweenPoints(Get.Document.Lights.Selected, pt1, pt2);
            }
            else
            {
                CenterLightBetweenPoints(Get.CurLight, pt1, pt2);
            }
        }

        /// <summary>
        /// Room-object lights go through the group path so they move through their room object;
        /// other lights move directly to the computed point with MoveLightTo.
        /// </summary>
        public static void CenterLightBetweenPoints(Light light, Point2D pt1, Point2D pt2)
        {
            var roomObjectLight = light as RoomObjectLight;

            if (roomObjectLight != null)
            {
                CenterLightsBetweenPoints(new List<Light> { light }, pt1, pt2);
            }
            else
            {
                MoveLightTo(light, CalcCommonMiddlePoint(light.GlobalConnector.Location.ToPointXY(), pt1, pt2));
            }
        }

        /// <summary>
        /// Centers the bounding box of the lights' global XY positions rather than each light. The
        /// offset from the box center to its target point is applied to every light. For example,
        /// lights at (100, 50) and (200, 150) give a center of (150, 100). With pt1 (300, 300) and
        /// pt2 (700, 300) the target is (500, 100), so every light moves by (350, 0).
        /// </summary>
        public static void CenterLightsBetweenPoints(ICollection<Light> lights, Point2D pt1, Point2D pt2)
        {
            var lightCentersCol = new Point2DCollection();
            foreach (var light in lights)
            {
                lightCentersCol.Add(light.GlobalConnector.Location.ToPointXY());
            }

            var minX = lightCentersCol.GetMinX();
            var minY = lightCentersCol.GetMinY();
            var center = new Rectangle2D(minX, minY, lightCentersCol.GetMaxX() - minX, lightCentersCol.GetMaxY() - minY).Center;

            // The translation's Z is 0, so room objects keep their height when moved.
            var point = new Vector3D(new Vector2D(center, CalcCommonMiddlePoint(center, pt1, pt2)), 0.0);

            TransformLightsCommand(CommandsStrings.CENTERING_BY_TWO_POINTS, lights, point);
        }

        /// <summary>
        /// The target is the midpoint of pt1 and pt2, except on an axis where that midpoint lies
        /// within 0.01 of pt1, meaning the two points barely differ on that axis; there the light's
        /// own coordinate is kept. For example, pt1 (0, 0) and pt2 (0, 400) give X from the light
        /// and a Y of 200.
        /// </summary>
        private static Point2D CalcCommonMiddlePoint(Point2D lightCenter, Point2D pt1, Point2D pt2)
        {
            Point2D roomCenter = Point2D.GetMiddlePoint(pt1, pt2);
            double nextX = Math.Abs(roomCenter.X - pt1.X) < 0.01 ? lightCenter.X : roomCenter.X;
            double nextY = Math.Abs(roomCenter.Y - pt1.Y) < 0.01 ? lightCenter.Y : roomCenter.Y;
            return new Point2D(nextX, nextY);
        }

        #endregion

        #region Other

        public static void MoveLightTo(Light light, Point2D position)
        {
            new TransformLightCommand(light, position, false).Invoke(true);
        }

        /// <summary>
        /// Passes angle as the fourth TransformLightCommand argument; MoveLightByDistance below
        /// uses the same argument shape with a mounting height instead.
        /// </summary>
        public static void MoveLightTo(Light light, Point2D position, double angle)
        {
            new TransformLightCommand(light, position, false, angle).Invoke(true);
        }

        /// <summary>
        /// Splits the lights into two groups. Room-object lights move through their room element
        /// with the full 3D vector. Other lights get a TransformLightCommand to their Location2D
        /// plus the X and Y of pos, so pos.Z is ignored for them. All moves run as one cumulative
        /// command named commandName.
        /// </summary>
        public static void TransformLightsCommand(string commandName, ICollection<Light> lights, Vector3D pos)
        {
            List<RoomElement> roomElements = new List<RoomElement>();
            var anotherLights = new List<Light>();

            foreach (Light light in lights)
            {
                RoomObjectLight roomObjectLight = light as RoomObjectLight;

                if (roomObjectLight != null)
                {
                    roomElements.Add(roomObjectLight.RoomObject);
                }
                else
                {
                    anotherLights.Add(light);
                }
            }
            var pos2D = new Vector2D(pos.X, pos.Y);
            var commandCummulative = new CumulativeCommand(commandName);
            // The TranslateElementsCommand is added even when no room-object light was passed, in
            // which case its element list is empty.
            commandCummulative.Add(new TranslateElementsCommand(commandName, roomElements, pos, WorkModes.TransformRoomElement, false));
            foreach (Light light in anotherLights)
            {
                commandCummulative.Add(new TransformLightCommand(light, light.Location2D + pos2D, false));
            }

            commandCummulative.Invoke(true);
        }

        public static void CreateLightWithConnector(Light light, AbstractConnector newConnector, double angle, Color color, double intensity)
        {
            new ConnectLightCommand(light, newConnector, angle, color, intensity).Invoke(true);
        }

        /// <summary>
        /// Null or empty newLightInfo does nothing. This overload passes NaN as the container angle
        /// to PlaceLightsCommand, while TransformLightContainerScaled below passes the given angle.
        /// </summary>
        public static void RotateLightContainer(LightContainer container, List<Tuple<Light, Point2D>> newLightInfo)
        {
            if (newLightInfo == null || newLightInfo.Count == 0)
            {
                return;
            }
            new PlaceLightsCommand(CommandsStrings.TRANSFORM_LIGTH, container, newLightInfo, double.NaN).Invoke(true);
        }
        public static void TransformLightContainerScaled(LightContainer container, List<Tuple<Light, Point2D>> newLightInfo, double lightContainerAngle)
        {
            if (newLightInfo == null || newLightInfo.Count == 0)
            {
                return;
            }
            new PlaceLightsCommand(CommandsStrings.TRANSFORM_LIGTH, container, newLightInfo, lightContainerAngle).Invoke(true);
        }

        /// <summary>
        /// Overload whose tuples carry a per-light double; it uses LightTransformCommand instead of
        /// PlaceLightsCommand, with the same null and empty guard.
        /// </summary>
        public static void RotateLightContainer(LightContainer container, List<Tuple<Light, Point2D, double>> newLightInfo)
        {
            if (newLightInfo == null || newLightInfo.Count == 0)
            {
                return;
            }

            new LightTransformCommand(container, newLightInfo).Invoke(true);
        }

        /// <summary>
        /// Face-light variant: same empty-input guard, with FaceLightTransformCommand receiving the
        /// container angle.
        /// </summary>
        public static void TransformLightContainerScaled(LightContainer container, List<Tuple<LightOnFace, Point2D, double>> newLightInfo, double givenLightContainerAngle)
        {
            if (newLightInfo == null || newLightInfo.Count == 0)
            {
                return;
            }

            new FaceLightTransformCommand(container, newLightInfo, givenLightContainerAngle).Invoke(true);
        }

        public static void MoveLightByDistance(Light light, Point2D position, double mountingHeight)
        {
            new TransformLightCommand(light, position, false, mountingHeight).Invoke(true);
        }

        public static void ApplyLightOnFace(LightOnFace lightOnFace, Transformed2DObject transformed)
        {
            new LightOnFaceTransformCommand(lightOnFace, transformed).Invoke(true);
        }

        public static void SetLightingMode(LightingMode newLightingMode)
        {
            new LightingModeCommand(newLightingMode).Invoke(true);
        }

        /// <summary>
        /// Runs SelectLightsCommand through Perform() rather than Invoke(true).
        /// </summary>
        public static void RunLightBatch(List<Light> selectedLights)
        {
            new SelectLightsCommand(selectedLights).Perform();
        }

        #endregion Other

        #region SkylightCommands

        /// <summary>
        /// Returns a new list, in document order, of every light that is neither a PortalLight nor
        /// a SunLight, the two types IsSystemLight treats as system lights; a null document gives
        /// an empty list.
        /// </summary>
        public static List<Light> GetNonSystemLights(Priteza.Datamodel.Document.Document document)
        {
            List<Light> lights = new List<Light>();
            if (document == null) return lights;
            foreach (Light light in document.Lights)
            {
                if (!(light is PortalLight || light is SunLight))
                {
                    lights.Add(light);
                }
            }
            return lights;
        }

        /// <summary>
        /// Same null handling as above; collects only PortalLight instances, in document order.
        /// </summary>
        public static List<PortalLight> GetPortalLights(Priteza.Datamodel.Document.Document document)
        {
            List<PortalLight> lights = new List<PortalLight>();
            if (document == null) return lights;
            foreach (Light light in document.Lights)
            {
                if (light is PortalLight)
                {
                    lights.Add((PortalLight)light);
                }
            }
            return lights;
        }
        /// <summary>
        /// Like GetNonSystemLights, but also drops RoomObjectLight instances.
        /// </summary>
        public static List<Light> GetLightsExcludingRoomObjects(Priteza.Datamodel.Document.Document document)
        {
            List<Light> lights = new List<Light>();
            if (document == null) return lights;
            foreach (Light light in document.Lights)
            {
                if (!(light is PortalLight || light is SunLight || light is RoomObjectLight))
                {
                    lights.Add(light);
                }
            }
            return lights;
        }

        #endregion SkylightCommands

        #region Sky

        /// <summary>
        /// NaN when no light is current; otherwise wraps IntensityLumen.
        /// </summary>
        public static DoubleEx GetCurrentLightIntensity()
        {
            Light curLight = Get.CurLight;
            if (curLight == null)
            {
                return DoubleEx.NaN;
            }

            return new DoubleEx(curLight.IntensityLumen);
        }

        /// <summary>
        /// SetLightLumens runs SunAzimuthCommand and SetLightSecondaryValue runs
        /// SunAltitudeCommand, each passing the value unchanged.
        /// </summary>
        public static void SetLightLumens(double newValue)
        {
            new SunAzimuthCommand(newValue, false).Invoke(true);
        }

        public static void SetLightSecondaryValue(double newValue)
        {
            new SunAltitudeCommand(newValue, false).Invoke(true);
        }

        /// <summary>
        /// SetSkyBrightness through SetSkyResolution map one to one onto sun commands: brightness,
        /// shadow flag, visibility, color, shadow softness and shadow quality.
        /// </summary>
        public static void SetSkyBrightness(float newValue)
        {
            new SunBrightnessCommand(newValue, false).Invoke(true);
        }

        public static void SetSkyEnabled(bool newValue)
        {
            new SunShadowCommand(newValue, false).Invoke(true);
        }

        public static void SetSkyVisibleFlag(bool newValue)
        {
            new SunVisibilityCommand(newValue, false).Invoke(true);
        }

        public static void SetSkyColor(Color newValue)
        {
            new SunColorCommand(newValue, false).Invoke(true);
        }

        public static void SetSkyRotation(double newValue)
        {
            new SunShadowSoftnessCommand(newValue, false).Invoke(true);
        }

        public static void SetSkyResolution(int newValue)
        {
            new SunShadowsQualityCommand(newValue, false).Invoke(true);
        }

        public static void SetSky(Sky newValue)
        {
            new ShowSkyCommand(newValue).Invoke(true);
        }

        /// <summary>
        /// The sky setters test the concrete type of Get.Document.Sky in a fixed order and run the
        /// command for the first match. Here PhysicalSky sets its ground color, WorldSphere sets
        /// the ground color through GroundColorCommand, and any other type does nothing.
        /// </summary>
        public static void SetSkyTintColor(Color newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is PhysicalSky)
            {
                new PhysicalSkyGroundColorCommand(newValue).Invoke(true);
                return;
            }

            if (sky is WorldSphere)
            {
                new GroundColorCommand(newValue).Invoke(true);
            }
        }

        /// <summary>
        /// There is no early return after the PhysicalSky branch, so both checks always run; each
        /// matching type invokes its own red-blue shift command and other types do nothing.
        /// </summary>
        public static void SetSkyExposure(float newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is PhysicalSky)
            {
                new PhysicalSkyRedBlueShiftCommand(newValue).Invoke(true);
            }

            if (sky is WorldSphere)
            {
                new WorldSphereRedBlueShiftCommand(newValue).Invoke(true);
            }
        }

        /// <summary>
        /// PhysicalSky sets its brightness, WorldSphere runs SkyRedBlueShiftCommand and
        /// PartialEnvironment runs SkyBrightnessCommand; any other type is ignored.
        /// </summary>
        public static void SetSkyIntensity(float newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is PhysicalSky)
            {
                new PhysicalSkyBrightnessCommand(newValue).Invoke(true);
                return;
            }

            if (sky is WorldSphere)
            {
                new SkyRedBlueShiftCommand(newValue).Invoke(true);
                return;
            }

            if (sky is PartialEnvironment)
            {
                new SkyBrightnessCommand(newValue).Invoke(true);
            }
        }

        /// <summary>
        /// Acts only for PhysicalSky and WorldSphere; other sky types are ignored.
        /// </summary>
        public static void SetSkyScale(float newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is PhysicalSky)
            {
                new PhysicalSkyHorizonBlurCommand(newValue).Invoke(true);
                return;
            }

            if (sky is WorldSphere)
            {
                new SkyHorizonBlurCommand(newValue).Invoke(true);
            }
        }

        /// <summary>
        /// Unlike most sky setters, an unhandled sky type, or a null sky, reaches the
        /// InvalidOperationException instead of being ignored. WorldBox is tested before
        /// WorldSphere, so a sky matching both gets the WorldBox command.
        /// </summary>
        public static void SetSkyFactor(float newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is PhysicalSky)
            {
                new PhysicalSkyHorizonHeightCommand(newValue).Invoke(true);
                return;
            }

            if (sky is WorldBox)
            {
                new WorldBoxHorizonHeightCommand(newValue).Invoke(true);
                return;
            }

            if (sky is WorldSphere)
            {
                new SkyHorizonHeightCommand(newValue).Invoke(true);
                return;
            }

            if (sky is PartialEnvironment)
            {
                new EnvironmentHorizonHeightCommand(newValue).Invoke(true);
                return;
            }

            throw new InvalidOperationException("Document sky type is not supported.");
        }

        /// <summary>
        /// Both checks run, as in SetSkyExposure; other sky types are ignored.
        /// </summary>
        public static void SetSkyHeight(float newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is PhysicalSky)
            {
                new PhysicalSkySaturationCommand(newValue).Invoke(true);
            }

            if (sky is WorldSphere)
            {
                new SkySaturationCommand(newValue).Invoke(true);
            }
        }

        public static void ResetSky()
        {
            new ResetSunAndSkyCommand().Invoke(true);
        }

        /// <summary>
        /// WorldBox and PhysicalSky return unchanged, while WorldSphere and PartialEnvironment set
        /// their rotation angle; any other type falls through without a change.
        /// </summary>
        public static void SetSkyOffset(float newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is WorldBox)
            {
                return;
            }
            
            if (sky is WorldSphere)
            {
                new SkyRotationAngleCommand(newValue).Invoke(true);
                return;
            }

            if (sky is PhysicalSky)
            {
                return;
            }
            
            if (sky is PartialEnvironment)
            {
                new EnvironmentRotationAngleCommand(newValue).Invoke(true);
            }
        }

        /// <summary>
        /// WorldBox is ignored and WorldSphere sets transparency. Every other case throws
        /// InvalidOperationException, including PhysicalSky, PartialEnvironment and a null sky.
        /// </summary>
        public static void SetSkyBackground(bool newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is WorldBox)
            {
                return;
            }
            
            if (sky is WorldSphere)
            {
                new SkyTransparencyCommand(newValue).Invoke(true);
                return;
            }
            
            throw new InvalidOperationException("Document sky type is not supported.");
        }

        /// <summary>
        /// Only PartialEnvironment acts, through EnvironmentScaleCommand; the three explicit
        /// returns and any other type leave the sky unchanged.
        /// </summary>
        public static void SetSkyRange(float newValue)
        {
            Sky sky = Get.Document.Sky;
            if (sky is WorldBox)
            {
                return;
            }

            if (sky is WorldSphere)
            {
                return;
            }
            
            if (sky is PhysicalSky)
            {
                return;
            }
            
            if (sky is PartialEnvironment)
            {
                new EnvironmentScaleCommand(newValue).Invoke(true);
            }
        }

        #endregion Sky

        #region Enums

        /// <summary>
        /// Values run from 0 to 2 in X, Y, Z order.
        /// </summary>
        public enum LightAxis
        {
            X = 0,
            Y = 1,
            Z = 2
        }

        #endregion Enums
    }
}
