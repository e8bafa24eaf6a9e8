using System;
using System.IO;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The certificate check of MiroTo's signature tools: a file that does not carry the product's
    /// Authenticode certificate is not trusted.
    /// </summary>
    public class AuthenticodeToolsTests
    {
        [Fact]
        public void FileWithoutTheProductsCertificateIsNotTrusted()
        {
            Type tools = Type.GetType("Priteza.MiroTo.OnlineServices.AuthenticodeTools, MiroTo", true);
            string file = Path.Combine(Path.GetTempPath(), "unsigned-" + Guid.NewGuid().ToString("N") + ".exe");
            File.WriteAllBytes(file, new byte[] { 0x4D, 0x5A, 0, 0 });
            try
            {
                Assert.False((bool)tools.GetMethod("CheckCertificate").Invoke(null, new object[] { file }));
                Assert.False((bool)tools.GetMethod("CheckCertificate").Invoke(null, new object[] { file + ".missing" }));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
