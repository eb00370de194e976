/*
 * Drives the plugin's UI inside the terminal. On construction it loads the active configuration
 * into Instance.OfficeSettings, wraps the PNR viewer's content in a new grid with a watermark
 * layer beneath it, and adds a header button whose context menu lists the configured offices. It
 * also subscribes to booking-display and sign-on and sign-off events. Choosing an office sends an
 * emulate command for its PCC, and each redraw shows the watermark of the office whose PCC matches
 * the current one. When the config window closes, the configuration is reloaded and both the menu
 * and the watermark are rebuilt.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Controls;
using Travelport.MvvmHelper;
using Travelport.MvvmHelper.ViewModels;
using Travelport.Smartpoint.Controls;
using Travelport.Smartpoint.Helpers.UI;
using System.Windows;
using System.Windows.Media.Imaging;
using SmartSwitch.Helpers;
using Travelport.Smartpoint.Helpers.Core;
using SmartSwitch.Model;
using Travelport.Smartpoint.Helpers.PNR;
using Travelport.Smartpoint.Controls.Pnr;
using System.Windows.Media;
using SmartSwitch.Views;
using System.Linq;
using Plugin.Licensing.Helpers;
using SmartSwitch.Properties;

namespace SmartSwitch.ViewModels
{
    public class UIManagerViewModel : ViewModelBase
    {
        public OfficeMenuItem SelectedOfficeItem { get; set; }
        public SmartTerminalWindowHeaderButton Button { get; set; }

        public ObservableCollection<string> MenuTypes = new ObservableCollection<string>(new List<string>() { "Text", "Image"});

        private RelayCommand _OfficeAction;
        public RelayCommand OfficeAction
        {
            get
            {
                return _OfficeAction ??
                    (_OfficeAction = new RelayCommand(x =>
                    {
                        SelectedOfficeItemAction(x);
                    }));
            }
        }

        private RelayCommand _SettingsAction;
        public RelayCommand SettingsAction
        {
            get
            {
                return _SettingsAction ??
                    (_SettingsAction = new RelayCommand(x =>
                    {
                        OpenConfigPanel();
                    }));
            }
        }

        public UIManagerViewModel()
        {
            GetConfig();
            PnrHelper.Instance.OnBookingFileDisplaying += Instance_OnBookingFileDisplaying;
            var oldContentGrid = PnrHelper.Instance.CurrentPnrViewerControl.PnrViewerControlContainer.Content as Grid;            
            // ImageGrid must exist before Instance_OnBookingFileDisplaying runs, because that
            // method clears and fills it.
            Instance.ImageGrid = new Grid();
            // The old content is detached first because a WPF element can have only one parent,
            // and it is re-added to the new grid just below.
            PnrHelper.Instance.CurrentPnrViewerControl.PnrViewerControlContainer.Content = null;

            Grid newContentGrid = new Grid();
            newContentGrid.Children.Add(Instance.ImageGrid);
            // A Grid draws later children on top, so the original viewer content stays above the
            // watermark layer.
            newContentGrid.Children.Add(oldContentGrid);

            PnrHelper.Instance.CurrentPnrViewerControl.PnrViewerControlContainer.Content = newContentGrid;
            AddButton();            
            CoreHelper.Instance.OnUserSignedOn += UserStatusChanged;
            CoreHelper.Instance.OnUserSignedOff += UserStatusChanged;
            // Draws the watermark for the current PCC straight away, without waiting for a booking
            // to be displayed.
            Instance_OnBookingFileDisplaying(null, null);
        }

        /// <summary>
        /// Loads only when an active file is set; if the setting is empty or loading fails,
        /// Instance.OfficeSettings keeps its previous value.
        /// </summary>
        private void GetConfig()
        {
            try
            {
                if (!string.IsNullOrEmpty(Properties.Settings.Default.ActiveConfigFile))
                    Instance.OfficeSettings = SettingsHelper.Load(Properties.Settings.Default.ActiveConfigFile);
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowMessageBox("Error loading: " + Properties.Settings.Default.ActiveConfigFile + Environment.NewLine + "Error message" + ex.Message);
            }
        }
        private void UserStatusChanged(object sender, CoreHelperEventArgs e)
        {
            // The menu is rebuilt because its office entries depend on a license check tied to the
            // current session.
            Button.ContextMenu = GenerateButtonMenu();
           
            Instance_OnBookingFileDisplaying(sender, null);
        }

        public void Instance_OnBookingFileDisplaying(object sender, BookingFileDisplayedEventArgs e)
        {
            try
            {
                // The layer is cleared first, so a PCC with no matching office or no watermark, or
                // an invalid license, leaves it empty.
                Instance.ImageGrid.Children.Clear();
                if (LicenseHelper.IsLicenseValid && CurrentOffice != null && !string.IsNullOrEmpty(CurrentOffice.WatermarkSource))
                {                                        
                    HorizontalAlignment hAlign = HorizontalAlignment.Center;
                    VerticalAlignment vAlign = VerticalAlignment.Center;
                    Thickness margin = new Thickness();
                    // The parse ignores case, so "left" gives Left; an empty or unrecognised value
                    // falls back to Center.
                    if (!Enum.TryParse(CurrentOffice.WatermarkHAlign, true, out hAlign))
                        hAlign = HorizontalAlignment.Center;
                    if (!Enum.TryParse(CurrentOffice.WatermarkVAlign, true, out vAlign))
                        vAlign = VerticalAlignment.Center;
                    var converter = new ThicknessConverter();
                    try
                    {
                        // ThicknessConverter accepts one, two or four numbers: "10" gives 10 on
                        // every side, and "10,20" gives left and right 10, top and bottom 20. An
                        // invalid or missing value falls back to zero.
                        margin = (Thickness)converter.ConvertFromString(CurrentOffice.WatermarkMargin);
                    }
                    catch
                    {
                        margin = new Thickness(0, 0, 0, 0);
                    }
                    var image = new System.Windows.Controls.Image()
                    {
                        VerticalAlignment =vAlign,
                        HorizontalAlignment = hAlign,
                        Stretch = Stretch.None,
                        Opacity= 0.8,
                        Margin= margin,
                        Source = new BitmapImage(new Uri(CurrentOffice.WatermarkSource, UriKind.Absolute))                        
                    };
                    Instance.ImageGrid.Children.Add(image);                    
                }                
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowPopupTemporaly("Background image could not be set!!" + Environment.NewLine + ex.Message, 3000);            
            }
        }
        public void OpenConfigPanel()
        {
            var view = new ConfigurationPanelView();
            view.DataContext = new ConfigurationPanelViewModel();
            var window = UIHelper.Instance.CreateNewSmartpointWindow("SmartSwitchSettings");
            window.Content = view;
            window.Title = "SmartSwitch | Config";
            window.ShowDialog();
            // ShowDialog blocks until the window closes, so the configuration is re-read only
            // after the user has finished editing it.
            GetConfig();
                        
            UserStatusChanged(null, null);
        }
        public void AddButton()
        {
            Button = new SmartTerminalWindowHeaderButton
            {
                ButtonContentDefault = "SMARTSWITCH",
                ButtonContentHover = "SMARTSWITCH",
                ContextMenu = GenerateButtonMenu(),
                ToolTip = "SMARTSWITCH",
                Style = (Style)Application.Current.Resources["TerminalWindowHeaderButtonStw"],

            };
            UIHelper.Instance.CurrentSmartTerminalWindow.HeaderToolbar.Add(Button);
        }

        public ContextMenu GenerateButtonMenu()
        {
            var contextMenu = new ContextMenu();

            // Office entries appear only with a valid license and a loaded office list; otherwise
            // the menu holds only Settings, and the separator is added only after office entries.
            if (LicenseHelper.IsLicenseValid && Instance.OfficeSettings != null && Instance.OfficeSettings.OfficeList != null)
            {
                foreach (var office in Instance.OfficeSettings.OfficeList)
                {
                    var officeItem = new OfficeMenuItem()
                    {
                        Office = office,
                        Command = OfficeAction
                    };
                    // Image entries use the office's LogoImage with the configured height and
                    // width; any other type shows MenuText.
                    if (office.MenuType == References.MenuTypes.Image.ToString()) {
                        officeItem.Header = office.LogoImage;
                        officeItem.Height = office.MenuHeight;
                        officeItem.Width = office.MenuWidth;
                    }
                    else {
                        officeItem.Header = office.MenuText;
                    }
                        // The item passes itself as the command parameter so
                        // SelectedOfficeItemAction can read its Office.
                        officeItem.CommandParameter = officeItem;
                    contextMenu.Items.Add(officeItem);
                }
                contextMenu.Items.Add(new Separator());
            }            
            contextMenu.Items.Add(new MenuItem() { Header = "Settings", Command = SettingsAction});
            return contextMenu;
        }
        private void SelectedOfficeItemAction(object menuItem)
        {
            EmulatePcc((menuItem as OfficeMenuItem).Office.PCC);
        }

        private Office CurrentOffice { 
            get {
                if (Instance.OfficeSettings == null)
                    return null;

                // The first office whose PCC equals the current PCC exactly wins, so the
                // comparison is case-sensitive and later duplicates are ignored.
                return Instance.OfficeSettings.OfficeList.FirstOrDefault(x => x.PCC == UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc);
            } }
        private void EmulatePcc(string pcc)
        {
            // The command is sent only with a valid license and a non-empty PCC made of letters or
            // digits: "AB12" is sent as SEM/AB12/AG, while "AB-12" is refused.
            if (LicenseHelper.IsLicenseValid && !string.IsNullOrEmpty(pcc) && pcc.All(char.IsLetterOrDigit))
            { 
                CoreHelper.Instance.SendHostCommand($"SEM/{pcc}/AG", UIHelper.Instance.CurrentTEControl, true);
            }
            // The watermark is redrawn whether or not a command was sent.
            Instance_OnBookingFileDisplaying(null, null);
        }
    }
}
