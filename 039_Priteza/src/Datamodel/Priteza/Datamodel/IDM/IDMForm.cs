/*
 * Option definition for a form. Its ID is FORM_NO and its OptionType is always the literal "form",
 * so two forms share an ID exactly when their FORM_NO texts match.
 */
using System;

namespace Priteza.Datamodel.Priteza.Datamodel.IDM
{
    [Serializable]
    public class IDMForm : IDMOptionDefinition
    {
        public string PROFILE_KEY { get; set; }

        public string FORM_NO { get; set; }

        public override string ID
        {
            get
            {
                return FORM_NO;
            }
        }

        public override string OptionType
        {
            get
            {
                return "form";
            }
        }

        public override string ToString()
        {
            return PROFILE_KEY + "; " + FORM_NO;
        }
    }
}
