using System.Windows.Controls;
namespace SmartSwitch.Controls
{
    /// <summary>
    /// Row view of one office; its DataContext is an OfficeListViewItemViewModel.
    /// </summary>
    public partial class OfficeListViewItem : UserControl
    {
        public OfficeListViewItem()
        {
            InitializeComponent();
        }
    }
}
