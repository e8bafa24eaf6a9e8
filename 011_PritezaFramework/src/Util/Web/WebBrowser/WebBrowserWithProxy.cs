/*
 * WebBrowser control whose Proxy setter forwards a changed address to WinINet, or calls
 * RestoreSystemProxy when the address is empty. Its Goto sends a Basic Proxy-Authorization header
 * when the proxy has both a user name and a password. InternetProxy equality ignores ProxyName,
 * compares address and user name case-insensitively and compares the password exactly. The setter
 * therefore skips the WinINet call when only the name or the letter case changes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace Priteza.Framework.Util.Web.WebBrowser
{
    public class InternetProxy
    {
        /// <summary>
        /// Represents no proxy; the Proxy setter substitutes it for null, so the backing field
        /// never holds null.
        /// </summary>
        public static readonly InternetProxy NoProxy = new InternetProxy()
        {
            Address = string.Empty,
            Password = string.Empty,
            ProxyName = string.Empty,
            UserName = string.Empty
        };


        public string ProxyName { get; set; }

        public string Address { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
        

        public override bool Equals(object obj)
        {
            if (obj is InternetProxy)
            {
                var proxy = obj as InternetProxy;
                // ProxyName is not compared, so two proxies differing only in name are equal.
                return string.Equals(Address, proxy.Address, StringComparison.OrdinalIgnoreCase)
                && string.Equals(UserName, proxy.UserName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Password, proxy.Password, StringComparison.Ordinal); //(case sensetive)
            }
            return false;
        }

        public override int GetHashCode()
        {
            return Address.GetHashCode() + UserName.GetHashCode() + Password.GetHashCode();
        }
    }

    public class WebBrowserWithProxy : System.Windows.Forms.WebBrowser
    {

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public WebBrowserWithProxy()
            : base()
        {

        }

        /// <summary>
        /// Starts as NoProxy, and because the setter maps null to NoProxy, proxy.Equals below can
        /// always be called.
        /// </summary>
        private InternetProxy proxy = InternetProxy.NoProxy;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public InternetProxy Proxy
        {
            get { return proxy; }
            set
            {
                InternetProxy newProxy = InternetProxy.NoProxy;
                if (value != null)
                {
                    newProxy = value;
                }
                //setting the field is faster than accessing my property
                if (!proxy.Equals(newProxy))
                {

                    proxy = newProxy;

                    // An empty address, as in NoProxy, selects RestoreSystemProxy instead of
                    // setting an address.
                    if (proxy != null && !string.IsNullOrEmpty(proxy.Address))
                    {
                        WinINet.SetConnectionProxy(false, proxy.Address);
                    }
                    else
                    {
                        WinINet.RestoreSystemProxy();
                    }
                }
            }
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public void Goto(string url)
        {
            Uri destination = null;
            // RelativeOrAbsolute also accepts relative text, so only strings Uri cannot parse at
            // all are rejected.
            if (false == Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out destination))
            {
                throw new ArgumentException("The url is not valid. ");
            }
            //a simple solution utilizing credentials cached into my proxy property.
            if (Proxy != null && !String.IsNullOrEmpty(Proxy.UserName) && !String.IsNullOrEmpty(Proxy.Password))
            {
                //User:Password to Base64
                string combined = String.Format("{0}:{1}", Proxy.UserName, Proxy.Password);
                // For example, user "u" and password "p" become "u:p", Base64 "dTpw", and the
                // header "Proxy-Authorization: Basic dTpw"; characters outside ASCII become '?'.
                string encoded = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(combined));
                string headers = String.Format("Proxy-Authorization: Basic {0}", encoded);
                // Empty target frame and null post data, so the only difference from a plain
                // navigation is the extra header.
                this.Navigate(destination, string.Empty, null, headers);
            }
            else
            {
                //some proxies (BlueCoat), accept any credentials, as long as they are not null (string.empty) ;) Yummie.
                base.Navigate(destination);
            }
        }
    }
}
