/*
 * Material scene item whose only serialized data is its texture list, written as a count followed
 * by one reference per texture, and returned by GetDependencies so the textures are streamed with
 * it.
 */
using System.Collections.Generic;

namespace ValvaLix.Scene3D
{
    public class Material : SceneItem
    {
        protected override void ReadImpl(SceneItemReader reader)
        {
            var numUsedTextures = reader.ReadInt32();
            // Replaces the list rather than appending, so a second Read does not duplicate
            // textures; capacity comes from the stored count.
            UsedTextures = new List<Texture>(numUsedTextures);
            for (int i = 0; i < numUsedTextures; ++i)
                UsedTextures.Add((Texture)reader.GetReadSceneItem());
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
            var numUsedTextures = UsedTextures.Count;
            writer.Write(numUsedTextures);
            for (int i = 0; i < numUsedTextures; ++i)
                writer.WriteSceneItemId(UsedTextures[i]);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.Material; }
        }

        public override List<SceneItem> GetDependencies()
        {
            var dependencies = base.GetDependencies();
            // The null check lets GetDependencies run even if the public field was set to null.
            if (UsedTextures != null)
                dependencies.AddRange(UsedTextures);
            return dependencies;
        }

        #region Public Members

        public List<Texture> UsedTextures = new List<Texture>();

        #endregion
    }
}
