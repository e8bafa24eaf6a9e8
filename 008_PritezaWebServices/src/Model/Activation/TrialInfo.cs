/*
 * Carries a trial code with the action to take and an optional description, in the same shape as
 * ActivationCodeInfo.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Web.Services.Model.Activation
{
    [Serializable]
    [DataContract]
    public class TrialInfo
    {
        /// <summary>
        /// Every constructor sets ActionType, which defaults to None here. Code stays null in this
        /// form, and only the three-argument form sets Description.
        /// </summary>
        public TrialInfo() 
        {
            ActionType = TrialActionTypes.None;
        }

        public TrialInfo(string code)
        {
            Code = code;
            ActionType = TrialActionTypes.None;
        }

        public TrialInfo(string code, TrialActionTypes action)
        {
            Code = code;
            ActionType = action;
        }

        public TrialInfo(string code, TrialActionTypes action, string description)
        {
            Code = code;
            ActionType = action;
            Description = description;
        }

        [DataMember]
        public string Code { get; set; }

        /// <summary>
        /// The private setter leaves assignment to the constructors and the serializer.
        /// </summary>
        [DataMember]
        public TrialActionTypes ActionType { get; private set; }

        [DataMember]
        public string Description { get; set; }
    }
}
