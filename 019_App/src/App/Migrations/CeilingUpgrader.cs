/*
 * Upgrades a multi-room package from one format id to the next. It gives every face-like object in
 * each room a new faceId and adds an empty edges list and a ceiling object to every room. The
 * upgraded package is written back through MultiRoomZipFormat under the target id.
 */
using System;
using Newtonsoft.Json.Linq;
using App.Contracts;
using App.Json;

namespace App.Migrations
{
	public class CeilingUpgrader : MigrationStep
	{
		public override Guid SourceFormatId
		{
			get
			{
				return new Guid("{fc6874c5-1ee3-487d-90cf-6816a2961a2e}");
			}
		}

		public override Guid TargetFormatId
		{
			get
			{
				return new Guid("{477656b1-5660-403f-aceb-9f04b9df64ba}");
			}
		}

		public override MigrationResult Migrate(byte[] data)
		{
			MultiRoomZipFormat format = new MultiRoomZipFormat();
			MultiRoomZipFormat.RoomsPackage fileInfo = format.Deserialize(data, SourceFormatId);
			foreach (var jobject in fileInfo.Rooms)
			{
				foreach (var item in format.FlattenTokens((JToken)jobject))
				{
					JObject jobject2 = item.Value as JObject;
					// Any nested object that has both Background and Regions counts, at any depth.
					// Each run draws new Guids, so the ids differ between runs.
					if (jobject2 != null && jobject2.ContainsKey("Background") && jobject2.ContainsKey("Regions"))
					{
						jobject2["faceId"] = Guid.NewGuid();
						item.Value.Replace(jobject2);
					}
				}
				// These assignments overwrite any existing edges or ceiling values.
				jobject["edges"] = new JArray();
				jobject["ceiling"] = this.CreateCeiling();
			}
			data = format.Serialize(fileInfo, TargetFormatId);
			return new MigrationResult(TargetFormatId, data);
		}

		/// <summary>
		/// Builds the ceiling with a fixed id, a fresh faceId and no regions. Its background is an
		/// EmptyRegion with a six-number transform and a starting point whose x and y are the text
		/// "0".
		/// </summary>
		private JObject CreateCeiling()
		{
			JObject jobject = new JObject
			{
				{
					"id",
					2147483646
				}
			};
			JObject jobject2 = new JObject();
			jobject2.Add("faceId", Guid.NewGuid());
			jobject2.Add("canJoin", true);
			jobject2.Add("Regions", new JArray());
			JObject jobject3 = new JObject();
			jobject3.Add("type", "EmptyRegion");
			JObject jobject4 = new JObject();
			jobject4.Add("area", "");
			JArray jarray = new JArray();
			jarray.Add(1f);
			jarray.Add(0f);
			jarray.Add(0f);
			jarray.Add(1f);
			jarray.Add(0f);
			jarray.Add(0f);
			jobject4.Add("transform", jarray);
			JObject jobject5 = new JObject();
			jobject5.Add("x", "0");
			jobject5.Add("y", "0");
			jobject4.Add("startingPoint", jobject5);
			jobject3.Add("Parameters", jobject4);
			jobject2.Add("Background", jobject3);
			jobject.Add("Face", jobject2);
			return jobject;
		}
	}
}
