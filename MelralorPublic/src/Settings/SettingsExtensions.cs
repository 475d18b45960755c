/*
 * Makes a deep copy of a ContainerSettings by round-tripping it through XML in memory: the object
 * is serialized as UTF-8 into a MemoryStream, the bytes are copied out, and a second serializer
 * reads them back into a new, independent object graph. The copy then gets the same normalization
 * SettingsCache applies, so a returned copy never has a null VirtualSubContainers or a null array
 * inside it.
 */
using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Melralor.Public.Settings
{
    public static class SettingsExtensions
    {
        public static ContainerSettings Clone(this ContainerSettings input)
        {
            Stream newMemoryStream = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(typeof(ContainerSettings));
            byte[] outputBytes = null;
            using (TextWriter textWriter = new StreamWriter(newMemoryStream, Encoding.UTF8))
            {
                ser.Serialize(textWriter, input);
                // This copy has to happen inside the using block, because disposing the
                // StreamWriter also closes the MemoryStream; the serialized length is taken from
                // the stream position after writing.
                outputBytes = new byte[newMemoryStream.Position];
                newMemoryStream.Seek(0, SeekOrigin.Begin);
                newMemoryStream.Read(outputBytes, 0, (int)newMemoryStream.Length);
            }
            newMemoryStream = new MemoryStream(outputBytes);
            using (TextReader textReader = new StreamReader(newMemoryStream, Encoding.UTF8))
            {
                ser = new XmlSerializer(typeof(ContainerSettings));

                var objRead = ser.Deserialize(textReader);

                if (objRead is ContainerSettings)
                {
                    var containerSettings =  objRead as ContainerSettings;
                    if (containerSettings != null && containerSettings.VirtualSubContainers == null)
                    {
                        containerSettings.VirtualSubContainers = new VirtualSubContainers();
                    }
                    if (containerSettings != null && containerSettings.VirtualSubContainers != null && containerSettings.VirtualSubContainers.ContainerSettings == null)
                    {
                        containerSettings.VirtualSubContainers.ContainerSettings = new ContainerSettings[0];
                    }

                    return containerSettings;
                }
            }
            // Reached only when deserialization yields something other than a ContainerSettings.
            return null;
        }
    }
}
