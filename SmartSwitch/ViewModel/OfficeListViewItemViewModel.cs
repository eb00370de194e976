/*
 * Wraps one Office model for editing as a list item. Each property reads and writes straight
 * through to the wrapped Office and raises change notification, so edits land in the same object
 * that ConfigurationPanelViewModel later collects and saves. Switching MenuType clears the field
 * the other menu type uses. Two commands open file dialogs to pick the menu image and the
 * watermark image.
 */
using SmartSwitch.Controls;
using SmartSwitch.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using Travelport.MvvmHelper;
using Travelport.MvvmHelper.ViewModels;
using Travelport.Smartpoint.Helpers.UI;
using Microsoft.Win32;
using Travelport.Smartpoint.Helpers.Core;
using SmartSwitch.Helpers;
using Plugin.Licensing.Helpers;

namespace SmartSwitch.ViewModel
{
    public class OfficeListViewItemViewModel: ViewModelBase
    {
        /// <summary>
        /// Must be set before any property is read, because every getter dereferences it; the
        /// setters change this instance in place.
        /// </summary>
        public Office Office { get; set; }        

        public string Name
        {
            get => Office.Name;
            set
            {
                Office.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string MenuSource
        {
            get => Office.MenuSource;
            set
            {
                Office.MenuSource = value;
                OnPropertyChanged(nameof(MenuSource));
            }
        }


        public string MenuText
        {
            get => Office.MenuText;
            set
            {
                Office.MenuText = value;
                OnPropertyChanged(nameof(MenuText));
            }
        }

        public string MenuType
        {
            get => Office.MenuType;
            set
            {
                Office.MenuType = value;
                // Choosing Text clears MenuSource; any other value, including Image or a string
                // that matches neither type, clears MenuText. The clear goes through the other
                // property's setter, so that property notifies as well.
                if (value == References.MenuTypes.Text.ToString())
                {
                    MenuSource = String.Empty ;
                }
                else { 
                    MenuText = String.Empty;
                }
                // An empty property name tells bindings to re-read every property, which refreshes
                // IsTextType and IsImageType; those two have no notification of their own.
                OnPropertyChanged(String.Empty);
            }
        }
        public int MenuWidth
        {
            get => Office.MenuWidth;
            set
            {
                Office.MenuWidth = value;
                OnPropertyChanged(nameof(MenuWidth));
            }
        }

        public string PCC
        {
            get => Office.PCC;
            set
            {
                Office.PCC = value;
                OnPropertyChanged(nameof(PCC));
            }
        }

        public string WatermarkSource
        {
            get => Office.WatermarkSource;
            set
            {
                Office.WatermarkSource = value;
                OnPropertyChanged(nameof(WatermarkSource));
            }
        }

        public string WatermarkHAlign
        {
            get => Office.WatermarkHAlign;
            set
            {
                Office.WatermarkHAlign = value;
                OnPropertyChanged(nameof(WatermarkHAlign));
            }
        }
        public string WatermarkVAlign
        {
            get => Office.WatermarkVAlign;
            set
            {
                Office.WatermarkVAlign = value;
                OnPropertyChanged(nameof(WatermarkVAlign));
            }
        }
        public string WatermarkMargin
        {
            get => Office.WatermarkMargin;
            set
            {
                Office.WatermarkMargin = value;
                OnPropertyChanged(nameof(WatermarkMargin));
            }
        }
        /// <summary>
        /// The options come from the References.MenuTypes enum names, so a picked value matches the
        /// comparisons in MenuType, IsTextType and IsImageType.
        /// </summary>
        public List<string> MenuTypes { get; set; } = new List<string>() { References.MenuTypes.Image.ToString(), References.MenuTypes.Text.ToString() };


        public int MenuHeight
        {
            get => Office.MenuHeight;
            set
            {
                Office.MenuHeight = value;
                OnPropertyChanged(nameof(MenuHeight));
            }
        }

        private RelayCommand _SelectImageAction { get; set; }
        public RelayCommand SelectImageAction
        {
            get
            {
                // The command is created on the first read and the same instance is returned on
                // every later read.
                return _SelectImageAction ?? (_SelectImageAction = new RelayCommand(x => { OpenImageDialog(); }));
            }
        }


        private void OpenImageDialog()
        {
            // The dialog opens on the current image path so the user starts from the existing
            // choice.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                FileName = Office.MenuSource
            };

            // Only a confirmed choice replaces the path; cancelling leaves MenuSource unchanged.
            if (openFileDialog.ShowDialog() == true)
            {
                Office.MenuSource = openFileDialog.FileName;
                // Office is written directly, bypassing the MenuSource setter, so the change is
                // raised here by hand.
                OnPropertyChanged(nameof(MenuSource));                
            }
        }

        private RelayCommand _SelectWatermarkAction { get; set; }
        public RelayCommand SelectWatermarkAction
        {
            get
            {
                return _SelectWatermarkAction ?? (_SelectWatermarkAction = new RelayCommand(x => { OpenWatermarkDialog(); }));
            }
        }
        /// <summary>
        /// IsTextType and IsImageType are both false when MenuType matches neither enum name, for
        /// example when it is null.
        /// </summary>
        public bool IsTextType {
            get {
                if (MenuType == References.MenuTypes.Text.ToString()){
                    return true;
                }
                return false;
            }
        }
        public bool IsImageType {
            get {
                if (MenuType == References.MenuTypes.Image.ToString())
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Works like OpenImageDialog, but for WatermarkSource.
        /// </summary>
        private void OpenWatermarkDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                FileName = Office.WatermarkSource
            };

            if (openFileDialog.ShowDialog() == true)
            {
                Office.WatermarkSource = openFileDialog.FileName;
                OnPropertyChanged(nameof(WatermarkSource));
            }
        }
    }
}
