/*
 * Tests the SmartSwitch plug-in's parts without a host: offices saved and read back through
 * SettingsHelper, the menu-type switch in the office row view model, and the cases
 * LicenseHelper.IsLicenseValid refuses. The licence test uses process-wide state (the UIHelper
 * singleton's terminal control, Settings.Default and the console writer), so it sets each of these
 * itself before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Plugin.Licensing.Helpers;
using SmartSwitch.Helpers;
using SmartSwitch.Model;
using SmartSwitch.Properties;
using SmartSwitch.ViewModel;
using Travelport.Smartpoint.Helpers.UI;
using Xunit;

namespace SmartSwitch.Tests
{
    public class SmartSwitchTests
    {
        [Fact]
        public void SettingsHelper_SavesAndLoadsOffices()
        {
            // GetTempFileName creates an empty file, which Save then overwrites with both offices.
            var fileName = Path.GetTempFileName();
            var text = new Office { Name = "Lima", PCC = "1AB2", MenuType = "Text", MenuText = "LIM", WatermarkSource = "/tmp/lima.png", WatermarkHAlign = "Right", WatermarkVAlign = "Top", WatermarkMargin = "10,20" };
            var image = new Office { Name = "Cusco", PCC = "3CD4", MenuType = "Image", MenuSource = "/tmp/cusco.png", MenuWidth = 120, MenuHeight = 30 };
            SettingsHelper.Save(fileName, new OfficeSettings { OfficeList = new List<Office> { text, image } });

            var offices = SettingsHelper.Load(fileName).OfficeList;

            Assert.Equal(2, offices.Count);
            // Order is kept, and a field the office never set (MenuSource here, MenuText below)
            // comes back null.
            Assert.Equal(new[] { "Lima", "1AB2", "Text", "LIM", null, "/tmp/lima.png", "Right", "Top", "10,20" },
                new[] { offices[0].Name, offices[0].PCC, offices[0].MenuType, offices[0].MenuText, offices[0].MenuSource, offices[0].WatermarkSource, offices[0].WatermarkHAlign, offices[0].WatermarkVAlign, offices[0].WatermarkMargin });
            Assert.Equal(new object[] { "Cusco", "3CD4", "Image", null, "/tmp/cusco.png", 120, 30 },
                new object[] { offices[1].Name, offices[1].PCC, offices[1].MenuType, offices[1].MenuText, offices[1].MenuSource, offices[1].MenuWidth, offices[1].MenuHeight });
        }

        [Fact]
        public void SettingsHelper_LoadKeepsModelDefaultsAndLoadOrSaveThrowsForMissingPath()
        {
            var fileName = Path.GetTempFileName();
            // The file holds only PCC and Name, so every value checked below comes from the Office
            // model's own defaults.
            File.WriteAllText(fileName, "<OfficeSettings><OfficeList><Office><PCC>1AB2</PCC><Name>Lima</Name></Office></OfficeList></OfficeSettings>");

            var office = SettingsHelper.Load(fileName).OfficeList[0];

            Assert.Equal(new object[] { 80, 20, "Center", "Center", "0,0,0,0" },
                new object[] { office.MenuWidth, office.MenuHeight, office.WatermarkHAlign, office.WatermarkVAlign, office.WatermarkMargin });
            // The first path names no file and the second lies in a folder that doesn't exist;
            // ThrowsAny accepts any IOException subtype for either.
            Assert.ThrowsAny<IOException>(() => SettingsHelper.Load(fileName + ".missing"));
            Assert.ThrowsAny<IOException>(() => SettingsHelper.Save(Path.Combine(fileName + ".missing", "offices.xml"), new OfficeSettings()));
        }

        [Fact]
        public void OfficeListViewItemViewModel_MenuTypeClearsTheOtherTypesField()
        {
            var viewModel = new OfficeListViewItemViewModel { Office = new Office { MenuText = "LIM", MenuSource = "/tmp/lima.png" } };

            // Choosing Text keeps MenuText and sets MenuSource to an empty string, not null.
            viewModel.MenuType = "Text";
            Assert.Equal(new object[] { "LIM", "", true, false }, new object[] { viewModel.MenuText, viewModel.MenuSource, viewModel.IsTextType, viewModel.IsImageType });

            // MenuSource was emptied above, so it is set again; switching to Image must keep it
            // and empty MenuText.
            viewModel.MenuSource = "/tmp/lima.png";
            viewModel.MenuType = "Image";
            Assert.Equal(new object[] { "", "/tmp/lima.png", false, true }, new object[] { viewModel.MenuText, viewModel.MenuSource, viewModel.IsTextType, viewModel.IsImageType });
        }

        [Fact]
        public void LicenseHelper_RefusesWithoutSessionLicenceOrMatchingUser()
        {
            // A fresh control has no session, so the check must fail even though licence text is
            // present.
            UIHelper.Instance.CurrentTEControl = new TEControl();
            Settings.Default.PluginLicense = "<License />";
            Assert.False(LicenseHelper.IsLicenseValid);

            var settings = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings;
            settings.CurrentSession = new HostSession();
            settings.CurrentSession.ActiveArea.SignOnIdentifier = "ABC";
            settings.CurrentPcc = "1AB2";
            // With a session in place, an empty licence is refused.
            Settings.Default.PluginLicense = "";
            Assert.False(LicenseHelper.IsLicenseValid);

            var output = new StringWriter();
            // Redirects standard output so the error written for malformed licence text can be
            // read back.
            Console.SetOut(output);
            Settings.Default.PluginLicense = "<License>";
            Assert.False(LicenseHelper.IsLicenseValid);
            Assert.StartsWith("SmartSwich License Error!!", output.ToString());

            output.GetStringBuilder().Clear();
            // Well-formed but unsigned, and its SON differs from the sign-on ABC: it is refused
            // and nothing is written to the console.
            Settings.Default.PluginLicense = "<License><ProductFeatures><Feature name=\"ApplicationId\">SmartSwitch</Feature><Feature name=\"SON\">XYZ</Feature></ProductFeatures></License>";
            Assert.False(LicenseHelper.IsLicenseValid);
            Assert.Equal("", output.ToString());
        }
    }
}
