/*
 * Places a directional light back along its direction from the scene centre, at distance radius /
 * 1.5 × cot(aov / 2).
 */
using System;

namespace GalmeRel
{
    public static class RenderingTools
    {
        public static Float3 CalculateDirectionalLightPosition(BoundingSphere sceneBounds, Float3 lightDirection, float lightAov)
        {
            var horizontalAov = (float)(Math.PI / 2) - (lightAov / 2);
            var dist = sceneBounds.Radius / 1.5f * MathF.Tan(horizontalAov);
            return sceneBounds.Center - lightDirection * dist;
        }
    }
}
