/*
 * Replaces collected materials with a region material. SetSources stores the target and two source
 * lists. OnInitialize expands the lists into a material list and passes it, together with the
 * target, to MaterialCommands.ExchangeMaterials. Reset clears all three fields. The collection
 * works like MaterialReplaceCommand, except that countertop owners are also taken as is and
 * availability is constant.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Materials;
using Priteza.Framework.Materials.MaterialsInfo;

namespace ApertureCommands
{
    /// <summary>
    /// Команда замены материалов областей и проёмов материалом области.
    /// </summary>
    public class RegionMaterialsCommand : MenuCommand
    {
        private List<System.Tuple<Material, MaterialOwner>> _regionList;

        private List<System.Tuple<Material, Aperture>> _apertureList;

        private RegionMaterial _regionMaterial;

        public override bool IsAvailable
        {
            // Unconditionally available; there is no enabled flag to clear.
            get { return true; }
        }

        public void SetSources(RegionMaterial regionMaterial, List<System.Tuple<Material, MaterialOwner>> regionList, List<System.Tuple<Material, Aperture>> apertureList)
        {
            _regionList = regionList;
            _apertureList = apertureList;
            _regionMaterial = regionMaterial;
        }

        public override void Reset()
        {
            base.Reset();

            _regionList = null;
            _apertureList = null;
            _regionMaterial = null;
        }

        protected override void OnInitialize()
        {
            List<Material> list = new List<Material>();
            if (_regionList != null)
            {
                foreach (System.Tuple<Material, MaterialOwner> tuple in _regionList)
                {
                    // Room-object, aperture and countertop owners add their own material. Every
                    // other owner adds whatever MaterialsHelper.GetSameMaterials returns for the
                    // tuple.
                    if (tuple.Item2 == MaterialOwner.RoomObject || tuple.Item2 == MaterialOwner.Aperture || tuple.Item2 == MaterialOwner.Countertop)
                        list.Add(tuple.Item1);
                    else
                        foreach (Material material1 in MaterialsHelper.GetSameMaterials(tuple))
                            list.Add(material1);
                }
            }
            if (_apertureList != null)
            {
                foreach (System.Tuple<Material, Aperture> tuple in _apertureList)
                {
                    Aperture aperture = tuple.Item2;
                    Material material = tuple.Item1;
                    // Only the aperture's used materials that equal the tuple's material are
                    // added; duplicates are not removed.
                    list.AddRange(aperture.GetUsedMaterials().Where(material2 => material2.Equals(material)));
                }
            }
            // Runs with an empty list when no sources are set. The target is null if SetSources
            // has not been called since Reset.
            MaterialCommands.ExchangeMaterials(list, _regionMaterial);
        }
    }
}
