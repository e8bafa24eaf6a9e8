using DralaVan;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Command for rotate region
    /// </summary>
    internal class RotateRegionCommand : TransformRegionCommand2
    {
        /// <summary>
        /// constructor for RotateRegionCommand
        /// </summary>
        /// <param name="angle">angle of rotational</param>
        public RotateRegionCommand(double angle) : base(CommandsStrings.ROTATE_REGION, GetAffineTransform(angle))
        {

        }

        /// <summary>
        /// gets rotate transform
        /// </summary>
        private static AffineTransform GetAffineTransform(double angle)
        {
            // The angle is passed straight to the rotation factory with no unit conversion, so
            // callers must supply the unit that factory expects; the base class rotates about the
            // bounds center.
            var match = AffineTransform.GetRotateInstance(angle);
            return match;
        }
    }
}
