/*
 * Tracks the documents held by a DocumentsOwner and turns each selection or current-item change in
 * the base collection into a pending Updator mark, which the next Updator.FireUpdate raises.
 */
using System;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;


namespace Priteza.Datamodel.Document;

[Serializable]
public sealed class DocumentCollection : MultiselectCollection<Document>
{

	internal DocumentCollection(DocumentsOwner owner) : base(owner) {}

	/// <summary>
	/// This only marks the change, so several selection changes made before one FireUpdate call end
	/// in a single notification.
	/// </summary>
	protected override void OnSelChange()
	{
		Updator.SelDocument.Invalidate();
	}

	protected override void OnCurrentChange()
	{
		Updator.CurDocument.Invalidate();
	}

	#region Serialization
	private DocumentCollection(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
	#endregion
}
