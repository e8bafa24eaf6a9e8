/*
 * Writes the part list rows as a GAEB DA XML document. Write produces the whole document in one
 * forward pass with an XmlWriter, grouping rows into lots and writing totals at both levels; the
 * small helper writers each emit one element. WriteFile wraps Write around a new file. The three
 * operation entry points differ only in where the rows and the target come from and in how
 * failures are handled: shown to the user, only reported, or thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Output.PartLists;
using Priteza.Datamodel.Details;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Document = Priteza.Datamodel.Document.Document;

namespace Output.Gaeb
{
	/// <summary>
	/// The project's part lists as a GAEB DA XML 3.2 bill of quantities of phase 84 (a priced bid):
	/// one lot (BoQCtgy) a part list group, one item a row, with its quantity, unit, text, unit price
	/// and total.
	/// </summary>
	public static class GaebExporter
	{
		/// <summary>
		/// Declared once on the root; the other elements are written without a namespace argument
		/// and so stay in this default namespace.
		/// </summary>
		public const string Namespace = "http://www.gaeb.de/GAEB_DA_XML/DA84/3.2";
		public const string Extension = "X84";

		/// <summary>Writes the bill of quantities (of the rows given, else the document's); a project without positions is refused.</summary>
		public static void Write(TextWriter textWriter, Document document, List<PartListRow> rows = null)
		{
			if (document == null)
				throw new InvalidOperationException(ModuleImpl.OutputStrings.NO_PROJECT);
			// Rows passed in are used as given; only null makes the document's own rows be
			// fetched.
			rows = rows ?? PartListExporter.GetRows(document);
			if (rows.Count == 0)
				throw new InvalidOperationException(ModuleImpl.OutputStrings.PART_LIST_EMPTY);

			string project = Path.GetFileNameWithoutExtension(document.FileName ?? "Project");
			string currency = string.IsNullOrEmpty(Currency.Default.Code) ? "EUR" : Currency.Default.Code;
			// When XmlWriter wraps a TextWriter, the TextWriter's encoding governs the output, so
			// WriteFile opens its stream with the same BOM-less UTF-8.
			var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
			using (XmlWriter w = XmlWriter.Create(textWriter, settings))
			{
				w.WriteStartDocument();
				w.WriteStartElement("GAEB", Namespace);
				w.WriteStartElement("GAEBInfo");
				w.WriteElementString("Version", "3.2");
				w.WriteElementString("VersDate", "2013-10");
				// Local clock, formatted with the invariant culture so the separators never follow
				// the user's locale.
				w.WriteElementString("Date", DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
				w.WriteElementString("Time", DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
				w.WriteElementString("ProgSystem", "Priteza");
				w.WriteEndElement();
				w.WriteStartElement("PrjInfo");
				w.WriteElementString("NamePrj", project);
				w.WriteElementString("LblPrj", project);
				w.WriteElementString("Cur", currency);
				w.WriteEndElement();
				w.WriteStartElement("Award");
				w.WriteElementString("DP", "84");
				w.WriteStartElement("AwardInfo");
				w.WriteElementString("Cur", currency);
				w.WriteEndElement();
				w.WriteStartElement("BoQ");
				w.WriteAttributeString("ID", "BoQ1");
				w.WriteStartElement("BoQInfo");
				w.WriteElementString("Name", project);
				w.WriteElementString("LblTx", project);
				// Lots are numbered with two digits and items with four, matching the RNoPart
				// formats "00" and "0000" below; changing one means changing the other.
				WriteBreakdown(w, "BoQLevel", 2);
				WriteBreakdown(w, "Item", 4);
				WriteTotal(w, rows.Sum(r => r.TotalPrice));
				w.WriteEndElement();
				w.WriteStartElement("BoQBody");
				int lot = 0;
				// GroupBy keeps groups in the order their first row appears, and rows within a
				// group in their original order.
				foreach (IGrouping<string, PartListRow> group in rows.GroupBy(r => r.Group))
				{
					w.WriteStartElement("BoQCtgy");
					w.WriteAttributeString("ID", "L" + (++lot));
					w.WriteAttributeString("RNoPart", lot.ToString("00", CultureInfo.InvariantCulture));
					w.WriteElementString("LblTx", group.Key);
					w.WriteStartElement("BoQBody");
					w.WriteStartElement("Itemlist");
					int item = 0;
					foreach (PartListRow row in group)
					{
						w.WriteStartElement("Item");
						w.WriteAttributeString("ID", "L" + lot + "I" + (++item));
						// E.g. the third row of the second group gets ID L2I3 and RNoPart 0003; a
						// 100th group or a 10000th item would print more digits than the breakdown
						// declares.
						w.WriteAttributeString("RNoPart", item.ToString("0000", CultureInfo.InvariantCulture));
						w.WriteElementString("Qty", Number(row.Quantity, "0.000"));
						w.WriteElementString("QU", row.PriceUnit ?? string.Empty);
						w.WriteStartElement("Description");
						w.WriteStartElement("CompleteText");
						w.WriteStartElement("DetailTxt");
						w.WriteStartElement("Text");
						// Joins the non-empty parts with spaces, e.g. brand B, no description and
						// size 30x60 give "B 30x60".
						WriteParagraph(w, string.Join(" ", new[] { row.Brand, row.Description, row.Size }.Where(s => !string.IsNullOrEmpty(s))));
						if (!string.IsNullOrEmpty(row.EAN))
							WriteParagraph(w, "EAN " + row.EAN);
						w.WriteEndElement();
						w.WriteEndElement();
						w.WriteStartElement("OutlineText");
						w.WriteStartElement("OutlTxt");
						w.WriteStartElement("TextOutlTxt");
						WriteSpan(w, string.IsNullOrEmpty(row.OrderNumber) ? row.Description : row.OrderNumber);
						// These five calls close TextOutlTxt, OutlTxt, OutlineText, CompleteText
						// and Description in turn.
						w.WriteEndElement();
						w.WriteEndElement();
						w.WriteEndElement();
						w.WriteEndElement();
						w.WriteEndElement();
						w.WriteElementString("UP", Number(row.UnitPrice, "0.00"));
						w.WriteElementString("IT", Number(row.TotalPrice, "0.00"));
						w.WriteEndElement();
					}
					w.WriteEndElement();
					w.WriteEndElement();
					// The lot's Totals follow its Itemlist and inner BoQBody, both closed just
					// above, and stay inside the BoQCtgy.
					WriteTotal(w, group.Sum(r => r.TotalPrice));
					w.WriteEndElement();
				}
				// Closes the outer BoQBody, BoQ, Award and GAEB in turn.
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndDocument();
			}
		}

		private static void WriteBreakdown(XmlWriter w, string type, int length)
		{
			w.WriteStartElement("BoQBkdn");
			w.WriteElementString("Type", type);
			w.WriteElementString("Length", length.ToString(CultureInfo.InvariantCulture));
			w.WriteElementString("Num", "Yes");
			w.WriteEndElement();
		}

		private static void WriteTotal(XmlWriter w, double total)
		{
			w.WriteStartElement("Totals");
			w.WriteElementString("Total", Number(total, "0.00"));
			w.WriteEndElement();
		}

		private static void WriteParagraph(XmlWriter w, string text)
		{
			w.WriteStartElement("p");
			WriteSpan(w, text);
			w.WriteEndElement();
		}

		private static void WriteSpan(XmlWriter w, string text)
		{
			w.WriteStartElement("span");
			w.WriteString(text ?? string.Empty);
			w.WriteEndElement();
		}

		private static string Number(double value, string format)
		{
			// Invariant culture keeps the decimal point a period, e.g. 1234.5 with "0.00" gives
			// "1234.50" under any locale.
			return value.ToString(format, CultureInfo.InvariantCulture);
		}

		public static void WriteFile(string fileName, Document document, List<PartListRow> rows)
		{
			using (var writer = new StreamWriter(fileName, false, new UTF8Encoding(false)))
				Write(writer, document, rows);
		}

		/// <summary>"void Output::GAEBExport(void)": to a file that the user names.</summary>
		public static object Export(params object[] parameters)
		{
			List<PartListRow> rows = PartListExporter.GetRowsOrTell();
			if (rows == null)
				return null;
			string fileName = PartListExporter.AskFileName("GAEB DA XML (*." + Extension + ")|*." + Extension, Extension, null);
			if (fileName == null)
				return null;
			try
			{
				WriteFile(fileName, Get.Document, rows);
			}
			catch (Exception ex)
			{
				// Failures are both reported and shown to the user; the command itself still
				// returns null.
				ErrorManager.Report("Output::GAEBExport", ex);
				PritezaMessageBox.Show(ModuleImpl.OutputStrings.EXPORT_FAILED + " " + ex.Message, PritezaMessageBoxTypes.Error);
			}
			return null;
		}

		/// <summary>
		/// "void Output::GAEBExportToArchive()": into the project folder given, named after the
		/// project, so that the project archive made from the folder holds it. A project without
		/// positions adds no file.
		/// </summary>
		public static object ExportToArchive(params object[] parameters)
		{
			// A string first argument names the folder; otherwise the document's own folder is
			// used.
			string folder = parameters?.FirstOrDefault() as string ?? Get.Document?.FolderPath;
			Document document = Get.Document;
			List<PartListRow> rows = folder == null || document == null ? null : PartListExporter.GetRows(document);
			// Without a folder, a document or rows, nothing is written and nothing is reported, so
			// the archive simply lacks the file.
			if (rows == null || rows.Count == 0)
				return null;
			try
			{
				// Named after the document's file, e.g. Bath as Bath.X84, replacing any earlier
				// export in that folder.
				WriteFile(Path.Combine(folder, Path.GetFileNameWithoutExtension(document.FileName ?? "Project") + "." + Extension), document, rows);
			}
			catch (Exception ex)
			{
				// Unlike Export, a failure here is only reported, not shown.
				ErrorManager.Report("Output::GAEBExportToArchive", ex);
			}
			return null;
		}

		/// <summary>
		/// "void Output::GAEBExportToStream(void)": into the writer given. Without a project or
		/// positions it throws, and the caller reports the message.
		/// </summary>
		public static object ExportToStream(params object[] parameters)
		{
			// A missing first argument, or one that is not a TextWriter, raises
			// ArgumentNullException.
			var writer = parameters?.FirstOrDefault() as TextWriter ?? throw new ArgumentNullException("writer");
			// Passing no rows makes Write use the document's rows and throw when there is no
			// project or no row.
			Write(writer, Get.Document);
			return null;
		}
	}
}
