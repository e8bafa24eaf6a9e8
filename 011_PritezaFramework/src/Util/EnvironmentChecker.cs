using System;
using System.Drawing;
using Priteza.Datamodel.Architect.Lights;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Class that helps checking Scene restrictions
    /// </summary>
    public static class EnvironmentChecker
    {
        /// <summary>
        /// Maximum width to return true in function IsEnvironmentAllowedFor32BitProcess.
        /// </summary>
        public const int MAXIMUM_WIDTH_FOR_32_BITS = 4000;

        /// <summary>
        /// Maximum height to return true in function IsEnvironmentAllowedFor32BitProcess.
        /// </summary>
        public const int MAXIMUM_HEIGHT_FOR_32_BITS = 2000;

        /// <summary>
        /// Determines whether [is environment allowed for32 bit process] [the specified environment].
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="pathToProjectFolder">The path to project folder.</param>
        /// <returns>
        ///   <c>true</c> if [is environment allowed for32 bit process] [the specified environment]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEnvironmentAllowedFor32BitProcess(Sky environment, string pathToProjectFolder)
        {
            // Built-in environments are always allowed, regardless of size.
            if (Get.Framework.SkyManager.IsNativeEnvironment(environment))
            {
                return true;
            }
            WorldSphere worldSphere = environment as WorldSphere;
            // World spheres with brightness support are never allowed in a 32-bit process,
            // whatever their image size.
            if (worldSphere != null && worldSphere.IsBrightnessSupported)
            {
                return false;
            }            
            string pathOfEnvironment = SkyManager.GetPathToEnvironmentImageFile(environment, pathToProjectFolder);
            // No image file found means not allowed.
            if (pathOfEnvironment == null)
            {
                return false;
            }
            try
            {
                Size size = ImageUtil.GetDimensions(pathOfEnvironment);
                // The limits are inclusive: 4000 x 2000 passes, while 4001 x 2000 fails.
                if (size.Width > MAXIMUM_WIDTH_FOR_32_BITS || size.Height > MAXIMUM_HEIGHT_FOR_32_BITS)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // An image whose size cannot be read is rejected.
                return false;
            }

            return true;
        }
    }
}
