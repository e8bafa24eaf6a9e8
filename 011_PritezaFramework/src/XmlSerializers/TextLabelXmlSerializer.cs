/*
 * Converts a LabelProperties value to and from an XML document rooted at Label. Its children hold
 * the text, the size (Width, Height), the font (Name, Size, Style and two colours), the hatch
 * (kind under Style, Angle, LineStep, Color) and the frame colour. Colours are written as elements
 * with a, r, g and b attributes. Numbers use one lazily created en-US format with a dot separator,
 * so files read back the same under any machine culture. Saving builds the whole document in
 * memory and then writes it to a stream; reading loads the stream, checks the root name and
 * rebuilds each part with its own reader. Most readers substitute defaults for missing or
 * unparsable parts, but a missing font size or style, or a missing hatch angle or line step,
 * throws FormatException.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.XmlSerializers
{
	/// <summary>
	/// Serializer for TextLabel object.
	/// </summary>
	public sealed class TextLabelXmlSerializer 
	{
		// element names;
		private const string LABEL = "Label";
		private const string TEXT = "Text";
		/// <summary>
		/// Some names are reused at several levels: Size for both the label and the font, and Style
		/// for both the font style and the hatch kind.
		/// </summary>
		private const string SIZE = "Size";
		private const string WIDTH = "Width";
		private const string HEIGHT = "Height";
		private const string FONT = "Font";
		private const string FONT_NAME = "Name";
		private const string FONT_STYLE = "Style";
		private const string COLOR = "Color";
		private const string BACKCOLOR = "BackgroundColor";
		/// <summary>
		/// Attribute names of a colour element; on reading, alpha is optional and defaults to 255.
		/// </summary>
		private const string COLOR_ALPHA = "a";
		private const string COLOR_RED = "r";
		private const string COLOR_GREEN = "g";
		private const string COLOR_BLUE = "b";
		private const string HATCH = "Hatch";
		private const string FRAME = "Frame";
		private const string HATCH_ANGLE = "Angle";
		private const string HATCH_LINE_STEP = "LineStep";

		/// <summary>Saves label to specified file</summary>
		/// <param name="fileName">Path to file where serialized label will be stored</param>
		/// <param name="properties">Label</param>
		public static void SaveLabel(string fileName, LabelProperties properties)
		{
			
			try
			{
				// FileMode.Create replaces the contents of an existing file or creates a new one.
				FileStream stream = new FileStream(fileName, FileMode.Create);
				SaveLabel(stream, properties);
				stream.Close();
			}
			catch (Exception ex)
			{
				// Errors are reported, not rethrown, so the caller gets no signal that the save
				// failed.
				ErrorManager.Report("TextLabelXmlSerializer:SaveLabel", ex);
			}		
		}

		/// <summary>Saves label to specified stream</summary>
		/// <param name="stream">Stream where serialized label will be stored</param>
		/// <param name="properties">Label</param>
		public static void SaveLabel(Stream stream, LabelProperties properties)
		{
			// save label specified by properties to xml document
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			// FontData is required because the writer reads its name, size, style and colours
			// directly.
			if(properties.FontData == null)
			{
				throw new ArgumentNullException("fontData");
			}
			if (properties.HatchProperties == null) 
			{
				// Missing hatch settings are filled in on the caller's object before the document
				// is built, since the hatch writer reads Angle, LineStep and HatchColor from them.
				properties.HatchProperties = Datamodel.Details.Common.HatchProperties.GetDefaultProperties(properties.Hatch);
			}

			XmlDocument doc = CreateLabelXmlDocument(properties);

			try
			{
				// Only XmlException is wrapped as IOException; other exceptions from the stream
				// pass through unchanged.
				doc.Save(stream);
			}
			catch (XmlException ex)
			{
				// cannot save document to specified file
				throw new IOException("Could not save label to specified location", ex);
			}			
		}		

		/// <summary>Creates instance of LabelProperties, which is read from
		/// given file</summary>
		/// <param name="fileName">Path to xml file with label</param>
		public static LabelProperties ReadLabelProperties(string fileName)
		{
			if(!File.Exists(fileName))
			{
				// A missing file throws before the try block, so it is not reported and reaches
				// the caller.
				throw new ArgumentException("File not exists!");
			}
			try
			{
				FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				LabelProperties p = ReadLabelProperties(stream);
				stream.Close();
				return p;
			}
			catch (Exception ex)
			{
				// Parse and format errors, including a missing font size or style, end here and
				// make the method return null.
				ErrorManager.Report("TextLabelXmlSerializer:ReadLabelProperties", ex);
			}
			return null;
		}

		/// <summary>Creates instance of LabelProperties, which is read from
		/// given file</summary>
		public static LabelProperties ReadLabelProperties(Stream stream)
		{
			// load xml file
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities that the file
			// refers to.
			doc.XmlResolver = null;
			try
			{
				doc.Load(stream);
			}
			catch (XmlException ex)
			{
				// Malformed XML surfaces as ArgumentException; a wrong root name later surfaces as
				// FormatException.
				throw new ArgumentException("File is not well formed as Xml file", ex);
			}

			return ReadLabelProperties(doc);
		}

		#region private methods
		private static LabelProperties ReadLabelProperties(XmlDocument doc)
		{
			if (doc.DocumentElement == null || doc.DocumentElement.Name != LABEL)
			{
				throw new FormatException("Xml document doesn't represents Label");
			}
			XmlElement label = doc.DocumentElement;
			// GetElementsByTagName searches all descendants in document order, so the label's own
			// Size, which the writer places before Font, is found ahead of the font's Size
			// element.
			string text = FormTextValue(label, TEXT);
			SizeF size = FormSize(label,SIZE);
			FontData fontData = FormFontData(label, FONT);
			var hatchData = FormHatches(label, HATCH);
			Color borderColor = FormColorElement(label, FRAME);

			return new LabelProperties(text, size, fontData, hatchData.Item1, hatchData.Item2,borderColor);
		}

		private static FontData FormFontData(XmlElement root, string elementName)
		{
			XmlNodeList nodes = root.GetElementsByTagName(elementName);
			if (nodes.Count > 0)
			{
				XmlElement font = nodes[0] as XmlElement;
				if(font != null)
				{
					string name = FormTextValue(font, FONT_NAME);
					if (string.IsNullOrEmpty(name))
					{
						// An empty or missing font name falls back to Arial.
						name = "Arial";
					}
					// Size and Style are mandatory: FormFloatValue and FormFontStyle throw
					// FormatException when either is missing or cannot be parsed.
					float size = FormFloatValue(font, SIZE);
					FontStyle style = FormFontStyle(font, FONT_STYLE);
					// Colours default to black text on a transparent background when their
					// elements are missing or invalid.
					Color color = FormColor(font, COLOR)??Color.Black;
					Color backColor = FormColor(font, BACKCOLOR) ?? Color.Transparent;
					return new FontData() { Name = name, Size = size, Style = style, Color=color, BackgroundColor=backColor};

				}
			}
			// Without a Font element, a default-constructed FontData is returned.
			return new FontData();
		}

		private static Tuple<Hatches, Datamodel.Details.Common.HatchProperties> FormHatches(XmlElement root, string elementName)
		{
			XmlNodeList nodes = root.GetElementsByTagName(elementName);
			if (nodes.Count > 0)
			{
				XmlElement hatchElement = nodes[0] as XmlElement;
				if (hatchElement != null)
				{
					// The hatch kind is stored in a Style element, the same name the writer uses
					// for it.
					Hatches h = FormEnumValue(hatchElement, FONT_STYLE);
					// Angle and LineStep are read as floats and widened to double; either one
					// missing throws FormatException.
					double angle = FormFloatValue(hatchElement, HATCH_ANGLE);
					double lineStep = FormFloatValue(hatchElement, HATCH_LINE_STEP);
					Color hatchColor = FormColor(hatchElement, COLOR)??Color.Black;

					return new Tuple<Hatches, Datamodel.Details.Common.HatchProperties>(h, 
									new Datamodel.Details.Common.HatchProperties() { Angle = angle, LineStep = lineStep, HatchColor = hatchColor});
					
				}
			}
			// Without a Hatch element, the kind defaults to PregradaCihlena with default hatch
			// settings.
			return new Tuple<Hatches, Datamodel.Details.Common.HatchProperties>(Hatches.PregradaCihlena, new Datamodel.Details.Common.HatchProperties());
		}

		private static Color FormColorElement(XmlElement parent, string elementName)
		{
			XmlNodeList nodes = parent.GetElementsByTagName(elementName);
			if (nodes.Count > 0)
			{
				XmlElement element = nodes[0] as XmlElement;
				if (element != null)
				{
					// A Frame element without a valid Color child, or no Frame element at all,
					// yields Color.Empty.
					var c = FormColor(element, COLOR);
					if(c == null)
					{
						return Color.Empty;
					}
					else
					{
						return c.GetValueOrDefault();
					}

				}
			}
			return Color.Empty;
		}

		private static SizeF FormSize(XmlElement root, string elementName)
		{
			XmlNodeList nodes = root.GetElementsByTagName(elementName);
			if (nodes.Count > 0)
			{
				XmlElement position = nodes[0] as XmlElement;
				if (position != null)
				{
					SizeF size = SizeF.Empty;
					
					// A missing or unparsable dimension becomes 20, and a missing Size element
					// gives 20 by 20; for example, Width 150 with no Height reads as 150 by 20.
					size.Width = TryGetFloatValue(position, WIDTH);
					size.Height = TryGetFloatValue(position, HEIGHT);
					return size;
				}
			}
			return new SizeF(20,20);
		}
		/// <summary>
		/// Wraps FormFloatValue so that its FormatException turns into the fallback value 20.
		/// </summary>
		private static float TryGetFloatValue(XmlElement parent, string name)
		{
			try
			{
				return FormFloatValue(parent, name);
			}
			catch (FormatException)
			{
				return 20f;
			}
		}
		private static Color? FormColor(XmlElement parent, string name)
		{
			XmlNodeList nodes = parent.GetElementsByTagName(name);
			if (nodes.Count > 0)
			{
				XmlElement colorElement = nodes[0] as XmlElement;
				if (colorElement != null)
				{
					try
					{
						int alpha;
						// A missing or invalid alpha means fully opaque; for example, r=255 g=0
						// b=0 with no a yields opaque red.
						if(!Int32.TryParse(colorElement.GetAttribute(COLOR_ALPHA), out alpha))
						{ 
							alpha = 255;	
						}
						// A missing attribute gives an empty string, which makes Int32.Parse throw
						// FormatException, so the whole colour is then treated as absent.
						int red = Int32.Parse(colorElement.GetAttribute(COLOR_RED));
						int green = Int32.Parse(colorElement.GetAttribute(COLOR_GREEN));
						int blue = Int32.Parse(colorElement.GetAttribute(COLOR_BLUE));
						return Color.FromArgb(alpha, red, green, blue);
					}
					catch (FormatException)
					{
						return null;
					} 
					
				}
			}
			return null;

		}

		private static float FormFloatValue(XmlElement parent, string name)
		{
			XmlNodeList nodes = parent.GetElementsByTagName(name);
			if (nodes.Count > 0)
			{
				XmlElement element = nodes[0] as XmlElement;
				if (element != null)
				{
					// Parsed with the shared en-US format, so "12.5" reads as 12.5 whatever the
					// machine culture.
					return Single.Parse(element.InnerText, NumberFormatInfo);

				}
			}
			throw new FormatException("Element \"" + parent.Name + "\" does not contain subelement \"" + name + "\"");
		}

		private static FontStyle FormFontStyle(XmlElement parent, string name)
		{
			XmlNodeList nodes = parent.GetElementsByTagName(name);
			if (nodes.Count > 0)
			{
				XmlElement element = nodes[0] as XmlElement;
				FontStyle fs;
				// Matching ignores case, and comma-separated text such as "Bold, Italic" combines
				// flags, which is also the form that the writer's ToString produces.
				if (element != null && Enum.TryParse(element.InnerText, true, out fs))
				{
					return fs;
				}
			}
			throw new FormatException("Element \"" + parent.Name + "\" does not contain subelement \"" + name + "\"");
		}

		private static Hatches FormEnumValue(XmlElement parent, string name)
		{
			XmlNodeList nodes = parent.GetElementsByTagName(name);
			if (nodes.Count > 0)
			{
				XmlElement element = nodes[0] as XmlElement;
				// Unknown or missing hatch names fall back to PregradaCihlena instead of throwing.
				Hatches hatch = Hatches.PregradaCihlena;
				if (element != null && Enum.TryParse(element.InnerText, true, out hatch))
				{
					return hatch;
				}
			}
			return Hatches.PregradaCihlena;
		}

		private static string FormTextValue(XmlElement parent, string name)
		{
			XmlNodeList nodes = parent.GetElementsByTagName(name);
			// Returns an empty string when the element is missing.
			if (nodes.Count > 0 && nodes[0].NodeType == XmlNodeType.Element)
			{
				return nodes[0].InnerText;
			}
			return String.Empty;
		}

		/// <summary>
		/// Children are written in the order Text, Size, Font, Hatch, Frame; the label size lookup
		/// depends on Size coming before Font.
		/// </summary>
		private static XmlDocument CreateLabelXmlDocument(LabelProperties p)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement label = doc.CreateElement(LABEL);
			doc.AppendChild(label);
			XmlElement text = doc.CreateElement(TEXT);
			text.InnerText = p.Text;
			label.AppendChild(text);

			FormSizeXmlElement(label, SIZE, p.Size);
			FormFontData(label, FONT, p.FontData);
			Formhatchies(label, HATCH, p.Hatch, p.HatchProperties);
			FormColorElement(label, FRAME, p.FrameColor);

			return doc;
		}

		private static void FormSizeXmlElement(XmlElement parent, string name, SizeF position)
		{
			XmlDocument doc = parent.OwnerDocument;
			XmlElement element = doc.CreateElement(name);
			XmlElement child = doc.CreateElement(WIDTH);
			child.InnerText = position.Width.ToString(NumberFormatInfo);
			element.AppendChild(child);
			child = doc.CreateElement(HEIGHT);
			child.InnerText = position.Height.ToString(NumberFormatInfo);
			element.AppendChild(child);
			parent.AppendChild(element);
		}

		private static void FormFontData(XmlElement parent, string name, FontData fd)
		{
			XmlDocument doc = parent.OwnerDocument;
			XmlElement element = doc.CreateElement(name);
			XmlElement child;

			child = doc.CreateElement(FONT_NAME);
			child.InnerText = fd.Name;
			element.AppendChild(child);
			child = doc.CreateElement(SIZE);
			child.InnerText = fd.Size.ToString(NumberFormatInfo);
			element.AppendChild(child);
			child = doc.CreateElement(FONT_STYLE);
			child.InnerText = fd.Style.ToString();
			element.AppendChild(child);

			FormColor(element, COLOR, fd.Color);
			FormColor(element, BACKCOLOR, fd.BackgroundColor);
			parent.AppendChild(element);
		}

		private static void Formhatchies(XmlElement parent, string name, Hatches hatch, Datamodel.Details.Common.HatchProperties hp)
		{
			XmlDocument doc = parent.OwnerDocument;
			XmlElement element = doc.CreateElement(name);
			XmlElement child;

			// The hatch kind goes under the Style element name, which the hatch reader expects.
			child = doc.CreateElement(FONT_STYLE);
			child.InnerText = hatch.ToString();
			element.AppendChild(child);
			child = doc.CreateElement(HATCH_ANGLE);
			child.InnerText = hp.Angle.ToString(NumberFormatInfo);
			element.AppendChild(child);
			child = doc.CreateElement(HATCH_LINE_STEP);
			child.InnerText = hp.LineStep.ToString(NumberFormatInfo);
			element.AppendChild(child);
			FormColor(element, COLOR, hp.HatchColor);
			parent.AppendChild(element);
		}

		private static void FormColorElement(XmlElement parent, string name, Color c)
		{
			// Frame holds a single Color child, which the frame reader turns back into a Color.
			XmlElement element = parent.OwnerDocument.CreateElement(name);
			FormColor(element, COLOR, c);
			parent.AppendChild(element);
		}
		/// <summary>
		/// creates and adds new &lt;Color a="" .../&gt; element to <paramref name="parentElement"/>
		/// </summary>
		/// <param name="parentElement">owner of newly created element. 
		/// Doesn't matter if it was already added to document or not</param>
		/// <param name="elemName">Name of newly created element</param>
		/// <param name="c">Color to be serialized</param>
		private static void FormColor(XmlElement parentElement, string elemName, Color c)
		{
			if(parentElement == null)
			{
				throw new ArgumentNullException("parentElement");
			}
			XmlElement element = parentElement.OwnerDocument.CreateElement(elemName);
			// Invariant culture writes each channel as plain digits from 0 to 255.
			element.SetAttribute(COLOR_ALPHA, c.A.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute(COLOR_RED, c.R.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute(COLOR_GREEN, c.G.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute(COLOR_BLUE, c.B.ToString(CultureInfo.InvariantCulture));
			parentElement.AppendChild(element);
		}
		#endregion

		private static NumberFormatInfo NumberFormatInfo
		{
			// Created on first use and cached in the static field for all later reads and writes.
			get { return s_numberFormatInfo??(s_numberFormatInfo = CreateNumberFormatInfo()); }
		}

		private static NumberFormatInfo CreateNumberFormatInfo()
		{
			// The false argument ignores user overrides of the culture, and the separator is set
			// explicitly, so 12.5 is written as "12.5".
			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			nfi.NumberDecimalSeparator = ".";
			return nfi;
		}
		private static NumberFormatInfo s_numberFormatInfo;


		#region LabelProperties
		/// <summary>
		/// Store data about label
		/// </summary>
		public class LabelProperties
		{
			/// <summary>
			/// Values are stored as given; SaveLabel later requires FontData to be non-null and
			/// fills in a null HatchProperties.
			/// </summary>
			public LabelProperties(string text, SizeF size, FontData fontData, Hatches hatch, Datamodel.Details.Common.HatchProperties hatchProperties, Color frameColor)
			{
				Text = text;
				Size = size;
				FontData = fontData;
                Hatch = hatch;
				HatchProperties = hatchProperties;
				FrameColor = frameColor;
			}

			/// <summary>
			/// Get text from label
			/// </summary>
			public string Text { get; private set; }
			/// <summary>
			/// Get size of label
			/// </summary>
			public SizeF Size { get; private set; }
			/// <summary>
			/// Get informations about font
			/// </summary>
			public FontData FontData { get; private set; }
			/// <summary>
			/// Get informations about hatch
			/// </summary>
			public Hatches Hatch { get; private set; }
			/// <summary>
			/// Gets or sets additional hatch propereties;
			/// </summary>
			public Datamodel.Details.Common.HatchProperties HatchProperties { get; set; }
			/// <summary>
			/// Gets color of label frame
			/// </summary>
			public Color FrameColor { get; private set; }
		}
		#endregion LabelProperties

	}
}
