/*
 * Carries an activation code between service and client, together with an error type and an
 * optional description.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model.Activation
{
    [Serializable]
    [DataContract]
    public class ActivationCodeInfo
    {
        public ActivationCodeInfo() 
        {
            ErrorType = ActivationErrorTypes.None;
        }

        public ActivationCodeInfo(string code)
        {
            Code = code;
            ErrorType = ActivationErrorTypes.None;
        }

        /// <summary>
        /// Only this constructor sets Code to an empty string; the parameterless one leaves it
        /// null.
        /// </summary>
        public ActivationCodeInfo(ActivationErrorTypes errorType)
        {
            Code = string.Empty;
            ErrorType = errorType;
        }

        public ActivationCodeInfo(string code, ActivationErrorTypes errorType)
        {
            Code = code;
            ErrorType = errorType;
        }
		
		public ActivationCodeInfo(string code, ActivationErrorTypes errorType, string description)
        {
            Code = code;
            ErrorType = errorType;
            Description = description;
        }

        [DataMember]
        public string Code { get; set; }

        /// <summary>
        /// The private setter limits ErrorType to the constructors, while DataMember still lets the
        /// serializer fill it.
        /// </summary>
        [DataMember]
        public ActivationErrorTypes ErrorType { get; private set; }
		
		[DataMember]
		public string Description { get; set; }
    }
}
