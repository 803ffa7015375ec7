/*
 * Represents a command to move a camera to a numbered preset, and converts it to and from action
 * XML holding the actiontype and presetid. Instances come only from the XML parser or
 * GeneratePresetActionXml, because the constructor is private.
 */
using System.Xml.Linq;

using Galrarel5Plugin.Enums;

namespace Galrarel5Plugin.Actions
{
    public class GotoPresetAction : VideoActionBase
    {
        private const string XML_PresetId = "presetid";
        /// <summary>
        /// The constructor always overwrites this -1. Being public and writable, it can still be
        /// changed by callers after parsing.
        /// </summary>
        public int PresetId = -1;

        private GotoPresetAction(int presetId)
        {
            PresetId = presetId;
        }

        /// <summary>
        /// Generate XML that describes moving the camera to this preset.
        /// </summary>
        public override XDocument ToXml()
        {
            var actionConfigXml = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                new XElement(XML_Action,
                    new XElement(XML_ActionType, (short)VideoAction.GotoPreset),
                    new XElement(XML_PresetId, PresetId))
                );
            return actionConfigXml;
        }

        public static GotoPresetAction CreateFromXML(string actionConfig)
        {
            GotoPresetAction action = null;
            if (!string.IsNullOrEmpty(actionConfig))
            {
                // XDocument.Parse throws on malformed text; only null or empty strings give a null
                // result without parsing.
                action = CreateFromXML(XDocument.Parse(actionConfig));
            }
            return action;
        }

        /// <summary>
        /// Returns null when presetid is missing, negative or not an integer.
        /// </summary>
        public static new GotoPresetAction CreateFromXML(XDocument actionConfig)
        {
            GotoPresetAction action = null;
            if (actionConfig != null)
            {
                var root = actionConfig.Root;
                if (root != null)
                {
                    var presetid = root.Element(XML_PresetId);
                    if (presetid != null)
                    {
                        string presetidstring = presetid.Value;
                        int presetidint = -1;
                        if (int.TryParse(presetidstring, out presetidint) && presetidint > -1)
                        {
                            action = new GotoPresetAction(presetidint);
                        }
                    }
                }
            }
            return action;
        }

        /// <summary>
        /// No range check happens here, so a negative id produces XML that CreateFromXML later
        /// rejects with null; for example, 3 writes presetid 3 and round-trips, while -2 does not.
        /// </summary>
        public static XDocument GeneratePresetActionXml(int presetId)
        {
            var action = new GotoPresetAction(presetId);
            return action.ToXml();
        }
    }
}
