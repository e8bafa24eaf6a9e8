/*
 * Wraps an option for display: its text is the option key and name joined by a space, or the
 * shared "all" string when there is no option.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;

namespace SanitaryBrowser {
    public class OptionLabel{

        public OptionLabel(IDMOption a)
        {
            this.Option = a;
        }

        public IDMOption Option { get; }

        public override string ToString()
        {
            if (this.Option == null) return FrameworkStrings.ALL;
            return Option.OptionKey + " " + Option.Name;
        }
    }
}
