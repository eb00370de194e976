using System;
using System.IO;
using System.Xml.Serialization;
using SmartSwitch.Model;

namespace SmartSwitch.Helpers
{
    public static class SettingsHelper
    {
        /// <summary>
        /// A missing file or XML that does not match OfficeSettings throws to the caller.
        /// </summary>
        public static OfficeSettings Load(string fileName)
        {
            XmlSerializer xs = new XmlSerializer(typeof(OfficeSettings));
            StreamReader reader = new StreamReader(fileName);

            OfficeSettings result = (OfficeSettings)xs.Deserialize(reader);
            reader.Close();
            return result;
        }

        public static void Save(string fileName, OfficeSettings settings)
        {
            // Any failure is caught and ignored, so callers cannot tell whether the file was
            // written.
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(OfficeSettings));
                StreamWriter writer = new StreamWriter(fileName);

                xs.Serialize(writer, settings);
                writer.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
