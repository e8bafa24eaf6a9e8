/*
 * Declares the read and write contract for package formats. It also adds a helper that flattens a
 * JSON tree into a dictionary keyed by dotted paths, which the migrations use to find and edit
 * nested tokens.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace App.Json
{
	internal abstract class PackageFormatBase<T>
	{
		public abstract T Deserialize(byte[] data, Guid formatId);

		public abstract byte[] Serialize(T value, Guid formatId);

		public Dictionary<string, JToken> FlattenTokens(JToken jtoken)
		{
			Dictionary<string, JToken> tokensByPath = new Dictionary<string, JToken>();
			PackageFormatBase<T>.FlattenTokens(tokensByPath, jtoken, "");
			return tokensByPath;
		}

		/// <summary>
		/// Visits every token depth first and joins object property names and array indexes with
		/// dots, so {"a":{"b":[5]}} gives the keys "", "a", "a.b" and "a.b.0". The values are the
		/// live tokens, so editing them edits the tree. A property name that holds a dot can repeat
		/// an existing path, and Add then throws.
		/// </summary>
		private static void FlattenTokens(Dictionary<string, JToken> root, JToken jtoken, string parent)
		{
			switch (jtoken.Type)
			{
			case JTokenType.Object:
				root.Add(parent, jtoken);
				foreach (var jproperty in jtoken.Children<JProperty>())
				{
					PackageFormatBase<T>.FlattenTokens(root, jproperty.Value, PackageFormatBase<T>.JoinPath(parent, jproperty.Name));
				}
				break;
			case JTokenType.Array:
			{
				int index = 0;
				root.Add(parent, jtoken);
				foreach (var child in jtoken.Children())
				{
					PackageFormatBase<T>.FlattenTokens(root, child, PackageFormatBase<T>.JoinPath(parent, index.ToString()));
					index++;
				}
				break;
			}
			default:
				root.Add(parent, jtoken);
				break;
			}
		}

		private static string JoinPath(string a, string b)
		{
			if (!string.IsNullOrEmpty(a))
			{
				return a + "." + b;
			}
			return b;
		}
	}
}
