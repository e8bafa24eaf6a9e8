/*
 * Gives the program one shared owner for the document collection, created when the type is first
 * used and reached through Instance. The owner is the parent handed to DocumentCollection, so
 * documents are reached through Instance.Documents.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Details.Common;

using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Document;

[Serializable]
public class DocumentsOwner : AbstractChild
{
	/// <summary>
	/// This returns the object built by the static field initializer, so it is never null. The
	/// private constructors mean other code can't create a second owner, except through
	/// deserialization.
	/// </summary>
	public static DocumentsOwner Instance
	{
		get { return s_instance; }
	}

	private DocumentsOwner()
	{
		m_documents = new DocumentCollection(this);
	}

	/// <summary>
	/// A document is written with its parent, this owner; the owner read back holds no documents.
	/// </summary>
	private DocumentsOwner(SerializationInfo info, StreamingContext context) : base(info, context)
	{
		m_documents = new DocumentCollection(this);
	}

	public DocumentCollection Documents
	{
		get { return m_documents; }
	}
	
	protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
	{
		throw new NotImplementedException();
	}
	
	private static DocumentsOwner s_instance = new DocumentsOwner();
	
	private DocumentCollection m_documents;
}
