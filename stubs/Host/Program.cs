// Plain stand-in for the terminal host's start: shows the header toolbar and the booking viewer in
// one window, loads the plug-in and tells it when the window is ready.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Travelport.Smartpoint.Common;
using Travelport.Smartpoint.Helpers.Core;
using Travelport.Smartpoint.Helpers.PNR;
using Travelport.Smartpoint.Helpers.UI;

namespace Travelport.Smartpoint
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the plug-in DLL's path, then optionally a sign-on id and a PCC for the current
        /// session; without them there is no session.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length > 2)
            {
                var settings = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings;
                settings.CurrentSession = new HostSession();
                settings.CurrentSession.ActiveArea.SignOnIdentifier = args[1];
                settings.CurrentPcc = args[2];
            }
            var application = new Application();
            application.Resources["TerminalWindowHeaderButtonStw"] = new Style(typeof(Button));

            var viewer = PnrHelper.Instance.CurrentPnrViewerControl.PnrViewerControlContainer;
            viewer.Content = new Grid();
            var toolbar = new ItemsControl { ItemsSource = UIHelper.Instance.CurrentSmartTerminalWindow.HeaderToolbar };
            DockPanel.SetDock(toolbar, Dock.Top);
            var panel = new DockPanel();
            panel.Children.Add(toolbar);
            panel.Children.Add(viewer);
            var window = new Window { Title = "Terminal", Content = panel };
            window.Loaded += (sender, e) => CoreHelper.Instance.SmartpointReady();

            foreach (var type in Assembly.LoadFrom(args[0]).GetTypes().Where(x => typeof(HostPlugin).IsAssignableFrom(x) && x.IsDefined(typeof(SmartPointPluginAttribute))))
            {
                ((HostPlugin)Activator.CreateInstance(type)).Execute();
            }
            application.Run(window);
        }
    }
}
