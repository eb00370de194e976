// Plain stand-in for the terminal host's helpers: there is no host connection, so commands and
// messages are written to standard output. Only what the plug-in uses.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Travelport.Smartpoint.Controls.Pnr;
using Travelport.Smartpoint.Helpers.UI;

namespace Travelport.Smartpoint.Helpers.Core
{
    public class CoreHelperEventArgs : EventArgs
    {
    }

    public class CoreHelper
    {
        public static CoreHelper Instance { get; } = new CoreHelper();

        public event EventHandler<CoreHelperEventArgs> OnSmartpointReady;
        public event EventHandler<CoreHelperEventArgs> OnUserSignedOn;
        public event EventHandler<CoreHelperEventArgs> OnUserSignedOff;

        internal void SmartpointReady()
        {
            OnSmartpointReady?.Invoke(this, new CoreHelperEventArgs());
        }

        public void SendHostCommand(string command, TEControl control, bool display)
        {
            Console.WriteLine(command);
        }
    }
}

namespace Travelport.Smartpoint.Helpers.UI
{
    public class UIHelper
    {
        public static UIHelper Instance { get; } = new UIHelper();

        public TEControl CurrentTEControl { get; set; } = new TEControl();
        public SmartTerminalWindow CurrentSmartTerminalWindow { get; } = new SmartTerminalWindow();

        public void ShowMessageBox(string message)
        {
            Console.WriteLine(message);
        }

        public void ShowPopupTemporaly(string message, int milliseconds)
        {
            Console.WriteLine(message);
        }

        public Window CreateNewSmartpointWindow(string name)
        {
            return new Window();
        }
    }

    public class SmartTerminalWindow
    {
        public ObservableCollection<object> HeaderToolbar { get; } = new ObservableCollection<object>();
    }

    public class TEControl
    {
        public TEConnection Connection { get; } = new TEConnection();
    }

    public class TEConnection
    {
        public HostUserSettings HostUserSettings { get; } = new HostUserSettings();
    }

    public class HostUserSettings
    {
        public HostSession CurrentSession { get; set; }
        public bool IsCurrentSessionNull => CurrentSession == null;
        public string CurrentPcc { get; set; }
    }

    public class HostSession
    {
        public HostArea ActiveArea { get; set; } = new HostArea();
    }

    public class HostArea
    {
        public string SignOnIdentifier { get; set; }
    }
}

namespace Travelport.Smartpoint.Helpers.PNR
{
    public class BookingFileDisplayedEventArgs : EventArgs
    {
    }

    public class PnrHelper
    {
        public static PnrHelper Instance { get; } = new PnrHelper();

        public event EventHandler<BookingFileDisplayedEventArgs> OnBookingFileDisplaying;
        public PnrViewerControl CurrentPnrViewerControl { get; } = new PnrViewerControl();
    }
}
