/*
 * Upgrades a multi-room package by clearing every room object's metadata Subcategory and extending
 * the tile metadata held inside schema strings. Each flattened value whose path contains Schema is
 * parsed as JSON text, and each of its Tiles gets six empty text fields. The schema is then stored
 * back as compact JSON text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App.Contracts;
using App.Json;

namespace App.Migrations
{
	internal class TileMetadataUpgrader : MigrationStep
	{
		public override Guid SourceFormatId
		{
			get
			{
				return new Guid("{71C66122-C341-4077-A306-AAC81A35989D}");
			}
		}

		public override Guid TargetFormatId
		{
			get
			{
				return new Guid("{6BD4749B-0038-4DCE-A738-862992ACA965}");
			}
		}

		public override MigrationResult Migrate(byte[] data)
		{
			MultiRoomZipFormat format = new MultiRoomZipFormat();
			MultiRoomZipFormat.RoomsPackage fileInfo = format.Deserialize(data, SourceFormatId);
			List<JObject> list = new List<JObject>();
			foreach (var jobject in fileInfo.Rooms)
			{
				JArray jarray = jobject["roomObjects"].ToObject<JArray>();
				foreach (var jtoken in jarray)
				{
					jtoken["Data"]["Metadata"]["Subcategory"] = "";
				}
				// The array is put back before flattening, so the flattened tokens point into the
				// current room tree.
				jobject["roomObjects"] = jarray;
				foreach (var item in format.FlattenTokens((JToken)jobject))
				{
					// Contains matches Schema anywhere in the path, so a key such as ColorSchema
					// matches too.
					if (item.Key.Contains("Schema"))
					{
						var propertySchę = JObject.Parse(item.Value.Value<string>());
						var tiles = propertySchę["Tiles"].ToObject<JArray>();
						var array = new JArray();
						foreach (var jtoken2 in tiles)
						{
							JObject @object = this.GetMetadataObject((JObject)jtoken2["Metadata"]);
							jtoken2["Metadata"] = @object;
							array.Add(jtoken2);
						}
						propertySchę["Tiles"] = array;
						item.Value.Replace(propertySchę.ToString(Formatting.None, new JsonConverter[0]));
					}
				}
				list.Add(jobject);
			}
			MultiRoomZipFormat.RoomsPackage package = new MultiRoomZipFormat.RoomsPackage(data, fileInfo.Document, list.ToArray());
			byte[] value = format.Serialize(package, TargetFormatId);
			return new MigrationResult(TargetFormatId, value);
		}

		private JObject GetMetadataObject(JObject metadataObject)
		{
			// Add throws if a key is already present, so metadata that already has these fields
			// cannot be upgraded a second time.
			metadataObject.Add("ColorName", "");
			metadataObject.Add("MaterialName", "");
			metadataObject.Add("UsageArea", "");
			metadataObject.Add("Destination", "");
			metadataObject.Add("Style", "");
			metadataObject.Add("Surface", "");
			return metadataObject;
		}
	}
}
