/*
 * Adds one light to a straight chain of lights as a single undoable command. The chain is extended
 * past its end, either by the current spacing or by 600 when the spacings differ. When the lights
 * are evenly spaced and there is room, the new light instead takes the slot after the first light
 * and the middle lights shift one slot along. The new light copies the first light, or deep-clones
 * its room object; it is then assigned to the container and the enlarged chain is selected.
 */
#region Using
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;
#endregion

namespace ApertureCommands
{
    internal class AddLightCommand : LightCommandBase
    {
        private LightContainer lightContainer;
      
        public AddLightCommand(LightContainer lightContainer)
        {
            this.lightContainer = lightContainer;
            this.Description = CommandsStrings.ADD_LIGTH;
        }

        protected override Command DoCommand()
        {
            SimpleChainLightContainer chain = this.lightContainer as SimpleChainLightContainer;
            // Only chain containers have a Start and End to measure along; any other container
            // yields no change.
            if (chain == null) return DoNothing;

            List<Light> lights = lightContainer.GetLights();
            Point2D newEnd = chain.End;
            Vector2D vectorEnd2Start = new Vector2D(chain.Start, chain.End);
            // Length of one slot if the chain were divided by the current count: a 3000-long chain
            // with 3 lights gives 1000.
            double step = (chain.Start.Distance(chain.End)) / lightContainer.LightsCount;
            vectorEnd2Start.Normalize();
            bool sameSpace = lightContainer.HaveLightsSameSpace();
            RoomObjectLight firstRoomObjectLight = lights[0] as RoomObjectLight;
            double lightWidth = firstRoomObjectLight?.RoomObject.Width??lights[0].Width; 
            bool spot = lights[0] is SpotLight;
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            // Extend instead of redistributing when a slot is narrower than a light or the lights
            // are unevenly spaced.
            if (step < lightWidth || sameSpace == false)
            {
                // Reads lights[1], so this path with equal spacing needs at least two lights.
                double distance =
                    sameSpace ? lights[0].Location2D.Distance(lights[1].Location2D) : 600;
                newEnd = newEnd + vectorEnd2Start * distance;
            }

            else
            {

                newEnd = lights[0].Location2D + step * vectorEnd2Start;
                // Light i goes to slot i+1 counted from the first light, and the last light stays
                // where it is. With step 1000 and three lights, light 1 moves to 2000 and the new
                // light takes 1000.
                for (int i = 1; i < lights.Count - 1; i++)
                {
                    var newLightPosit = lights[0].Location2D + ((i + 1) * step) * vectorEnd2Start - lights[i].Location2D;
                    if (firstRoomObjectLight != null)
                    {
                        RoomObject  containerRObject = ((RoomObjectLight) lights[i]).RoomObject;
                        var changeLight = new TranslateElementsCommand(CommandsStrings.TRANSFORM_LIGTH, new List<RoomElement>() { containerRObject }, new Vector3D(newLightPosit, 0), WorkModes.Selection, false).InvokeWithUndo(true);
                        command.Insert(changeLight);
                    }
                    else
                    {
                        double angle = spot ? ((SpotLight)lights[i]).Angle : double.NaN;
                        TransformLightCommand light = new TransformLightCommand(lights[i], lights[0].Location2D + ((i + 1) * step) * vectorEnd2Start, false, angle);
                        command.Insert(light.InvokeWithUndo(true));
                    }
                }
            }

            Light newLight;
            if (firstRoomObjectLight != null)
            {
               
                #region roomObject

                Point2D newLocation2D = newEnd - firstRoomObjectLight.RoomObject.Width / 2 * Vector2D.OrtX - firstRoomObjectLight.RoomObject.Thickness / 2*Vector2D.OrtY;
                Point3D newLocation3D = new Point3D(newLocation2D, firstRoomObjectLight.RoomObject.GlobalMountingHeight);
                // The clone gets its own copied connector, set as its connector before its global
                // location is written; the connector's location is then read back from the object.
                AbstractConnector newLightLocationAndAngle = firstRoomObjectLight.RoomObject.Connector.Copy();
                RoomObject newRObject = (RoomObject)firstRoomObjectLight.RoomObject.DeepClone();
                newRObject.Connector = newLightLocationAndAngle;
                newRObject.GlobalConnector.Location = newLocation3D;
                newLightLocationAndAngle.Location = newRObject.Location;
                AddRoomObjectCommand createElement = new AddRoomObjectCommand(newRObject, newLightLocationAndAngle);
                command.Insert(createElement.InvokeWithUndo(true));
                newLight = newRObject.GetRoomObjectLight();
                #endregion
            }
            else
            {
                newLight = lights[0].Copy();
                newLight.Location2D = newEnd;
                command.Insert(
                    new AddLightCommand2(newLight, lights[0].Connector.Copy(), false).InvokeWithUndo(true));

            }

            command.Insert(new AssignLightContainerCommand(newLight, lightContainer).InvokeWithUndo(true));
            command.Insert(new SelectLightsCommand(lightContainer.GetLights()).InvokeWithUndo(true));
            // Added without being invoked, so it runs only as part of the returned command,
            // selecting the lights that existed before.
            command.Add(new SelectLightsCommand( lights));
            return command;
        }

       
    }
}
