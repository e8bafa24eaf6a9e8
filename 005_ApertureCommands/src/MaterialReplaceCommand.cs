/*
 * Replaces a collected set of materials with one target material. The caller supplies the target
 * and two source lists through SetSources, and sets availability with SetEnabled. OnInitialize
 * expands the sources into a material list and passes it, together with the target, to
 * MaterialCommands.ExchangeMaterials. Reset clears the sources and the target but leaves the
 * enabled flag unchanged.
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
    /// Команда замены материалов областей и проёмов заданным материалом.
    /// </summary>
    public class MaterialReplaceCommand : MenuCommand
    {
        /// <summary>
        /// Availability comes only from SetEnabled and is false until that is called.
        /// </summary>
        private bool _enabled;

        private List<System.Tuple<Material, MaterialOwner>> _regionList;

        private List<System.Tuple<Material, Aperture>> _apertureList;

        private Material _material;

        public override bool IsAvailable
        {
            get { return _enabled; }
        }

        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
        }

        public void SetSources(Material material, List<System.Tuple<Material, MaterialOwner>> regionList, List<System.Tuple<Material, Aperture>> apertureList)
        {
            _regionList = regionList;
            _apertureList = apertureList;
            _material = material;
        }

        public override void Reset()
        {
            base.Reset();

            _regionList = null;
            _apertureList = null;
            _material = null;
        }

        protected override void OnInitialize()
        {
            List<Material> list = new List<Material>();
            if (_regionList != null)
            {
                foreach (System.Tuple<Material, MaterialOwner> tuple in _regionList)
                {
                    // Room-object and aperture owners contribute their own material as is. Every
                    // other owner adds whatever MaterialsHelper.GetSameMaterials returns for the
                    // tuple.
                    if (tuple.Item2 == MaterialOwner.RoomObject || tuple.Item2 == MaterialOwner.Aperture)
                        list.Add(tuple.Item1);
                    else
                        foreach (Material sameMaterial in MaterialsHelper.GetSameMaterials(tuple))
                            list.Add(sameMaterial);
                }
            }
            if (_apertureList != null)
            {
                foreach (System.Tuple<Material, Aperture> tuple in _apertureList)
                {
                    Aperture aperture = tuple.Item2;
                    Material material = tuple.Item1;
                    // For each aperture, only the used materials equal to the tuple's material are
                    // added; duplicates across tuples are not removed.
                    list.AddRange(aperture.GetUsedMaterials().Where(usedMaterial => usedMaterial.Equals(material)));
                }
            }
            // Called even when both lists are null or empty, in which case the list passed is
            // empty. After Reset without a new SetSources call, the target passed is null.
            MaterialCommands.ExchangeMaterials(list, _material);
        }
    }
}
