/*
 * Forms the abstract base for sky variants that hang off a document as a child. It owns the Name,
 * reaches the owning document by casting Parent, and serializes the name under the "Name" key.
 * Subclasses supply property resets and may supply a texture path. The nested SkyNone type is the
 * empty sky: it is reached through a lazily created static instance and compares equal to any
 * other SkyNone.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public abstract class Sky : AbstractChild
    {
        /// <summary>
        /// Created on first use of None and reused from then on.
        /// </summary>
        static Sky s_none;

        public abstract void ResetPropertiesToDefault();

        protected Sky(string name)
        {
            this.Name = name;
        }

        public string Name { get; protected set; }

        public static Sky None => s_none ?? (s_none = new SkyNone());

        /// <summary>
        /// The cast assumes Parent is either null or a Document; any other parent type makes it
        /// throw InvalidCastException.
        /// </summary>
        public Document.Document Document => (Document.Document)Parent;

        protected Sky(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
            SerializationInfoEx serializationInfoEx = new SerializationInfoEx(info);
            // A missing name loads as empty rather than null, which keeps GetHashCode from failing
            // on Name.
            Name = serializationInfoEx.GetValue<string>("Name", string.Empty);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Name", (object)Name);
        }

        public override int GetHashCode()
        {
            // Starts at 17 and multiplies by 23 before each term; the document term is added only
            // when a parent exists, so detaching a sky changes its hash. For example, a name hash
            // of 10 with no document gives 17 * 23 + 10 = 401.
            int hashCode = 17;
            hashCode = hashCode * 23 + this.Name.GetHashCode();

            if (Document != null)
            {
                hashCode = hashCode * 23 + Document.GetHashCode();
            }

            return hashCode;
        }

        /// <summary>
        /// A sky type without a texture image reports an empty path.
        /// </summary>
        public virtual string GetPathToTextureImageFile(System.Collections.Generic.List<string> searchPathList) => string.Empty;

        protected Sky(Sky environment, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
          : base(environment, mapDict)
        {
            this.Name = environment.Name;
        }



        [Serializable]
        public class SkyNone : Sky
        {
            const string UNIQUE_NAME = "None";

            public SkyNone() : base(UNIQUE_NAME)
            {
            }

            protected SkyNone(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }

            private SkyNone(SkyNone skyNone, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
                : base(skyNone, mapDict)
            {
            }

            protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            {
                // Follows the same sequence as the other sky types: block the updater, detach from
                // the document, copy, reattach, unblock.
                global::Priteza.Datamodel.Document.SelectionChangeUpdator.Blocked = true;
                global::Priteza.Datamodel.Document.Document document = this.Document;
                if (Parent != null)
                {
                    this.SetParent(null);
                }

                SkyNone skyNone = new SkyNone(this, mapDict);
                if (document != null) this.SetParent(document);
                global::Priteza.Datamodel.Document.SelectionChangeUpdator.Blocked = false;
                return skyNone;
            }

            public override void ResetPropertiesToDefault()
            {

            }

            public override bool Equals(object obj)
            {
                // Any SkyNone equals any other, whatever its document; GetHashCode uses only the
                // fixed name, so equal instances hash alike.
                return obj is SkyNone;
            }

            protected bool Equals(SkyNone other)
            {
                return other != null;
            }

            public override int GetHashCode()
            {
                return UNIQUE_NAME.GetHashCode();
            }
        }
    }
}
