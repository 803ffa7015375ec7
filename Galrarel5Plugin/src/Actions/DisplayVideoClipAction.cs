/*
 * Represents a request to show a recorded clip around a retrieval time, and converts it to and
 * from an action XML document. The time is kept in UTC. The seconds before and after it default to
 * 30 each. ToXml writes the actiontype, the time and the two intervals, and CreateFromXML reads
 * them back, returning null unless a parseable retrieval time is present.
 * VideoActionBase.CreateFromXML reaches the XDocument overload when the actiontype is
 * DisplayVideoClip.
 */
using System;
using System.Xml.Linq;

using Galrarel5Plugin.Enums;

namespace Galrarel5Plugin.Actions
{
    public class DisplayVideoClipAction : VideoActionBase
    {
        private const string XML_RETRIEVAL_TIME = "retrievaltime";
        /// <summary>
        /// Used by the shorter constructors and as the fallback when preevent or postevent is
        /// absent from the XML.
        /// </summary>
        private const int ClipDefaultIntervalTime = 30; // in seconds
        DateTime _RetrievalTime;

        /// <summary>
        /// Uses the current local time, which the RetrievalTime setter converts to UTC.
        /// </summary>
        public DisplayVideoClipAction() : this(DateTime.Now)
        {
            // default values
        }
        public DisplayVideoClipAction(DateTime retrievalTime) : this(retrievalTime, ClipDefaultIntervalTime, ClipDefaultIntervalTime)
        {
            // default values for intervals
        }
        public DisplayVideoClipAction(DateTime retrievalTime, int preevent, int postevent)
        {
            RetrievalTime = retrievalTime;
            PreEvent = preevent;
            PostEvent = postevent;
        }
        public DateTime RetrievalTime
        {
            get
            {
                return _RetrievalTime;
            }
            set
            {
                // Every assigned time is stored as UTC; a Local or Unspecified value is treated as
                // local time, so the stored value and the serialized text always refer to UTC.
                _RetrievalTime = value.ToUniversalTime();
            }
        }
        public int PreEvent { get; set; }
        public int PostEvent { get; set; }

        public override XDocument ToXml()
        {
            XElement[] optionalElements = null;
            // Both intervals are written together when either one is zero or more, so preevent -1
            // with postevent 10 still emits preevent -1. When both are negative the array stays
            // null, XElement ignores null content, and only actiontype and retrievaltime are
            // written.
            if (PreEvent >= 0 || PostEvent >= 0)
            {
                optionalElements = new[]
                {
                    new XElement("preevent", PreEvent),
                    new XElement("postevent", PostEvent)
                };
            }

            var actionConfigXml = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
              new XElement(XML_Action,
                 new XElement(XML_ActionType, (short)VideoAction.DisplayVideoClip),
                 new XElement(XML_RETRIEVAL_TIME, RetrievalTime),
                 optionalElements)
            );

            return actionConfigXml;
        }

        public static DisplayVideoClipAction CreateFromXML(string actionConfig)
        {
            DisplayVideoClipAction action = null;
            if (!string.IsNullOrEmpty(actionConfig))
            {
                action = CreateFromXML(XDocument.Parse(actionConfig));
            }
            return action;
        }

        public static new DisplayVideoClipAction CreateFromXML(XDocument actionConfig)
        {
            DisplayVideoClipAction action = null;
            if (actionConfig != null)
            {
                var root = actionConfig.Root;
                if (root != null)
                {
                    DateTime rettime;
                    int preevent = ClipDefaultIntervalTime;
                    int postevent = ClipDefaultIntervalTime;

                    var retrievaltime = root.Element(XML_RETRIEVAL_TIME);
                    var preeventElement = root.Element("preevent");
                    var posteventElement = root.Element("postevent");

                    if (preeventElement != null)
                    {
                        // On unparseable text TryParse writes 0, so "abc" yields an interval of 0,
                        // not the 30 default; only a missing element keeps 30.
                        int.TryParse(preeventElement.Value, out preevent);
                    }
                    if (posteventElement != null)
                    {
                        int.TryParse(posteventElement.Value, out postevent);
                    }
                    if (retrievaltime != null)
                    {
                        string rettimestring = retrievaltime.Value;
                        // AssumeUniversal treats text without an offset as UTC; the parsed value
                        // comes back as local time, and the constructor's setter converts it back
                        // to UTC.
                        var dtstyle = System.Globalization.DateTimeStyles.AssumeUniversal;
                        if (DateTime.TryParse(rettimestring, null, dtstyle, out rettime))
                        {
                            // A missing or unparseable retrieval time leaves action null even when
                            // both intervals were read.
                            action = new DisplayVideoClipAction(rettime, preevent, postevent);
                        }
                    }
                }
            }
            return action;
        }
    }
}
