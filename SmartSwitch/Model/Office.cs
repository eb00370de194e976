/*
 * Describes one office entry in the XML settings, with each string property mapped to a named
 * element. XmlSerializer runs the constructor and the property initializers before it reads
 * elements, so the centered alignment, zero margin, width 80 and height 20 remain whenever the
 * matching element is absent. LogoImage is excluded from serialization and is built on demand from
 * MenuSource.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using System.Xml.Serialization;

namespace SmartSwitch.Model
{
    [XmlRoot(ElementName = "Office")]
    public class Office
    {
        [XmlElement(ElementName = "PCC")]
        public string PCC { get; set; }

        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "MenuType")]
        public string MenuType { get; set; }

        [XmlElement(ElementName = "MenuText")]
        public string MenuText { get; set; }

        [XmlElement(ElementName = "MenuSource")]
        public string MenuSource { get; set; }

        [XmlElement(ElementName = "WatermarkSource")]
        public string WatermarkSource { get; set; }

        [XmlElement(ElementName = "WatermarkHAlign")]
        public string WatermarkHAlign { get; set; }

        [XmlElement(ElementName = "WatermarkVAlign")]
        public string WatermarkVAlign { get; set; }

        [XmlElement(ElementName = "WatermarkMargin")]
        public string WatermarkMargin { get; set; }

        /// <summary>
        /// Each read creates a new Image, and MenuSource must be an absolute URI. Any exception
        /// raised while building it, such as one from a null or relative MenuSource, makes the
        /// getter return null instead.
        /// </summary>
        [XmlIgnore]
        public Image LogoImage
        {
            get
            {
                try
                {
                    return new Image
                    {
                        Source = new BitmapImage(new Uri(MenuSource, UriKind.Absolute)),
                        SnapsToDevicePixels = true
                    };
                }
                catch
                {
                    return null;
                }
            }
        }

        [XmlElement(ElementName = "MenuWidth")]
        public int MenuWidth { get; set; } = 80;

        [XmlElement(ElementName = "MenuHeight")]
        public int MenuHeight { get; set; } = 20;

        public Office()
        {
            WatermarkHAlign = "Center";
            WatermarkVAlign = "Center";
            // The margin is kept as a comma-separated string of four values, not as a typed
            // thickness.
            WatermarkMargin = "0,0,0,0";
        }
    }
}
