/*
 * Holds the customer, company, hardware and requested version details that CodePrinter lays out on
 * a printed activation request.
 */
using System.Collections.Generic;

namespace Priteza.Framework.Forms
{

    public struct ActivationInfo
    {
        public string CustomerName { get; set; }

        public string CompanyName { get; set; }

        public string CustomerID { get; set; }

        public string HardwareID { get; set; }

        public List<string> VersionID { get; set; }

        public string Email { get; set; }
    }
}
