/*
 * Reads and writes an OfficeSettings object graph as XML through XmlSerializer, so Load and Save
 * share one file format, set by the element names declared on the model types.
 */
using System.IO;
using System.Xml.Serialization;
using SmartSwitch.Model;

namespace SmartSwitch.Helpers
{
    public static class SettingsHelper
    {
        public static OfficeSettings Load(string fileName)
        {
            XmlSerializer xs = new XmlSerializer(typeof(OfficeSettings));
            // A missing or unreadable file throws from the reader's constructor, and Load does not
            // catch it.
            using (StreamReader reader = new StreamReader(fileName))
            {
                return (OfficeSettings)xs.Deserialize(reader);
            }
        }

        /// <summary>
        /// A file that cannot be written throws to the caller.
        /// </summary>
        public static void Save(string fileName, OfficeSettings settings)
        {
            XmlSerializer xs = new XmlSerializer(typeof(OfficeSettings));
            // StreamWriter replaces any existing file, so a serialization that fails partway can
            // leave it incomplete.
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                xs.Serialize(writer, settings);
            }
        }
    }
}
