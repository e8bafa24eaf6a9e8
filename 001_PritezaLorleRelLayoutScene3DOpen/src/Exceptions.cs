/*
 * Three exception types: one for a record whose value does not fit its type, one for a record of
 * an unexpected type, and one raised when a resource group has no resource of a given name. Each
 * exception keeps the offending record, or the group and resource names, for the caller.
 */
using System;
using Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel;

namespace Priteza.LorleRel.Layout.Scene3DOpenDocument
{
    public sealed class RecordInvalidException : ApplicationException
    {
        public Record Record { get; set; }

        public RecordInvalidException(Record record) : this(record, null) { }

        /// <summary>
        /// The message is built from record.Name, so the record must not be null.
        /// </summary>
        public RecordInvalidException(Record record, Exception exception) : base($"Record {record.Name} has incompatible value in regards to its type.", exception)
        {
            Record = record;
        }
    }

    public sealed class UnexpectedRecordTypeException : ApplicationException
    {
        public Record Record { get; set; }

        public UnexpectedRecordTypeException(Record record) : base("Unexpected type of passed record: " + record.Type)
        {
            this.Record = record;
        }
    }

    public class ResourceNotFoundException : ApplicationException
    {
        public string ResourceName { get; private set; }
        public string ResourceGroup { get; private set; }

        /// <summary>
        /// The group name comes first and the resource name second, which is the order in which
        /// ResourceGroup passes them.
        /// </summary>
        public ResourceNotFoundException(string resourceGroup, string resourceName) 
            : base("Resource " + resourceName + " colud not be fount in group " + resourceGroup + " .")
        {
            ResourceGroup = resourceGroup;
            ResourceName = resourceName;
        }
    }
}
