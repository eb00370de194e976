/*
 * Backs the configuration window. It loads an office configuration file into a collection of
 * list-item controls, each carrying an OfficeListViewItemViewModel as its DataContext, and lets
 * the user add and remove offices. It saves the collected Office models back through
 * SettingsHelper and stores the active configuration path and the license text in application
 * settings. Most actions end by raising change notification with an empty name so every bound
 * property, including the computed flags, is re-read. The constructor opens the active file only
 * when Instance.OfficeSettings has already been loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Travelport.MvvmHelper;
using Travelport.MvvmHelper.ViewModels;
using Travelport.Smartpoint.Helpers.UI;
using SmartSwitch.Controls;
using SmartSwitch.ViewModel;
using SmartSwitch.Model;
using SmartSwitch.Helpers;
using Travelport.Smartpoint.Helpers.Core;
using Microsoft.Win32;
using System.Windows;
using Travelport.Smartpoint.Helpers.PNR;
using SmartSwitch.Properties;
using Plugin.Licensing.Helpers;

namespace SmartSwitch.ViewModels
{
    public class ConfigurationPanelViewModel: ViewModelBase
    {
        private string _LicenseTxt;
        public string VersionNbr
        {
            get
            {
                // The version is read from the file holding the executing assembly, which is the
                // plugin's own DLL and not the host's.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return "Version: " + fileVersionInfo.FileVersion;
            }
        }
        public string LicenseTxt { 
            get { return _LicenseTxt; }
            set
            {
                _LicenseTxt = value;
                OnPropertyChanged(nameof(LicenseTxt));
            }
        }
        public ObservableCollection<OfficeListViewItem> Offices { get; set; }
        public string OpenFileName { get; set; }
        public RelayCommand _OpenFileAction;

        public RelayCommand OpenFileAction
        {
            get
            {
                return _OpenFileAction ?? (_OpenFileAction = new RelayCommand(x => { OpenFile(); }));
            }
        }
        private RelayCommand _OpenActiveFileAction;
        public RelayCommand OpenActiveFileAction
        {
            get
            {
                return _OpenActiveFileAction ?? (_OpenActiveFileAction = new RelayCommand(x => { OpenActiveFile(); }));
            }
        }
        RelayCommand _OpenManager;

        public RelayCommand OpenManager
        {
            get
            {
                return _OpenManager ?? (_OpenManager = new RelayCommand(x => { OpenLicenseManager(); }));
            }
        }

        private void OpenLicenseManager()
        {
            Process.Start("https://www.licensing.example/license/user/login");
        }
        RelayCommand _SetAsActiveAction;

        public RelayCommand SetAsActiveAction
        {
            get
            {
                return _SetAsActiveAction ?? (_SetAsActiveAction = new RelayCommand(x => { SetAsActive(); }));
            }
        }
        private RelayCommand _SaveFileAction;

        public RelayCommand SaveFileAction
        {
            get
            {
                return _SaveFileAction ?? (_SaveFileAction = new RelayCommand(x => {  SaveFile(); }));
            }
        }
        private void SaveFile()
        {
            // The dialog is preset to the currently open file name; cancelling saves nothing.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                FileName = OpenFileName
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                var offices = new List<Office>();
                var settings = new OfficeSettings() { OfficeList = offices };
                // The saved list is rebuilt from the Office objects held by each item's view
                // model, so offices appear in the file in list order.
                foreach (var officeItem in Offices)
                {
                    var officeViewModel = officeItem.DataContext as OfficeListViewItemViewModel;
                    offices.Add(officeViewModel.Office);
                }
                try
                {
                    SettingsHelper.Save(saveFileDialog.FileName, settings);
                }
                catch (Exception ex)
                {
                    UIHelper.Instance.ShowMessageBox("Error saving " + saveFileDialog.FileName + ": " + ex.Message);
                    // On a failed save, OpenFileName keeps its previous value, so the panel still
                    // refers to the previously open file.
                    return;
                }
                // After a successful save, the new path becomes the open file, which makes
                // IsFileOpen true and is the path SetAsActive would store.
                OpenFileName = saveFileDialog.FileName;                 
                OnPropertyChanged(string.Empty);
            }
        }
        public string CurrentSON { get
            {
                return UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier;
            }
        }
        public string CurrentPCC { get
            {
              return  UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
            }
        }
        public bool ServiceBureau { get
            {
                // True when the sign-on identifier is longer than five characters: five characters
                // give false, six give true.
                return UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier.Length > 5;
            }
        }
        RelayCommand _AddOfficeAction;

        public RelayCommand AddOfficeAction
        {
            get
            {
                return _AddOfficeAction ?? (_AddOfficeAction = new RelayCommand(x => { AddOffice(); }));
            }
        }

        private void AddOffice()
        {
            // With no offices loaded (null or empty), a fresh collection replaces the old one, so
            // adding works before any file is opened; the empty-name notification below makes
            // bindings pick up the new instance.
            if (!IsConfigLoaded)
                Offices = new ObservableCollection<OfficeListViewItem>();
            // New entries default to the Image menu type under a placeholder name; all other
            // fields keep their defaults.
            var newOffice = new Office(){ Name = "New Office", MenuType = References.MenuTypes.Image.ToString() };
            Offices.Add(new OfficeListViewItem() { DataContext = new OfficeListViewItemViewModel() {Office=newOffice } });
            OnPropertyChanged(String.Empty);
        }
        RelayCommand _RemoveOfficeAction;

        public RelayCommand RemoveOfficeAction
        {
            get
            {
                return _RemoveOfficeAction ?? (_RemoveOfficeAction = new RelayCommand(x => { RemoveOffice(); }));
            }
        }
        RelayCommand _SaveLicenseAction;

        public RelayCommand SaveLicenseAction
        {
            get
            {
                return _SaveLicenseAction ?? (_SaveLicenseAction = new RelayCommand(x => { SaveLicense(); }));
            }
        }

        private void SaveLicense()
        {
            try {
             // The text is stored as entered; it is checked only when LicenseHelper.IsLicenseValid
             // next reads it.
             Settings.Default.PluginLicense = LicenseTxt;
            Settings.Default.Save();
            UIHelper.Instance.ShowMessageBox("License Saved!!");
            } catch (Exception e) {
                UIHelper.Instance.ShowMessageBox("Error saving License" + Environment.NewLine + e.Message);
            }
        }

        private void RemoveOffice()
        {
            // With nothing selected the command does nothing.
            if(SelectedOffice is null)            
                return;

            Offices.Remove(SelectedOffice);
            OnPropertyChanged(String.Empty);
        }
        public OfficeListViewItem SelectedOffice { get; set; }
        public bool IsFileOpen { get
            {
                return !string.IsNullOrEmpty(OpenFileName);
            }  }
        public bool IsConfigLoaded { get
            {
                // True only when a collection exists and holds at least one office.
                return Offices != null && Offices.Count() >= 1 ;
            }
        }
        private void SetAsActive()
        {
            // This is the path UIManagerViewModel.GetConfig loads, and it reloads that path when
            // this window closes.
            Settings.Default.ActiveConfigFile = OpenFileName;
            Settings.Default.Save();
            // The panel now shows the open file as the active one without reloading it.
            IsActiveFileName = true;
            OnPropertyChanged(String.Empty);
        }
        private void OpenActiveFile()
        {
            OpenSelectedFile(Settings.Default.ActiveConfigFile);
        }
        private void OpenFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();                            

            if (openFileDialog.ShowDialog() == true)
            {
                OpenSelectedFile(openFileDialog.FileName);                
            }
        }
        private void OpenSelectedFile(string fileName)
        {
            try
            {
                if (Offices == null)
                    Offices = new ObservableCollection<OfficeListViewItem>();

                // The list is cleared before loading, so if Load throws, the list stays empty
                // while OpenFileName keeps its old value and the error is shown.
                Offices.Clear();
                var officeSettings = SettingsHelper.Load(fileName);                              
                OpenFileName = fileName;
                foreach (var officeModel in officeSettings.OfficeList)
                {
                    Offices.Add(new OfficeListViewItem()
                    {
                        DataContext = new OfficeListViewItemViewModel() { Office = officeModel }
                    });
                }
                // Uses exact string equality, so a different path spelling of the same file is not
                // recognised as active.
                IsActiveFileName = Settings.Default.ActiveConfigFile == fileName;
                OnPropertyChanged(String.Empty);
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowMessageBox("Error loading " + fileName + ": " + ex.Message);
            }
        }
        /// <summary>
        /// A plain auto-property with no notification; it relies on the empty-name
        /// OnPropertyChanged calls made after it is set.
        /// </summary>
        public bool IsActiveFileName { get; set; }
        /// <summary>
        /// Hidden, not Collapsed, so the indicator keeps its layout space when it is not shown.
        /// </summary>
        public object IsActiveFileNameStatus { get { return IsActiveFileName ? Visibility.Visible : Visibility.Hidden; } }
        public bool IsActiveSet { get { return !string.IsNullOrEmpty(Settings.Default.ActiveConfigFile); } }

        public ConfigurationPanelViewModel(){
            LicenseTxt = Settings.Default.PluginLicense;
            // The active file is read again from disk rather than copied from
            // Instance.OfficeSettings, so the panel shows the file's current contents.
            if (Instance.OfficeSettings != null && IsActiveSet)
            {
                OpenActiveFile();
            }
        }
    }
}
