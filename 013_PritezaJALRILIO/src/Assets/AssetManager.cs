/*
 * Caches disposable rendering resources in a string-keyed table with a usage count per entry, and
 * leaves the actual creation to abstract hooks that a subclass implements. Texture-like
 * allocations derive the key from the name (plus the bump factor and extra strings for bump maps),
 * so a repeat request returns the cached resource and only raises its count. Meshes and line sets
 * get a fresh key from a shared counter on every call. Free lowers the count and disposes at zero,
 * FreeNotUsedTextures sweeps the zero-count textures that Free kept back, and Dispose releases
 * whatever remains.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Priteza.JALRILIO.Glyph;
using GalmeRel;
using Priteza.JALRILIO.Tools;



namespace Priteza.JALRILIO.Assets
{
	public abstract class AssetManager : IDisposable
	{
		/// <summary>
		/// Maps each key to its record; one record may be handed out many times, and its
		/// UsageCounter counts the holders that have not yet called Free.
		/// </summary>
		private readonly Dictionary<string, AssetRecord> m_recordsTable = new Dictionary<string, AssetRecord>();
		/// <summary>
		/// Supplies the numeric suffix for both mesh and line keys, so a first mesh followed by a
		/// first line set gets "Mesh#0" and then "ColoredLines#1"; it is never reset, so these keys
		/// don't repeat within one manager.
		/// </summary>
		private long m_resourceKeyIndexCounter;

		protected AssetManager()
		{
		}



		/// <summary>
		/// Returns the cached texture when the name is already a key, and otherwise creates it
		/// through the subclass hook; either way the count rises by one, so each call needs a
		/// matching Free(key).
		/// </summary>
		public IDisposable AllocateTexture2D(string name, out string key)
		{
			// The key is the bare name, shared with the other name-keyed allocators, so a later
			// request of another kind with the same name returns whatever was cached first.
			key = name;

			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateTexture2DInternal(name);
				// The counter starts at 0 and is raised below on the same path a cache hit takes.
				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Texture };
				m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		/// <summary>
		/// Caches the same way as the name-only overload; on a cache hit the stream is never passed
		/// on or read here.
		/// </summary>
		public IDisposable AllocateTexture2D(string name, Stream stream, out string key)
		{
			key = name;

			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateTexture2DInternal(name, stream);
				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Texture };
				m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		/// <summary>
		/// HDR textures are recorded as TextureHDR, not Texture, so disabledFreeTexture in Free
		/// does not hold them back and FreeNotUsedTextures never sweeps them.
		/// </summary>
		public IDisposable AllocateHDRTexture(string name, out string key)
		{
			key = name;

			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateHDRTextureInternal(name);
				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.TextureHDR };
				m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		public IDisposable AllocateBumpMap(string name, float bumpFactor, out string key, bool isNormalMapCalculated = false)
		{
			// Invariant culture fixes the number format, so name "brick" with factor 0.5 gives
			// "brick_0.5" under any locale; different factors for one image get separate
			// resources. isNormalMapCalculated is not part of the key, so a second call that
			// differs only in that flag returns the first resource.
			key = name + "_" + bumpFactor.ToString(CultureInfo.InvariantCulture);

			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateBumpMapInternal(name, bumpFactor, isNormalMapCalculated);
				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Texture };
				m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		public IDisposable AllocateBumpMap(string name, Stream stream, float bumpFactor, out string key, bool isNormalMapCalculated = false, params string[] stringParams)
		{
			AssetRecord assetRecord;
			// Extra strings are appended with no separator, so ("brick", 0.5, "a", "b") gives the
			// key "brick_0.5ab"; with no extra strings, this overload shares keys with the
			// name-only one.
			string t = string.Concat(stringParams);
			key = name + "_" + bumpFactor.ToString(CultureInfo.InvariantCulture) + t;
			if(!this.m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateBumpMapInternal(name, stream, bumpFactor, isNormalMapCalculated);
				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Texture };
				this.m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		public IDisposable AllocateReflectionMap(string name, out string key)
		{
			key = name;

			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateReflectionMapInternal(name);
				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Texture };
				m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		public IDisposable AllocateReflectionMap(string name, Stream stream, out string key)
		{
			key = name;

			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateReflectionMapInternal(name, stream);
				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Texture };
				m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		/// <summary>
		/// Glossiness maps have only a stream overload but still key on the name alone.
		/// </summary>
		public IDisposable AllocateGlossinessMap(string name, Stream stream, out string key)
		{
			key = name;

			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateGlossinessMapInternal(name, stream);
				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Texture };
				m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		/// <summary>
		/// Meshes are never shared: every call creates a new resource under a fresh counter key, so
		/// identical arrays allocated twice produce two records, and each needs its own Free.
		/// </summary>
		public IDisposable AllocateMesh(ushort[] indexes, Float3[] vertices, Float3[] normals, Float2[] texCoords, out string key)
		{
			string prefix = "Mesh#";
			long resourceKeyIndex = this.m_resourceKeyIndexCounter;
			this.m_resourceKeyIndexCounter = resourceKeyIndex + 1L;
			key = prefix + resourceKeyIndex.ToString(CultureInfo.InvariantCulture);

			IDisposable resource = this.AllocateMeshInternal(indexes, vertices, normals, texCoords);
			AssetRecord assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Mesh };
			// Add throws ArgumentException if a name-keyed asset has already taken this exact
			// string, for example a texture named "Mesh#3".
			m_recordsTable.Add(key, assetRecord);
			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		/// <summary>
		/// Works the same as the ushort overload; only the index element type passed to the hook
		/// differs.
		/// </summary>
		public IDisposable AllocateMesh(int[] indexes, Float3[] vertices, Float3[] normals, Float2[] texCoords, out string key)
		{
			string prefix = "Mesh#";
			long resourceKeyIndex = this.m_resourceKeyIndexCounter;
			this.m_resourceKeyIndexCounter = resourceKeyIndex + 1L;
			key = prefix + resourceKeyIndex.ToString(CultureInfo.InvariantCulture);

			IDisposable resource = this.AllocateMeshInternal(indexes, vertices, normals, texCoords);
			AssetRecord assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Mesh };
			m_recordsTable.Add(key, assetRecord);
			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		public IDisposable AllocateFont(Glyph.Glyph glyph, out string key)
		{
			// The key concatenates the glyph's info fields and its hash code with no separators,
			// so two glyphs with equal info but different hash codes get separate fonts.
			key = glyph.Info.Face + glyph.Info.Size + glyph.Info.Italic + glyph.Info.Bold + glyph.GetHashCode();

			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
			{
				IDisposable resource = this.AllocateFontInternal(glyph);

				// A null from the hook throws before anything is cached, so a failed font leaves
				// no record behind.
				if(resource == null)
					throw new ArgumentException("Unable to create font by pessed glyph");

				assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Font };
				m_recordsTable.Add(key, assetRecord);
			}

			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		/// <summary>
		/// Validation runs before the counter is touched, so a rejected call uses up no key number.
		/// </summary>
		public IDisposable AllocateLines(Float3[] points, Float4[] colors, out string key)
		{
			if(points == null)
				throw new ArgumentNullException("points");

			if(colors == null)
				throw new ArgumentNullException("colors");

			// Each point needs exactly one color; for example, 4 points with 3 colors throw.
			if(colors.Length != points.Length)
				throw new ArgumentException("Length of the colors array and length of the points array should match.", "colors");

			var prefix = "ColoredLines#";

			var resourceKeyIndex = this.m_resourceKeyIndexCounter;
			this.m_resourceKeyIndexCounter++;
			key = prefix + resourceKeyIndex.ToString(CultureInfo.InvariantCulture);

			IDisposable resource = this.AllocateLinesInternal(points, colors);
			AssetRecord assetRecord = new AssetRecord { Resource = resource, UsageCounter = 0, RecordType = AssetRecordTypes.Lines };
			m_recordsTable.Add(key, assetRecord);
			assetRecord.UsageCounter++;
			return assetRecord.Resource;
		}

		/// <summary>
		/// Looks up without changing the usage count, so a Find result must not be paired with a
		/// Free. A null key returns null here rather than reaching Dictionary, which would throw
		/// ArgumentNullException.
		/// </summary>
		public IDisposable Find(string key)
		{
			if(key == null)
				return null;

			AssetRecord assetRecord;
			m_recordsTable.TryGetValue(key, out assetRecord);
			return assetRecord == null ? null : assetRecord.Resource;
		}

		/// <summary>
		/// Returns true when the key is unknown or the count has reached zero, and false while
		/// other holders remain. Example: a texture allocated twice has count 2; the first Free
		/// leaves 1 and returns false, and the second drops it to 0, removes the record, disposes
		/// the resource and returns true.
		/// </summary>
		public bool Free(string key, bool disabledFreeTexture = false)
		{
			AssetRecord assetRecord;
			if(!m_recordsTable.TryGetValue(key, out assetRecord))
				return true;

			assetRecord.UsageCounter--;
			// The clamp keeps a kept-back zero-count texture from going negative if Free is called
			// on it again.
			if(assetRecord.UsageCounter < 0)
				assetRecord.UsageCounter = 0;

			bool result = assetRecord.UsageCounter <= 0;
			// When set for a Texture record, the record stays in the table at count 0 with its
			// resource alive; a later allocation under the same key reuses it, or
			// FreeNotUsedTextures releases it.
			bool isActiveTexture = assetRecord.RecordType == AssetRecordTypes.Texture && disabledFreeTexture;

			if(result && !isActiveTexture)
			{
				// The record is removed before disposal, so the table no longer holds it even if
				// Dispose throws.
				m_recordsTable.Remove(key);
				assetRecord.Resource?.Dispose();
			}

			return result;
		}

		/// <summary>
		/// Sweeps Texture records whose count is zero, which are the ones Free kept back; records
		/// with counts above zero are left alone.
		/// </summary>
		public void FreeNotUsedTextures()
		{
			// Iterates over a copy because removing from a Dictionary while enumerating it throws
			// InvalidOperationException.
			var temp = new Dictionary<string, AssetRecord>(this.m_recordsTable);
			foreach(var keyValue in temp)
			{
				var key = keyValue.Key;
				var record = keyValue.Value;
				if(record.UsageCounter <= 0 && record.RecordType == AssetRecordTypes.Texture)
				{
					m_recordsTable.Remove(key);
					record.Resource?.Dispose();
					VE2Logger.WriteLine("Free texture resource: " + key);
				}
			}
		}

		/// <summary>
		/// Disposes every remaining resource whatever its usage count. The records stay in the
		/// table with a null Resource, so a second Dispose skips them and Find returns null for
		/// those keys.
		/// </summary>
		public void Dispose()
		{
			//  dispose all the assests which have been not disposed
			foreach(var record in m_recordsTable.Values)
			{
				if(record.Resource != null)
				{
					record.Resource.Dispose();
					record.Resource = null;
				}
			}
		}



		/// <summary>
		/// Subclass hooks that create each resource. The public methods call them only on a cache
		/// miss (or on every call for meshes and lines) and handle the caching and disposal
		/// themselves.
		/// </summary>
		protected abstract IDisposable AllocateTexture2DInternal(string name);
		protected abstract IDisposable AllocateTexture2DInternal(string name, Stream stream);
		protected abstract IDisposable AllocateHDRTextureInternal(string name);
		protected abstract IDisposable AllocateBumpMapInternal(string name, float bumpFactor, bool isNormalMapCalculated = false);
		protected abstract IDisposable AllocateBumpMapInternal(string name, Stream stream, float bumpFactor, bool isNormalMapCalculated = false);
		protected abstract IDisposable AllocateReflectionMapInternal(string name);
		protected abstract IDisposable AllocateReflectionMapInternal(string name, Stream stream);
		protected abstract IDisposable AllocateGlossinessMapInternal(string name, Stream stream);
		protected abstract IDisposable AllocateMeshInternal(ushort[] indexes, Float3[] vertices, Float3[] normals, Float2[] texCoords);
		protected abstract IDisposable AllocateMeshInternal(int[] indexes, Float3[] vertices, Float3[] normals, Float2[] texCoords);
		protected abstract IDisposable AllocateFontInternal(Glyph.Glyph glyph);
		protected abstract IDisposable AllocateLinesInternal(Float3[] points, Float4[] colors);
	}
}
