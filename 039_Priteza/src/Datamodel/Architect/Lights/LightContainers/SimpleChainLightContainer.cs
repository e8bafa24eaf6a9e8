/*
 * Keeps the lights of a straight chain ordered along one direction, fixed from the first and last
 * light at construction. When a light is inserted at the front or added at the back, a swap pass
 * bubbles it into place. The container also offers an equal-spacing check, a strip-shaped ground
 * outline, and an origin-based chain line used by both copy methods. The direction is serialized
 * rather than recomputed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Lights.LightContainers
{
    [Serializable]
    public class SimpleChainLightContainer : LightContainer
    {
        /// <summary>
        /// Unit vector from the first to the last light at construction time. Later insertions are
        /// sorted against it, and it is not recomputed when lights change.
        /// </summary>
        private Vector2D m_direction;

        public SimpleChainLightContainer(List<Light> lights) : base(lights)
        {
            m_direction = new Vector2D(Start, End);
            m_direction.Normalize();
        }

        private Light StartLight => Lights[0];

        private Light EndLight => Lights[Lights.Count - 1];

        public Point2D Start => StartLight.Location2D;

        public Point2D End => EndLight.Location2D;

        /// <summary>
        /// Shifts the chain so the start light sits at the origin and records each inner light as
        /// its distance from the start. For example, lights at (100,50), (250,50) and (400,50) give
        /// the line (0,0)–(300,0) with point 150.
        /// </summary>
        private ChainStreightLine2D GetChainLine()
        {
            var transformVector = new Vector2D(StartLight.Location2D, Point2D.Zero);
            var returnValue = new ChainStreightLine2D(StartLight.Location2D + transformVector, EndLight.Location2D + transformVector);
            for (int i = 1; i < LightsCount - 1; i++)
            {
                returnValue.AddPoint(Lights[i].Location2D.Distance(StartLight.Location2D));
            }
            return returnValue;
        }

        /// <summary>
        /// Takes the first gap as reference and requires every following gap to differ from it by
        /// at most 1.0. For example, gaps of 100 and 100.6 pass, while 101.5 fails.
        /// </summary>
        public override bool HaveLightsSameSpace()
        {
            var commonSpace = Start.Distance(Lights[1].Location2D);
            for (int i = 1; i < LightsCount - 1; i++)
            {
                if (Math.Abs(Lights[i].Location2D.Distance(Lights[i+1].Location2D) - commonSpace) > 1.0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares index 0 with index 1. If the first light lies behind the second along
        /// m_direction, swapping moves it forward until a pair is already in order.
        /// </summary>
        protected override void OnInsertLight(Light light)
        {
            base.OnInsertLight(light);
            if (Lights.Count < 2)
            {
                return;
            }
            if (new Vector2D(Start, Lights[1].Location2D) * m_direction < 0)
            {
                SwapLights(0, 1);
                for (int i = 1; i < Lights.Count - 1; i++)
                {
                    if (new Vector2D(Lights[i].Location2D, Lights[i + 1].Location2D) * m_direction < 0)
                    {
                        SwapLights(i, i + 1);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of OnInsertLight: the last light moves backward through the list until the pair
        /// before it is ordered along m_direction.
        /// </summary>
        protected override void OnAddLight(Light light)
        {
            base.OnAddLight(light);
            if (Lights.Count < 2)
            {
                return;
            }
            if (new Vector2D(Lights[Lights.Count - 2].Location2D, End) * m_direction < 0)
            {
                SwapLights(Lights.Count - 2, Lights.Count - 1);
                for (int i = Lights.Count - 2; i >= 1; i--)
                {
                    if (new Vector2D(Lights[i - 1].Location2D, Lights[i].Location2D) * m_direction < 0)
                    {
                        SwapLights(i - 1, i);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        private void SwapLights(int index1,int index2)
        {
            var light = Lights[index1];
            Lights[index1] = Lights[index2];
            Lights[index2] = light;
        }

        /// <summary>
        /// A rectangle around the start–end line, offset by half of the start light's Thickness to
        /// each side along the normal. A thickness of 20 puts 10 on either side.
        /// </summary>
        public override Shape GetShapeOnGround()
        {
            var vLine = new Line2D(StartLight.Location2D, EndLight.Location2D);
            var normVector = vLine.GetVector(true).Normal();
            var path = new GeneralPath();
            var transformVector = (StartLight.Thickness/2) * normVector;
            path.MoveTo(vLine.GetP1() - transformVector);
            path.LineTo(vLine.GetP2() - transformVector);
            path.LineTo(vLine.GetP2() + transformVector);
            path.LineTo(vLine.GetP1() + transformVector);
            path.ClosePath();


            return path;
        }

        public override LightContainerData CopyData()
        {
            return new LightContainerData(CopyLight(), GetChainLine());
        }

        public override RoomObjectLightContainerData CopyData(RoomObject roomObject)
        {
            return new RoomObjectLightContainerData(roomObject, GetChainLine());
        }

        /// <summary>
        /// The new container takes its direction from the given lights, not from this one.
        /// </summary>
        public override LightContainer GetCopy(List<Light> newLights)
        {
            return new SimpleChainLightContainer(newLights);
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_direction", m_direction);
        }

        /// <summary>
        /// Reads back the stored direction so that ordering after deserialization uses the same
        /// vector.
        /// </summary>
        protected SimpleChainLightContainer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            m_direction = (Vector2D)info.GetValue("m_direction", typeof(Vector2D));
        }
    }
}
