/*
 * A serializable customer record that adds nothing to PersonalInfo; both constructors only forward
 * to it.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Document
{
    [Serializable]
    public class CustomerInfo : PersonalInfo
    {
        public CustomerInfo()
        {
        }
        #region Serialization Stuff

        /// <summary>
        /// All stored values are read by the PersonalInfo constructor.
        /// </summary>
        protected CustomerInfo(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        #endregion Serialization Stuff
    }
}
