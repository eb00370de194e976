/*
 * Code-behind for the configuration window; InitializeComponent loads its XAML layout.
 */
using System.Windows.Controls;
namespace SmartSwitch.Views
{
    public partial class ConfigurationPanelView : UserControl
    {
        public ConfigurationPanelView()
        {
            InitializeComponent();
        }
    }
}
