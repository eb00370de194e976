/*
 * Checks the plugin license stored in application settings against the signed-on agent. The stored
 * text is passed to the Validation client, the code it returns must equal a SHA-256 hash built
 * from the sign-on identifier, and the license must then verify for the current PCC and sign-on.
 * Every read of IsLicenseValid repeats the whole check and may show a message box, so callers that
 * read it several times also revalidate several times. VerifyLicense only displays the result.
 */
using CalveVo.Plugin.License.Client;
using SmartSwitch.Properties;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Travelport.Smartpoint.Helpers.UI;
namespace Plugin.Licensing.Helpers
{
    public static class LicenseHelper
    {
        /// <summary>
        /// Returns the lowercase hex digest of the UTF-8 bytes, two characters per byte, so the
        /// result is always 64 characters long.
        /// </summary>
        internal static string SHA256Hash(string value)
        {
            using (SHA256 hash = SHA256.Create())
            {
                return string.Concat(hash
                  .ComputeHash(Encoding.UTF8.GetBytes(value))
                  .Select(item => item.ToString("x2")));
            }
        }
        public static bool IsLicenseValid
        {
            get
            {
                // Without a session there is no sign-on identifier to hash, so the check fails
                // here before CurrentSession is dereferenced.
                if (UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.IsCurrentSessionNull)
                    return false;

                if (Settings.Default == null || string.IsNullOrEmpty(Settings.Default.PluginLicense))
                    return false;

                var license = new Validation(Settings.Default.PluginLicense);

                try
                {
                    string validLicenseCode = license.ValidateLicenseProvider();
                    // The provider's code must match the hash of "SmartSwitch-" plus the sign-on
                    // identifier; on a mismatch VerifyLicense is never called.
                    if (SHA256Hash($"SmartSwitch-{UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier}") != validLicenseCode)
                        return false;

                    return license.VerifyLicense("SmartSwitch", UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc, UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier);
                }
                catch (OutOfMemoryException)
                {
                    UIHelper.Instance.ShowMessageBox("SmartSwich License: Bad Format!!");
                    return false;
                }
                catch (Exception ex)
                {
                    UIHelper.Instance.ShowMessageBox("SmartSwich License Error!!" + Environment.NewLine + ex.Message);
                    return false;
                }
            }
        }
        public static void VerifyLicense()
        {
            UIHelper.Instance.ShowMessageBox("Verify Result: " + IsLicenseValid.ToString());
        }
    }
}
