/*
 * Holds a proxy's host, port, user name and password as plain settable values, with no validation.
 */
namespace Priteza.Web.Services
{
    public class ProxySettings
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
