/*
 * Overwrites a material's parameters in place with those of another material. It returns the same
 * command type holding a copy of the previous state, so undo is another parameter copy. Remember
 * marks the material's unmodified state as its original before any change.
 */
#region Using
using DralaVan;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect;
#endregion

namespace ApertureCommands
{
    public class ChangeMaterialCommand : Command
    {
        private readonly Material newMaterial;
        private readonly Material material;
        private RoomObject roomObject;

        public ChangeMaterialCommand(Material material, Material newMaterial) : base(CommandsStrings.CHANGE_MATERIAL)
        {
            this.material = material;
            this.newMaterial = newMaterial;
        }

        /// <summary>
        /// Used for the inverse, so that undo also refreshes the room object's bitmap.
        /// </summary>
        internal ChangeMaterialCommand(Material material, Material newMaterial, RoomObject roomObject) : this(material, newMaterial)
        {
            this.roomObject = roomObject;
        }

      
        protected override Command DoCommand()
        {
            Remember(material);
            Material old;
            if (material is RegionMaterial)
            {
                old = new RegionMaterial(material);
                // Region details are cloned over separately, and only when the new material has
                // them; otherwise the existing details stay.
                if (newMaterial is RegionMaterial r && r.Details != null)
                {
                    (material as RegionMaterial).Details = r.Details.Clone();
                }
            }
            else
            {
                old = new Material(material);
            }
   
            material.AssignOnlyParameters(newMaterial);
            roomObject?.InvalidateBitmap();
            ChangeMaterialCommand back = new ChangeMaterialCommand(material, old, roomObject);
            ChangeManager.Invalidate(this.material, ChangeAspect.Order);
            return back;
        }

        private void Remember(Material material)
        {
            // Only the first edit records the original; later edits leave it in place.
            if (material != null && material.IsModified() == false)
            {
                material.RememberStateAsOriginal();
            }
        }
    }
}
