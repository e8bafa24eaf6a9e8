/*
 * Declares a public class whose only member, a parameterless constructor, does nothing.
 */
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.MiroTo.Properties;


namespace Priteza.MiroTo.OnlineServices
{
    public class PritezaUpdateHelper
    {
        public PritezaUpdateHelper()
        {
        }
    }
}
