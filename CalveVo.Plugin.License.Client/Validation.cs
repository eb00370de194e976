/*
 * Checks a Portable.Licensing license string against a caller's application id, PCC and SON, and
 * derives a hash from the license's own features. The constructor only stores the text, and each
 * public method reloads it through GetLicense, so malformed text fails only when a method runs.
 * VerifyLicense returns true or throws an Exception whose message names the first failed check.
 */
using Portable.Licensing;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;


namespace CalveVo.Plugin.License.Client
{
    public class Validation
    {
        /// <summary>
        /// Produces the SHA-256 digest of the UTF-8 bytes as lowercase hex, two characters per
        /// byte, so the result is 64 characters long.
        /// </summary>
        internal static string SHA256Hash(string value)
        {
            using (var hash = SHA256.Create())
            {
                return string.Concat(hash.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(item => item.ToString("x2")));
            }
        }

        internal string SecureLicense
        {
            get;
            set;
        }

        public Validation(string secureLicense)
        {
            this.SecureLicense = secureLicense;
        }

        public string ValidateLicenseProvider()
        {
            var license = GetLicense();
            // Hashes the text "ApplicationId-SON" built from the license features; for example,
            // features "App1" and "S9" give the hash of "App1-S9".
            return SHA256Hash($"{license.ProductFeatures.Get("ApplicationId")}-{license.ProductFeatures.Get("SON")}");
        }

        private Portable.Licensing.License GetLicense()
        {
            return Portable.Licensing.License.Load(this.SecureLicense);
        }

        public bool VerifyLicense(string applicationId, string pcc, string son)
        {
            Portable.Licensing.License license = null;
            try
            {
                license = GetLicense();
            }
            catch (Exception)
            {
                throw new Exception("Load License Failed!!");
            }
            try
            {
                if (!license.VerifySignature(Properties.Resources.Key))
                {
                    throw new Exception("License signature invalid!!");
                }
                // Compares with local time, so a license passes until its expiration instant.
                if (license.Expiration < DateTime.Now)
                {
                    throw new Exception("Expired License");
                }
                bool serviceBureauFeature;
                string sonFeature;
                string pccFeature;
                string applicationIdFeature;
                try
                {
                    // Text that Convert.ToBoolean cannot parse throws here and is reported as
                    // "Invalid Format License".
                    serviceBureauFeature = Convert.ToBoolean(license.ProductFeatures.Get("ServiceBureau"));
                    sonFeature = license.ProductFeatures.Get("SON");
                    pccFeature = license.ProductFeatures.Get("PCC");
                    applicationIdFeature = license.ProductFeatures.Get("ApplicationId");
                }
                catch (Exception)
                {
                    throw new Exception("Invalid Format License");
                }
                try
                {
                    if (!license.VerifySignature(Properties.Resources.Key))
                    {
                        throw new Exception("Invalid License Signature");
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                // A service bureau license skips the PCC match; otherwise the PCC must equal the
                // caller's exactly, with case-sensitive string equality.
                if ((!serviceBureauFeature) && pccFeature != pcc)
                {
                    throw new Exception("Invalid Service License");
                }
                if (sonFeature != son)
                {
                    throw new Exception("Invalid User License");
                }
                if (applicationIdFeature != applicationId)
                {
                    throw new Exception("Invalid Application License");
                }
                // Reached only when every check passes; failures never return false, so callers
                // must catch exceptions.
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
