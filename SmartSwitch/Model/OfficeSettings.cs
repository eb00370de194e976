/*
 * Root settings XML element; Office entries sit under OfficeList, which stays null when absent.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace SmartSwitch.Model
{
    [System.Serializable, XmlRoot(ElementName = "OfficeSettings")]
    public class OfficeSettings
    {
        [XmlArray("OfficeList")]
        public List<Office> OfficeList { get; set; }  
    }
}
