/*
 * Saves the ArchiveNode tree held in the base class's rootNode field as an XML file, optionally
 * Deflate-compressed, and reads it back. Each save rebuilds an XmlDocument from the tree. The safe
 * variant writes a .tmp file, checks it, keeps the previous file as .bak and then moves the temp
 * file into place; the plain variant overwrites in place. Loading checks the first bytes to tell
 * compressed files from plain XML, parses the file into an XmlDocument and converts its first
 * child that is neither comment nor declaration back into ArchiveNodes. Filter builds a new
 * archive from another one, keeping branch nodes and choosing leaf nodes by attribute match.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Collections;

using Priteza.Framework.Diagnostics;
using System.Collections.Generic;

namespace Priteza.Framework.Archive
{
	/// <summary>
	/// Xml archive.
	/// </summary>
	public class XMLArchive : Archive, IArchiveFilter
	{
		#region Private Variables

		/// <summary>
		/// Target path for Store and Load. Store does nothing while it is null, and Load needs it
		/// set.
		/// </summary>
		private string filePath;
		/// <summary>
		/// The last document built or loaded. CreateXMLNodeFromArchiveNode creates its nodes in it,
		/// so it must be assigned before that method runs.
		/// </summary>
		protected XmlDocument xmlDoc;
		/// <summary>
		/// Attributes that Filter matches leaf nodes against; when empty, every leaf is copied.
		/// </summary>
		private readonly ArchiveNodeAttributeCollection filterAttributes = new ArchiveNodeAttributeCollection();

		#endregion Private Variables



		#region Public Properties

		public string FilePath
		{
			get
			{
				return filePath;
			}
			set
			{
				filePath= value;
			}
		}

		#endregion



		#region Construction/Destruction

		public XMLArchive()
		{
			// A new archive starts with an empty root named "archive".
			rootNode = new ArchiveNode("archive");
		}

		#endregion Construction / Destruction



		#region Archive Functions

		public override void Store(bool safeMode, int compression=0)
		{
			if(!safeMode)
			{
				// With safeMode false, this delegates to the plain in-place Store. A compression
				// of 0 writes plain XML, and any other value writes Deflate-compressed XML.
				Store(compression);
				return;
			}

			if (filePath == null)
				return;
			xmlDoc = new XmlDocument();
			xmlDoc.AppendChild(CreateXMLNodeFromArchiveNode(rootNode));

			bool bNoError = false;
			// Sibling paths: for example, data.xml gives data.xml.tmp and data.xml.bak.
			string tempFilePath = filePath + ".tmp";
			string bakFilePath = filePath + ".bak";

			try
			{
				if (compression==0)
					xmlDoc.Save(tempFilePath);
				else
					WriteCompressedXml(xmlDoc, tempFilePath);
			}
			catch (UnauthorizedAccessException e)
			{
				// Only access-denied errors are caught here; they are reported and rethrown
				// wrapped. Other write errors propagate without a report.
				ErrorManager.Report("XMLArchive::Store()", FrameworkStrings.CANT_WRITE_TO + "\n" + tempFilePath + "\n" + FrameworkStrings.NO_PERMISSION_1 + "\n" + FrameworkStrings.NO_PERMISSION_2 + "\n",
					e, "", true);
				throw new System.UnauthorizedAccessException("Cannot access the file", e);
			}
			try
			{
				// The temp file counts as good only if it is longer than 100 bytes and its first
				// byte is non-zero; a file of exactly 100 bytes fails. If the check fails, the
				// existing file is left untouched.
				if (File.Exists(tempFilePath) && new FileInfo(tempFilePath).Length > 100)
				{
					using (FileStream fs = File.OpenRead(tempFilePath))
					{
						if (fs.ReadByte() != 0)
						{
							bNoError = true;
						}
						fs.Close();
					}
				}
			}
			catch(Exception ex)
			{
				ErrorManager.Report("XMLArchive::Store() check if file exists and not empty", ex);
			}

			if (bNoError)
			{
				// no exception while trying to save.
				// now try to rename current file
				// and rename the temporary file
				try
				{
					// The previous file becomes the only .bak copy, replacing any older backup,
					// before the temp file takes its name.
					if (File.Exists(filePath))
					{
						// first delete older backups
						if (File.Exists(bakFilePath))
							File.Delete(bakFilePath);
						// rename the current file
						File.Move(filePath, bakFilePath);
						File.Delete(filePath);
					}
					// and finally rename the temp file.
					File.Move(tempFilePath, filePath);
				}
				catch (UnauthorizedAccessException e)
				{
					ErrorManager.Report("Serializer::SaveToFile(..)", FrameworkStrings.CANT_WRITE_TO + "\n" + filePath + "\n" + FrameworkStrings.NO_PERMISSION_1 + "\n" + FrameworkStrings.NO_PERMISSION_2 + "\n",
						e, "", true);
					throw new System.UnauthorizedAccessException("Cannot access the file", e);
				}
			}
			else
			{
				// there was an error.
				// probably not enough space left to store the file.
				ErrorManager.Report("XMLArchive::Store()", "Check saved XMLArchive failed", true, true, "");
			}
		}

		internal void LoadXML(string xml)
		{
			// Exceptions are reported and swallowed, so a failed parse leaves the earlier rootNode
			// in place.
			try
			{
				using (XmlTextReader r = new XmlTextReader(new StringReader(xml)))
				{
					r.Read();
					xmlDoc = new XmlDocument();
					ReadXML(r);
				}
			}
			catch (Exception e)
			{
				ErrorManager.Report("XMLArchive::LoadXML()", e);
			}
		}

		public override void Store(int compression = 0)
		{
			// Writes straight over filePath. On failure it clears the file's attributes, deletes
			// the file and tries once more. The original error is reported even when the retry
			// succeeds, and nothing is thrown.
			if (filePath == null)
				return;
			try
			{
				xmlDoc = new XmlDocument();
				xmlDoc.AppendChild(CreateXMLNodeFromArchiveNode(rootNode));
				// new functions for setting file names for safe save-op.
				try
				{
					// Sets the attributes to Archive alone, which also clears a read-only flag
					// before the overwrite; a failure here is only reported.
					if (File.Exists(filePath))
						File.SetAttributes(filePath, FileAttributes.Archive);
				}
				catch(Exception e)
				{
					ErrorManager.Report("XMLArchive::Store()", e);
				}

				if (compression == 0)
					xmlDoc.Save(filePath);
				else
					WriteCompressedXml(xmlDoc, filePath);
			}
			catch (Exception e)
			{
				try
				{
					if (File.Exists(filePath))
					{
						File.SetAttributes(filePath, FileAttributes.Normal);
						File.Delete(filePath);
					}
					if (compression == 0)
						xmlDoc.Save(filePath);
					else
						WriteCompressedXml(xmlDoc, filePath);
				}
				catch (Exception ex)
				{
					ErrorManager.Report("XMLArchive::Store()", ex);
				}
				ErrorManager.Report("XMLArchive::Store()", "Error writing the archive", e, "", true);
			}
		}

		void WriteCompressedXml(XmlDocument doc, string fileName)
		{
			// The DeflateStream must be closed before the file stream so its final compressed
			// block reaches the file.
			using (var stream = File.Create(fileName))
			using (var comp = new DeflateStream(stream, CompressionMode.Compress))
			{
				doc.Save(comp);
				comp.Flush();
				comp.Close();
				stream.Close();
			}
		}
		public void Load()
		{
			var isCompressed = false;
			using (FileStream fileStream = File.OpenRead(filePath))
			{
				// Treats the file as compressed when none of the first five bytes is 0x3C ('<').
				// BitConverter.ToString gives hyphenated hex such as "3C-61", so the search is on
				// that text. A UTF-8 byte-order mark still leaves '<' within the first five bytes.
				byte[] chars = new byte[5];
				fileStream.Read(chars, 0, 5);
				if (BitConverter.ToString(chars).IndexOf("3C") == -1)
				{
					isCompressed = true;
				}
				fileStream.Close();
			}
			Load(isCompressed);
		}
		public void Load(bool useCompression)
		{
			xmlDoc = new XmlDocument();
			if (useCompression)
			{
				// Compressed files are fully decompressed into memory before parsing.
				using (var fileStream = File.OpenRead(filePath))
				{
					using (MemoryStream outStream = new MemoryStream())
					using (DeflateStream zipStream = new DeflateStream(fileStream, CompressionMode.Decompress))
					{
						zipStream.CopyTo(outStream);
						// CopyTo leaves the buffer at its end, so it is rewound; otherwise the
						// reader would see no data.
						outStream.Seek(0, SeekOrigin.Begin);
						using (XmlTextReader tr = new XmlTextReader(outStream))
						{
							ReadXML(tr);
						}
					}
				}
			}
			else
				using (XmlTextReader tr = new XmlTextReader(filePath))
				{
					ReadXML(tr);
				}
		}
		/// <summary>
		/// Reads the archive from XML text instead of the file.
		/// </summary>
		public void LoadDataFromXMLString(string xml)
		{
			xmlDoc = new XmlDocument();
			// Unlike LoadXML, a parse error is reported and then propagates to the caller.
			ReadXML(new XmlTextReader(new StringReader(xml)));
		}
		private void ReadXML(XmlTextReader tr)
		{
			try
			{
				// With no resolver, the reader does not fetch external DTDs or entities.
				tr.XmlResolver = null;
				xmlDoc.Load(tr);

				// There is also <xml> tag and may be some other tags at the begining
				// we will ignore them
				foreach (XmlNode node in xmlDoc.ChildNodes)
					if (!(node is XmlComment) && !(node is XmlDeclaration))
					{
						rootNode = GetArchiveNodeFromXmlNode(node);
						break;
					}
			}
			catch (Exception e)
			{
				ErrorManager.Report("XMLArchive::Load():ReadXML()", e);
				// The error is reported and rethrown, and the finally block closes the reader in
				// every case.
				throw;
			}
			finally
			{
				tr.Close();
			}
		}

		#endregion Archive Functions

		#region IArchiveFilter Implementation

		/// <summary>
		/// Collection of filtering attributes
		/// </summary>
		public ArchiveNodeAttributeCollection FilterAttributes
		{
			get
			{
				return this.filterAttributes;
			}
		}

		/// <summary>
		/// Makes XMLArchive that contains items from this arhive
		/// </summary>
		/// <returns>new XMLArchive</returns>
		public Archive Filter(Archive archive)
		{
			// Only the archive passed in is read; this archive contributes just its filter
			// attributes. The result has no FilePath, so Store on it does nothing until one is
			// set.
			XMLArchive newArchive = new XMLArchive();
			newArchive.rootNode = FilterArchiveNode(archive.RootNode, null);
			return newArchive;
		}

		protected ArchiveNode FilterArchiveNode(ArchiveNode node, ArchiveNode parentLink)
		{
			// Clones node and adds rebuilt children. Branch children are filtered recursively and
			// always kept. Leaf children are all copied when no filter is set; otherwise at most
			// one leaf per name is kept. The kept leaves are added after the branch children, in
			// Hashtable order.
			ArchiveNode newNode = node.Clone();
			if (node.HasSubNodes())
			{
				Hashtable parentNodes = new Hashtable();
				foreach (ArchiveNode subNode in node.SubNodes)
				{
					if (subNode.HasSubNodes())
					{
						newNode.SubNodes.Add(FilterArchiveNode(subNode, newNode));
					}
					else
					{
						if (filterAttributes.Count > 0)
						{
							// A leaf that matches with true replaces any earlier pick for its
							// name; one that matches only with false is taken when the name has no
							// pick yet. For example, two "color" leaves where only the second
							// matches with true keep the second.
							if (subNode.CheckAttributes(filterAttributes, true))
							{
								parentNodes[subNode.Name] = subNode;
								continue;
							}
							if (subNode.CheckAttributes(filterAttributes, false))
								if (!parentNodes.ContainsKey(subNode.Name))
									parentNodes[subNode.Name] = subNode;
						}
						else
						{
							ArchiveNode newSubNode = subNode.Clone();
							newNode.SubNodes.Add(newSubNode);

						}
					}
				}

				foreach (ArchiveNode parentNode in parentNodes.Values)
				{
					ArchiveNode newSubNode = parentNode.Clone();
					newNode.SubNodes.Add(newSubNode);
				}

			}
			return newNode;
		}

		#endregion IArchiveFilter Implementation

		#region Private Functions
		/// <summary>
		/// Creates an XML node from an archive node.
		/// </summary>
		/// <param name="node">ArchiveNode object to convert to XMLNode</param>
		/// <returns>XMLNode represtation of node param</returns>
		protected XmlNode CreateXMLNodeFromArchiveNode(ArchiveNode node)
		{
			// Leaves get their Value as a text node, while branches get only child elements, so a
			// Value set on a branch is not written. Attributes are written for both.
			XmlNode xml = xmlDoc.CreateElement(node.Name);
			if (!node.HasSubNodes())
			{
				XmlNode text = xmlDoc.CreateTextNode(node.Value);
				xml.AppendChild(text);
			}
			//
			// Add attributes
			//
			ArchiveNodeAttributeCollection attributes = node.Attributes;
			int count = attributes.Count;
			for(int i=0; i<count; i++)
			{
				ArchiveNodeAttribute anattr = attributes.GetAttribute(i);
				XmlAttribute xattr = xmlDoc.CreateAttribute(anattr.Name);
				xattr.Value = anattr.Value;
				if(xml.Attributes != null)
					xml.Attributes.Append(xattr);
			}
			//
			// Add subnodes
			//
			if (node.HasSubNodes())
			{
				count = node.SubNodes.Count;
				for (int i = 0; i < count; i++)
					xml.AppendChild(CreateXMLNodeFromArchiveNode(node.SubNodes.GetNode(i)));
			}
			return xml;
		}

		protected ArchiveNode GetArchiveNodeFromXmlNode(XmlNode xml)
		{
			ArchiveNode node = new ArchiveNode(xml.Name);
			// An element's own Value is null, so its text comes from a text child, and the last
			// text child wins. Nodes without an attribute collection, such as text or CDATA nodes,
			// keep only their name and Value.
			node.Value = xml.Value == null ? "" : xml.Value;

			if (xml.Attributes != null)
			{
				int count = xml.Attributes.Count;
				for (int i = 0; i < count; i++)
				{
					XmlAttribute attr = xml.Attributes[i];
					node.Attributes.Add(new ArchiveNodeAttribute(attr.Name, attr.Value));
				}

				if (xml.HasChildNodes)
				{
					count = xml.ChildNodes.Count;
					for (int i = 0; i < count; i++)
					{
						XmlNode child = xml.ChildNodes[i];
						if (child.NodeType == XmlNodeType.Text)
						{
							node.Value = child.Value;
							continue;
						}
						else if (child.NodeType == XmlNodeType.Comment)	// do not add comments
							continue;

						// Any child that is neither text nor comment, such as CDATA, becomes a
						// sub-node named after its node name.
						ArchiveNode subNode = GetArchiveNodeFromXmlNode(child); // child node can contain additional subnodes
						node.SubNodes.Add(subNode);
					}
				}
			}
			return node;
		}

		#endregion Private Functions

		#region Public Methods

		public XmlDocument GetXmlDocument()
		{
			return xmlDoc;
		}
		public void SetXmlDocument(XmlDocument xmlDocument)
		{
			xmlDoc = xmlDocument;
			// Rebuilds rootNode from the new document.
			SetRootNode();
		}
		public void SetRootNode()
		{
			// Takes the first child that is not a comment; unlike ReadXML, an XmlDeclaration is
			// not passed over. With no such child, rootNode is unchanged.
			foreach (XmlNode node in xmlDoc.ChildNodes)
				if (!(node is XmlComment))
				{
					rootNode = this.GetArchiveNodeFromXmlNode(node);
					break;
				}
		}

		#endregion Public Methods
	}
}
