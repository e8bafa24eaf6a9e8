/*
 * Holds one mail attachment's position, path and name as public fields.
 */
namespace Priteza.Framework.Util.SendMail{
    public class MailAttach{
        public int position;
        public string path;
        public string name;
    }
}
