// Plain stand-in for the terminal host's controls: only what the plug-in uses.
using System.Windows.Controls;

namespace Travelport.Smartpoint.Controls
{
    public class SmartTerminalWindowHeaderButton : Button
    {
        public object ButtonContentDefault
        {
            get { return Content; }
            set { Content = value; }
        }

        public object ButtonContentHover { get; set; }
    }
}

namespace Travelport.Smartpoint.Controls.Pnr
{
    public class PnrViewerControl
    {
        public ContentControl PnrViewerControlContainer { get; } = new ContentControl();
    }
}
