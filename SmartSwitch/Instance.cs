/*
 * Static slots shared across view models: the loaded office settings and the watermark grid.
 */
using SmartSwitch.Model;
using System.Windows.Controls;
namespace SmartSwitch
{
    public static class Instance
    {
        public static OfficeSettings OfficeSettings { get; set; }
        public static Grid ImageGrid { get; set; }
    }
}
