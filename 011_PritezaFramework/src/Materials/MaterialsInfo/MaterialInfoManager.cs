/*
 * Builds display names for material entries owned by ceilings, floors and walls. A single
 * instance, created on first access, keeps one counter per owner. Unnumbered names leave the
 * counters alone, while numbered names advance them until Reset sets all three back to zero. A
 * naming pass therefore starts with Reset to number each owner from 1.
 */
using System;

namespace Priteza.Framework.Materials.MaterialsInfo
{
    internal class MaterialInfoManager
    {
        private static MaterialInfoManager instance;
        private int wallMaterialCounter, ceilingMaterialCounter, floorMaterialCounter;

        private MaterialInfoManager() { }

        public static MaterialInfoManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new MaterialInfoManager();
                return instance;
            }
        }

        public void Reset()
        {
            wallMaterialCounter = 0;
            ceilingMaterialCounter = 0;
            floorMaterialCounter = 0;
        }

        /// <summary>
        /// With singleMaterial false, three wall calls give WALL_MATERIAL 1, 2 and 3 while the
        /// ceiling and floor counters stay put. With true, the bare label comes back and no counter
        /// moves.
        /// </summary>
        public string GetMaterialInfoName(Priteza.Framework.Materials.MaterialsInfo.TexturedMaterialInfo materialInfo, bool singleMaterial)
        {
            switch (materialInfo.MaterialOwner)
            {
                case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.Ceiling:
                    if (singleMaterial)
                        return Priteza.Framework.FrameworkStrings.CEILING_MATERIAL;
                    ceilingMaterialCounter++;
                    return string.Format("{0} {1}", Priteza.Framework.FrameworkStrings.CEILING_MATERIAL, ceilingMaterialCounter);

                case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.Floor:
                    if (singleMaterial)
                        return Priteza.Framework.FrameworkStrings.FLOOR_MATERIAL;
                    floorMaterialCounter++;
                    return string.Format("{0} {1}", Priteza.Framework.FrameworkStrings.FLOOR_MATERIAL, floorMaterialCounter);

                case Priteza.Framework.Materials.MaterialsInfo.MaterialOwner.Wall:
                    if (singleMaterial)
                        return Priteza.Framework.FrameworkStrings.WALL_MATERIAL;
                    wallMaterialCounter++;
                    return string.Format("{0} {1}", Priteza.Framework.FrameworkStrings.WALL_MATERIAL, wallMaterialCounter);

                // Any other owner, such as RoomObject, throws NotImplementedException.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
