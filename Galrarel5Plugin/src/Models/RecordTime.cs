using System;
using System.Globalization;
using System.Xml.Linq;

namespace Galrarel5Plugin.Models
{
    /// <summary>
    /// A camera's pre or post record time in seconds, stored in the camera XML under its element
    /// name.
    /// </summary>
    public class RecordTime
    {
        public RecordTime(string xmlName)
        {
            XmlName = xmlName;
        }

        /// <summary>
        /// Reads the number of the named element; a missing element gives 0 and a bad number
        /// throws.
        /// </summary>
        public RecordTime(XElement cameraXml, string xmlName)
            : this(xmlName)
        {
            var element = cameraXml.Element(xmlName);
            if (element != null)
            {
                Value = Convert.ToInt32(element.Value, CultureInfo.InvariantCulture);
            }
        }

        public string XmlName { get; private set; }

        public int Value { get; set; }

        public static explicit operator int(RecordTime recordTime)
        {
            return recordTime.Value;
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
