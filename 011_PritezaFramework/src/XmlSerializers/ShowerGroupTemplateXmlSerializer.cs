/*
 * Saves and loads a shower drain group template as XML under a ShowerGroupProperties root. The
 * root holds a name, a size element and a Drain element with brand, id, offsets and an optional
 * width, followed by slope count, slope height and metal profile values. Loading runs from file to
 * stream to XmlDocument, then to the root check, then to the internal element reader. That reader
 * resolves the drain through the sanitary database and falls back to the Drametro database,
 * returning null when the Drain element is absent, incomplete or unknown. Saving goes through the
 * base class SaveXml on one shared instance, which calls back into FormXmlDocument. A failure
 * while reading an existing file is reported to ErrorManager and gives null instead of an
 * exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Database;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary;

namespace Priteza.Framework.XmlSerializers
{
	public sealed class ShowerGroupTemplateXmlSerializer : BaseXmlSerializer<ShowerGroupTemplateProperties>
	{
		private const string ROOT_ELEMENT_NAME = "ShowerGroupProperties";
		private const string DRAIN_OBJECT_ELEMENT = "Drain";
		private const string SLOPES_COUNT_ELEMENT = "SlopesCount";
		private const string SLOPES_HEIGHT_ELEMENT = "SlopeHeightPercentage";
		private const string METAL_PROFILE_ELEMENT = "UseMetalProfile";
		private const string DRAIN_WIDTH_ELEMENT = "DrainWidth";

		/// <summary>
		/// Shared instance, needed because SaveXml is an instance method of the base class while
		/// the public entry points are static.
		/// </summary>
		private static ShowerGroupTemplateXmlSerializer s_instance = new ShowerGroupTemplateXmlSerializer();
		#region public methods
		public static void SaveTemplate(string filePath, ShowerGroupTemplateProperties p)
		{
			s_instance.SaveXml(filePath, p);
		}

		public static ShowerGroupTemplateProperties ReadShowerGroupTemplateProperties(string fileName, out string brandId)
		{
			brandId = null;
			// A missing file throws before the try block, so unlike parse or format errors it
			// reaches the caller instead of being reported.
			if (!File.Exists(fileName))
			{
				throw new ArgumentException("File not exists!");
			}
			try
			{
				var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				var p = ReadShowerGroupTemplateProperties(stream, fileName, out brandId);
				stream.Close();
				return p;
			}
			catch (Exception ex)
			{
				// Read, XML and format errors all end here: they are reported and the method
				// returns null.
				ErrorManager.Report("ShowerGroupTemplateXmlSerializer:: ReadShowerGroupTemplateProperties", ex);
			}
			return null;
		}
		#endregion public methods

		#region private methods
		private static ShowerGroupTemplateProperties ReadShowerGroupTemplateProperties(Stream stream, string path, out string brandId)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities that the file
			// refers to.
			doc.XmlResolver = null;
			try
			{
				doc.Load(stream);
			}
			catch(XmlException ex)
			{
				// Malformed XML becomes an ArgumentException, which the file-level reader catches
				// and reports.
				throw new ArgumentException("File is not well formed as Xml file", ex);
			}
			return ReadShowerGroupTemplateProperties(doc, path, out brandId);
		}

		protected override ShowerGroupTemplateProperties FormData(XmlDocument xmlDocument, string path)
		{
			// Base-class reading hook; the brand id is not needed there and is dropped.
			string dummy = string.Empty;
			return ReadShowerGroupTemplateProperties(xmlDocument, path, out dummy);
		}

		private static ShowerGroupTemplateProperties ReadShowerGroupTemplateProperties(XmlDocument doc, string path, out string brandId)
		{
			// Only a document whose root is named ShowerGroupProperties is accepted; any other
			// root throws FormatException.
			if (doc.DocumentElement == null || doc.DocumentElement.Name != ROOT_ELEMENT_NAME)
			{
				throw new FormatException("Xml document doesn't represents shower group properties");
			}
			XmlElement root = doc.DocumentElement;
			string name = ReadString(root, "Name");
			// No diagnostics builder is passed here, so a missing drain only shows up as a null
			// result.
			var pp = ReadShowerGroupTemplateProperties(root, out brandId, null);
			if(pp == null)
			{
				return null;
			}
			else
			{
				return new ShowerGroupTemplateProperties(path, name, pp);
			}
		}

		internal static ShowerDrainGroupProperties ReadShowerGroupTemplateProperties(XmlElement root, out string brandId, StringBuilder sb = null)
		{
			brandId = null;
			// 1000 is the starting value handed by reference to CollectSize for the group size.
			double distanceX = 1000, distanceY = 1000;
			XmlNodeList nList = CollectSize(root, ref distanceX, ref distanceY);
			// GetElementsByTagName searches all descendants, and only the first Drain element
			// found is used.
			nList = root.GetElementsByTagName(DRAIN_OBJECT_ELEMENT);
			if (nList.Count > 0)
			{
				XmlElement eDrain = nList[0] as XmlElement;
				if (eDrain == null)
				{
					// invalid xml
					return null;
				}

				// Brand and Id are both required; either one empty makes the whole template
				// unreadable.
				brandId = ReadString(eDrain, "Brand");
				if(string.IsNullOrEmpty(brandId))
				{
					//invalid xml
					return null;
				}

				string objId = ReadString(eDrain, "Id");
				if (string.IsNullOrEmpty(objId))
				{
					//invalid xml
					return null;
				}

				// The sanitary database is checked first, and the Drametro database is only a fallback
				// for ids it does not know.
				var drain = SanitaryDatabaseManager.Instance.GetSanitaryObject(brandId, objId);
				if(drain == null)
				{
					// check drametro object
					var drametro = DrametroDBManager.LoadDrametroObject(brandId, objId, true);
					if (drametro == null)
					{
						// object is missing
						if(sb != null)
						{
							// Each unresolved drain adds one line to the caller's report; for
							// example, brand B with id 7 gives "B / id=7 / " followed by the
							// localized shower drain text.
							sb.AppendLine(brandId + " / id=" + objId + " / " + FrameworkStrings.SHOWER_DRAIN);
						}
						return null;
					}
					else
					{
						// Ids unknown to the sanitary database but found as Drametro objects are
						// wrapped so they can serve as the drain.
						drain = new DrametroObjectData(drametro, true);
					}
				}
				double dx, dy, dw, sw;
				int slopesCount;

				// DistanceX and DrainWidth default to NaN when absent, DistanceY defaults to 0,
				// slope height to 2.0 and slope count to 4.
				dx = ReadDouble(eDrain, "DistanceX", double.NaN);
				dy = ReadDouble(eDrain, "DistanceY", 0);
				dw = ReadDouble(eDrain, DRAIN_WIDTH_ELEMENT, double.NaN);
				sw = ReadDouble(root, SLOPES_HEIGHT_ELEMENT, 2.0);
				slopesCount = ReadInt(root, SLOPES_COUNT_ELEMENT, 4);
				// The flag stays null when the element is missing or not a valid Boolean, and the
				// constructor's value is then left untouched.
				bool? useMetalProfile = null;
				XmlNodeList mpNodes = root.GetElementsByTagName(METAL_PROFILE_ELEMENT);
				if(mpNodes.Count > 0)
				{
					bool v;
					XmlElement mpElement = mpNodes[0] as XmlElement;
					if(mpElement != null && Boolean.TryParse(mpElement.InnerText, out v))
					{
						useMetalProfile = v;
					}
				}
				var properties = new ShowerDrainGroupProperties(drain, distanceX, distanceY, dx, dy, sw, double.NaN);
				if(useMetalProfile.HasValue)
				{
					properties.UseMetalProfile = useMetalProfile.Value;
				}
				// Slope count and drain width are set after construction rather than passed to the
				// constructor.
				properties.SlopesCount = slopesCount;
				properties.DrainWidth = dw;

				return properties;
			}
			return null;
		}

		/// <summary>
		/// Writes the root and the name element, then hands the shower data to the static writer,
		/// which is the counterpart of the internal element reader.
		/// </summary>
		protected override XmlDocument FormXmlDocument(ShowerGroupTemplateProperties p, string filepath)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement(ROOT_ELEMENT_NAME);
			doc.AppendChild(root);
			XmlElement elem = FormNameElement(doc, p.Name, p.Filepath);
			root.AppendChild(elem);
			FormXmlDocument(doc, root, p.Properties);
			return doc;
		}

		internal static void FormXmlDocument(XmlDocument doc, XmlElement root, ShowerDrainGroupProperties p)
		{
			// Child order: size, Drain, SlopesCount, SlopeHeightPercentage, UseMetalProfile.
			CreateShowerPointElement(root, p);
			CreateDrainObjectElement(root, p);
			XmlElement e;
			e = doc.CreateElement(SLOPES_COUNT_ELEMENT);
			e.InnerText = p.SlopesCount.ToString();
			root.AppendChild(e);

			e = doc.CreateElement(SLOPES_HEIGHT_ELEMENT);
			e.InnerText = p.SlopeHeightPercentage.ToString(mem);
			root.AppendChild(e);

			e = doc.CreateElement(METAL_PROFILE_ELEMENT);
			// Boolean text is written as True or False, which Boolean.TryParse in the reader
			// accepts.
			e.InnerText = p.UseMetalProfile.ToString(CultureInfo.InvariantCulture);
			root.AppendChild(e);
		}
		private static void CreateDrainObjectElement(XmlElement root, ShowerDrainGroupProperties p)
		{
			XmlDocument doc = root.OwnerDocument;
			XmlElement drainElement = doc.CreateElement(DRAIN_OBJECT_ELEMENT);
			XmlElement drainIdElement = doc.CreateElement("Id");
			drainIdElement.InnerText = p.DrainID;
			drainElement.AppendChild(drainIdElement);

			XmlElement drainBrandElement = doc.CreateElement("Brand");
			drainBrandElement.InnerText = p.DrainBrandID;
			drainElement.AppendChild(drainBrandElement);

			XmlElement drainDistXElement = doc.CreateElement("DistanceX");
			// A centred axis stores the text of double.NaN in place of its distance.
			drainDistXElement.InnerText = p.CenteredX?double.NaN.ToString(): p.DistanceX.ToString(mem);
			drainElement.AppendChild(drainDistXElement);

			XmlElement drainDistYElement = doc.CreateElement("DistanceY");
			drainDistYElement.InnerText = p.CenteredY?double.NaN.ToString():p.DistanceY.ToString(mem);
			drainElement.AppendChild(drainDistYElement);

			// The width element is omitted when the width is NaN, and the reader then falls back
			// to NaN.
			if (!double.IsNaN(p.DrainWidth))
			{
				drainDistYElement = doc.CreateElement(DRAIN_WIDTH_ELEMENT);
				drainDistYElement.InnerText = p.DrainWidth.ToString(mem);
				drainElement.AppendChild(drainDistYElement);
			}

			root.AppendChild(drainElement);
		}
		private static void CreateShowerPointElement(XmlElement root, ShowerDrainGroupProperties p)
		{
			XmlDocument doc = root.OwnerDocument;
			// The size element is built from the group width and thickness.
			root.AppendChild(FormSizeElement(doc, p.Width, p.Thickness));
		}
		#endregion private methods
	}
}
