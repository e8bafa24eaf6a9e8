/*
 * Replaces a material chosen in the material selector with another. The owner kind of the current
 * selection decides the scope. For an aperture, every matching material of that aperture is
 * swapped. For other owners except room objects, every matching material is swapped. Otherwise one
 * ChangeMaterialCommand is limited to the selected room object. Group swaps go through
 * ExchangeMaterials, which wraps one change per source material in a single cumulative command.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using VMaterialOwner = Priteza.Framework.Materials.MaterialsInfo.MaterialOwner;

namespace ApertureCommands
{
    public static class MaterialCommands
    {
        public static void ReplaceMaterial(Priteza.Datamodel.Materials.Material srcMaterial,
            Priteza.Datamodel.Materials.Material destMaterial)
        {
            // roomObject is null when nothing is selected or the selection's object is not a
            // RoomObject; it is only used on the single-change path.
            Priteza.Datamodel.Architect.RoomObject roomObject = Get.MaterialSelector.CurSelection?.AssociatedObject as Priteza.Datamodel.Architect.RoomObject;
            VMaterialOwner materialOwner = GetMaterialOwner();

            if (materialOwner == VMaterialOwner.Aperture)
            {
                List<Priteza.Datamodel.Materials.Material> materialList = new List<Priteza.Datamodel.Materials.Material>();
                // The aperture lookup is limited to the selection's parent aperture, which is null
                // if the parent is not an Aperture.
                foreach (var item in MaterialsHelper.GetSameApertureMaterials(
                    new Tuple<Priteza.Datamodel.Materials.Material, VMaterialOwner>(srcMaterial, materialOwner),
                    Get.MaterialSelector.CurSelection?.Parent as Priteza.Datamodel.Architect.Apertures.Aperture))
                {
                    materialList.Add(item);
                }

                ExchangeMaterials(materialList, destMaterial);
            }
            else if (materialOwner != VMaterialOwner.None)
            {
                List<Priteza.Datamodel.Materials.Material> materialList = new List<Priteza.Datamodel.Materials.Material>();
                foreach (var item in MaterialsHelper.GetSameMaterials(
                    new Tuple<Priteza.Datamodel.Materials.Material, VMaterialOwner>(srcMaterial, materialOwner)))
                {
                    materialList.Add(item);
                }

                ExchangeMaterials(materialList, destMaterial);
            }
            else
            {
                // Reached when the owner is None, which GetMaterialOwner also returns for
                // room-object selections and for no selection.
                new ChangeMaterialCommand(srcMaterial, destMaterial, roomObject).Invoke();
            }
        }

        /// <summary>
        /// Returns None when there is no selection and maps RoomObject to None, so only the other
        /// owner kinds lead to a group replacement.
        /// </summary>
        private static VMaterialOwner GetMaterialOwner()
        {

            VMaterialOwner result = VMaterialOwner.None;

            if (Get.MaterialSelector.CurSelection != null)
            {
                switch (Get.MaterialSelector.CurSelection.MaterialOwner)
                {
                    case VMaterialOwner.None:
                    case VMaterialOwner.RoomObject:
                        break;

                    default:
                        result = Get.MaterialSelector.CurSelection.MaterialOwner;
                        break;
                }
            }

            return result;
        }
        /// <summary>
        /// Builds one ChangeMaterialCommand per source material into a single cumulative command
        /// and invokes it once, whatever the list length.
        /// </summary>
        public static void ExchangeMaterials(List<Priteza.Datamodel.Materials.Material> srcMaterials,
            Priteza.Datamodel.Materials.Material destMaterial)
        {
            CumulativeCommand cumulativeCommand = new CumulativeCommand(FrameworkStrings.EXCHANGE_MATERIAL);
            foreach (var material in srcMaterials)
            {
                cumulativeCommand.Add(new ChangeMaterialCommand(material, destMaterial));
            }

            cumulativeCommand.Invoke();
        }
    }
}
