// Stand-in for the Portable.Licensing package, which no registry here serves. It holds only the
// members that Validation.cs calls: it reads the licence XML and checks its ECDSA signature with
// Portable.BouncyCastle.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Org.BouncyCastle.Security;

namespace Portable.Licensing
{
    public class License
    {
        private readonly XElement xml;

        private License(XElement xml)
        {
            this.xml = xml;
        }

        /// <summary>
        /// Malformed text throws an XmlException.
        /// </summary>
        public static License Load(string xmlString)
        {
            return new License(XElement.Parse(xmlString));
        }

        public LicenseAttributes ProductFeatures
        {
            get { return new LicenseAttributes(xml.Element("ProductFeatures")); }
        }

        /// <summary>
        /// Written in RFC 1123 form; a licence without it never expires.
        /// </summary>
        public DateTime Expiration
        {
            get
            {
                var element = xml.Element("Expiration");
                return element == null ? DateTime.MaxValue : DateTime.ParseExact(element.Value, "r", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The signature covers the licence XML without its Signature element, unformatted, as UTF-8.
        /// </summary>
        public bool VerifySignature(string publicKey)
        {
            var signature = xml.Element("Signature");
            if (signature == null)
                return false;

            var signed = new XElement(xml);
            signed.Element("Signature").Remove();
            var data = Encoding.UTF8.GetBytes(signed.ToString(SaveOptions.DisableFormatting));
            var signer = SignerUtilities.GetSigner("SHA256withECDSA");
            signer.Init(false, PublicKeyFactory.CreateKey(Convert.FromBase64String(publicKey)));
            signer.BlockUpdate(data, 0, data.Length);
            return signer.VerifySignature(Convert.FromBase64String(signature.Value));
        }
    }

    public class LicenseAttributes
    {
        private readonly XElement features;

        internal LicenseAttributes(XElement features)
        {
            this.features = features;
        }

        /// <summary>
        /// The text of the Feature whose name attribute matches, or null.
        /// </summary>
        public string Get(string key)
        {
            return features?.Elements("Feature").FirstOrDefault(x => (string)x.Attribute("name") == key)?.Value;
        }
    }
}
