/*
 * Checks Validation against one fixed licence that has no Signature element: the value
 * ValidateLicenseProvider derives from its features, and the messages VerifyLicense throws.
 */
using System;
using CalveVo.Plugin.License.Client;
using Xunit;

namespace SmartSwitch.Tests
{
    public class ValidationTests
    {
        private const string UnsignedLicense = "<License><ProductFeatures><Feature name=\"ApplicationId\">SmartSwitch</Feature><Feature name=\"SON\">ABC</Feature></ProductFeatures></License>";

        [Fact]
        public void ValidateLicenseProvider_HashesApplicationIdAndSon()
        {
            Assert.Equal("2cc2ada378640a974fdba52b24122883171e7cb2afb5b2ed30497eed0aeb626f", new Validation(UnsignedLicense).ValidateLicenseProvider());
        }

        [Fact]
        public void VerifyLicense_RefusesMalformedOrUnsignedText()
        {
            // Assert.Throws matches Exception exactly, so an XmlException from the parser would
            // fail this; the unsigned licence loads but fails the signature check.
            Assert.Equal("Load License Failed!!", Assert.Throws<Exception>(() => new Validation("<License>").VerifyLicense("SmartSwitch", "1AB2", "ABC")).Message);
            Assert.Equal("License signature invalid!!", Assert.Throws<Exception>(() => new Validation(UnsignedLicense).VerifyLicense("SmartSwitch", "1AB2", "ABC")).Message);
        }
    }
}
