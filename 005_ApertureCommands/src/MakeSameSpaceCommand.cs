/*
 * Spaces the lights of a point-light container evenly along the 2D line from the first light to
 * the last. CreateMakeSameSpaceCommand builds one CumulativeCommand that moves each inner light to
 * its even position. Room-object lights are moved through TranslateElementsCommand on the owning
 * room object, and other lights through TransformLightCommand. OnInitialize invokes the command
 * for the current light's container, and availability follows IsWholeContainerSelected.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Команда настройки расстояния между светящимися точками.
    /// </summary>
    public class MakeSameSpaceCommand : LightCommandBase3
    {
        /// <summary>
        /// Доступна ли команда?
        /// </summary>
        public override bool IsAvailable
        {
            get { return EditLightContainerCommand.IsWholeContainerSelected(); }
        }

        public override bool IsEnabled
        {
            get { return Get.CurLight?.Container != null; }
        }

        /// <summary>
        /// Реализация команды.
        /// </summary>
        protected override void OnInitialize()
        {
            // Requires a current light with a container, which is the condition IsEnabled reports.
            CreateMakeSameSpaceCommand(Get.CurLight.Container.GetLights()).Invoke(true);
        }

        /// <summary>
        /// Настройка расстояния между светящимися точками контейнера точечных источников света.
        /// </summary>
        /// <param name="lightPoints">Светящиеся точки контейнера.</param>
        internal static CumulativeCommand CreateMakeSameSpaceCommand(List<Light> lightPoints)
        {
            var cmd = new CumulativeCommand(CommandsStrings.MAKE_SAME_SPACE);
            // With fewer than three lights there is no inner light to move, so an empty command is
            // returned.
            if (lightPoints == null || lightPoints.Count < 3)
                return cmd;
            int N = lightPoints.Count;
            // Direction and length run from the first light to the last; both end lights keep
            // their positions.
            Vector2D mainVec = new Vector2D(lightPoints[0].Location2D, lightPoints[N - 1].Location2D);
            // Example: first light at (0,0), last at (6,0) and N = 4 give totalLength 6 and
            // spacing 2, so lights 1 and 2 target (2,0) and (4,0).
            double totalLength = mainVec.Length();
            mainVec.Normalize();
            // Расстояние между светящимися точками
            double lightPointDistance = totalLength / (N - 1);

            // The first light's type picks the branch for all lights. The cast inside assumes
            // every inner light is also a RoomObjectLight, and such lights are moved by
            // translating their room object.
            if (lightPoints[0] is RoomObjectLight)
            {
                for (int i = 1; i < N - 1; i++)
                {
                    Point2D newLightPointLocation = lightPoints[0].Location2D + i * lightPointDistance * mainVec;

                    RoomObject obj = ((RoomObjectLight)lightPoints[i]).RoomObject;
                    // Offset from the light's current position to its target, applied to the room
                    // object with a zero vertical component.
                    Vector2D vecT = new Vector2D(lightPoints[i].Location2D, newLightPointLocation);
                    List<RoomElement> list = new List<RoomElement> { obj };
                    cmd.Add(new TranslateElementsCommand("translate", list, new Vector3D(vecT, 0), WorkModes.Object, false));
                }
            }
            else
            {
                bool isSpot = lightPoints[0] is SpotLight;
                for (int i = 1; i < N - 1; i++)
                {
                    // Spot lights keep their current angle; NaN is passed for every other light
                    // type.
                    double angle = isSpot ? ((SpotLight)lightPoints[i]).Angle : double.NaN;
                    Point2D newLightPointLocation = lightPoints[0].Location2D + i * lightPointDistance * mainVec;

                    cmd.Add(new TransformLightCommand(lightPoints[i], newLightPointLocation, false, angle));
                }
            }
            return cmd;
        }
    }
}
