/*
 * Helpers for reading query parameters from URLs, checking URL syntax with a regular expression,
 * and building project info from a URL parameter.
 */
using Priteza.Datamodel.Priteza.Datamodel.Document;

using System;
using System.Text.RegularExpressions;
using System.Web;

namespace Priteza.Framework.Util.Web{
    public class HttpUtil{
        public static string ParseUrlParameter(string url, string parameterName){
            // new Uri throws for relative or malformed URLs. Get returns the decoded value, or
            // null when the parameter is absent.
            var uri = new Uri(url);
            string value = HttpUtility.ParseQueryString(uri.Query).Get(parameterName);
            return value;
        }

        public static bool IsValidUrl(string url){
            try{
                bool result = false;
                // This requires a host containing at least one dot, an optional http or https
                // prefix, and at least one allowed trailing character. For example, "example.com"
                // matches but "localhost" does not.
                var regex = new Regex(@"^(?:http(s)?:\/\/)?[\w.-]+(?:\.[\w\.-]+)+[\w\-\._~:/?#[\]@!\$&'\(\)\*\+,;=.]+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

                result = regex.IsMatch(url);

                return result;
            }
            catch{ }
            // Reached when matching throws, for example on a null url.
            return false;
        }

        public static ProjectInfo ParseCustomerProjectInfoParameters(string url){
            ProjectInfo result = null;
            // Only Dalvaza customers get project info; for everyone else the result is null.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza()){
                // This is null when the URL has no sharedProcessId, and the null is stored in the
                // result as it is.
                string sharedProcessId = ParseUrlParameter(url, "sharedProcessId");
                result = new ProjectInfo();
                result.BriraLixsCenterInfo = new BriraLixsCenterInfo(){
                    SharedProcessId = sharedProcessId
                };
            }
            return result;
        }
    }
}
