/*
 * Serializable LuxElement subtype that adds no fields, so both reading and writing its serialized
 * form go straight to the base class.
 */
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    [System.Serializable]
    public class CurvedLuxElement : LuxElement
    {
        /// <summary>
        /// Deserialization constructor; with no extra fields stored, the base class restores all
        /// state.
        /// </summary>
        protected CurvedLuxElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
