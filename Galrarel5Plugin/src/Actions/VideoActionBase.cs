/*
 * Common base for video actions: it defines the shared XML element names and dispatches a parsed
 * action document to the concrete type named by its actiontype element. ParseActionType maps the
 * numeric text to a VideoAction value. CreateFromXML then hands the whole document to
 * DisplayVideoClipAction or GotoPresetAction, whose own CreateFromXML overloads hide the one
 * declared here.
 */
using System;
using System.Xml.Linq;

using Galrarel5Plugin.Enums;

namespace Galrarel5Plugin.Actions
{
    public abstract class VideoActionBase
    {
        public const string XML_ActionType = "actiontype";
        public const string XML_Action = "action";

        /// <summary>
        /// Each subclass writes an action root holding an actiontype element that ParseActionType
        /// can map back to its VideoAction value.
        /// </summary>
        public abstract XDocument ToXml();

        public static bool Validate(string actionConfig, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        public static bool Validate(XDocument actionConfig, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Null, an unrecognised type and DisplayLiveVideo all return null, as does a subtype
        /// parser that rejects the document.
        /// </summary>
        public static VideoActionBase CreateFromXML(XDocument actionConfig)
        {
            VideoActionBase action = null;

            VideoAction actionType = ParseActionType(actionConfig);
            switch (actionType)
            {
                case VideoAction.DisplayVideoClip:
                    // Resolves to the derived class's own static overload, which hides this one
                    // via new, so the call does not recurse.
                    action = DisplayVideoClipAction.CreateFromXML(actionConfig);
                    break;
                case VideoAction.GotoPreset:
                    action = GotoPresetAction.CreateFromXML(actionConfig);
                    break;
                case VideoAction.DisplayLiveVideo:
                default:
                    break;
            }
            return action;
        }

        public static VideoActionBase CreateFromXML(string actionConfig)
        {
            VideoActionBase action = null;
            if (!string.IsNullOrEmpty(actionConfig))
            {
                action = CreateFromXML(XDocument.Parse(actionConfig));
            }
            return action;
        }

        /// <summary>
        /// Returns Unknown for a null document, a missing root or actiontype element, non-integer
        /// text, or a number that matches no member.
        /// </summary>
        static VideoAction ParseActionType(XDocument actionConfig)
        {
            var at = VideoAction.Unknown;
            if (actionConfig != null)
            {
                var root = actionConfig.Root;
                if (root != null)
                {
                    var actiontype = root.Element(XML_ActionType);
                    if (actiontype != null)
                    {
                        var intAction = -1;
                        if (int.TryParse(actiontype.Value, out intAction))
                        {
                            foreach (VideoAction va in Enum.GetValues(typeof(VideoAction)))
                            {
                                // Each member's value is cast to short and compared with the
                                // parsed integer, and the first match stops the search.
                                if (intAction == (short)va)
                                {
                                    at = va;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return at;
        }
    }
}
