/*
 * Collection of texture holders with lookup by name. The indexer and ContainsName both scan in
 * order and compare with ==, so the first match wins and a missing name gives null or false.
 */
using System.Collections.ObjectModel;
using VeltaZa.Scene;

namespace VeltaZa.Rendering
{
    public class TextureCollection:Collection<BaseTextureHolder>
	{
		public BaseTextureHolder this[string name]
		{
			get
			{
				foreach (BaseTextureHolder texture in this)
					if (texture.Name == name)
						return texture;

				return null;
			}
		}

		public bool ContainsName(string name)
		{
			bool result = false;

			foreach (BaseTextureHolder baseTextureHolder in this)
			{
				if (baseTextureHolder.Name == name)
				{
					result = true;
					break;
				}
			}

			return result;
		}
	}
}
