/*
 * Builds the list of replay offsets offered for a camera from an embedded XML resource. Enumerate
 * parses the resource, and each offset element under the expected root becomes a ReplayOffset
 * whose seconds come from an attribute and whose label is the element text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using Galrarel5Plugin.Properties;

namespace Galrarel5Plugin.Models
{
    public class ReplayOffset
    {
        private const string XML_Root = "replayoffsets";
        private const string XML_Offset = "offset";
        private const string XML_Seconds = "seconds";

        public ReplayOffset(Int32 offset, String label, CameraModel camera)
        {
                Offset = offset;
                Label = label;
                Camera = camera;
        }

        public ReplayOffset(XElement offsetElement, CameraModel camera)
            : this(0, "Now", camera)
        {
            // An element with any other name keeps the defaults 0 and "Now". A missing or
            // non-numeric seconds attribute gives 0; for example, an offset element with seconds
            // "x" and text "Start" yields Offset 0 and Label "Start".
            if (offsetElement != null && offsetElement.Name == XML_Offset)
            {
                XAttribute offset = offsetElement.Attribute(XML_Seconds);

                int seconds = 0;
                if (offset != null)
                {
                    Int32.TryParse(offset.Value, out seconds);
                }

                Label = offsetElement.Value;
                Offset = seconds;
            }
        }

        public Int32 Offset { get; private set; }

        public String Label { get; private set; }

        public CameraModel Camera { get; private set; }

        public static List<ReplayOffset> Enumerate(CameraModel camera)
        {
            // XDocument.Parse throws on malformed resource text. A root with another name gives an
            // empty list.
            var offsetsDoc = XDocument.Parse(Resources.ReplayOffsets);
            var offsets = new List<ReplayOffset>();
            if (offsetsDoc.Root != null)
            {
                if (offsetsDoc.Root.Name == XML_Root)
                {
                    offsets.AddRange(offsetsDoc.Root.Elements(XML_Offset).Select(item => new ReplayOffset(item, camera)));
                }
            }

            return offsets;
        }
    }

}
