/*
 * Runs a service call and reports through its return value whether it finished. It returns true on
 * a normal return and false after one of seven communication-related exception types, or rethrows
 * that exception when throwException is set. Any other exception propagates untouched.
 */
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.IO;
using System.Net;
using System.ServiceModel;

namespace Priteza.Web.Services.Helper.Proxy
{
	internal class ProxyServiceClientHelper
	{
        public delegate void ServiceActionDelegate();

        public static bool TryExecuteAction(ServiceActionDelegate action, bool throwException = false)
        {
            Exception ex = null;
            try
            {
                action();
                return true;
            }
            catch (EndpointNotFoundException ex1)
            {
                ex = ex1;
            }
            catch (WebException ex2)
            {
                ex = ex2;
            }
            catch (ServiceActivationException ex3)
            {
                ex = ex3;
            }
            catch (ProtocolException ex4)
            {
                ex = ex4;
            }
            catch (TimeoutException ex5)
            {
                ex = ex5;
            }
            catch (CommunicationException ex6)
            {
                ex = ex6;
            }
            catch (IOException ex7)
            {
                ex = ex7;
            }

            // ex is always set when control reaches here, because success returns inside the try
            // block. The rethrow is the only path besides returning false.
            if (throwException && ex != null)
            {
                throw ex;
            }

            return false;
        }
    }
}
