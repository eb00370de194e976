/*
 * A WPF MenuItem that also carries an Office reference.
 */
using System.Xml.Serialization;
using System.Windows.Controls;

namespace SmartSwitch.Model
{
    public class OfficeMenuItem : MenuItem
    {
        public Office Office { get; set; }
    }
}
