/*
 * Checks that video actions written to XML read back through VideoActionBase.CreateFromXML as the
 * same concrete type with the same values, and that incomplete or malformed configurations give
 * null instead of an action. The Action helper wraps the given child elements in an action root,
 * so each case supplies only the elements it needs. The cases cover action types that build
 * nothing, preset ids that are negative, non-numeric or missing, and clips whose retrieval time is
 * missing or unreadable. They also check that absent clip intervals read back as 30 and that
 * intervals of -1 are left out of the written XML.
 */
using System;
using System.Xml.Linq;
using Galrarel5Plugin.Actions;
using Xunit;

namespace Galrarel5Plugin.Tests
{
    public class ActionTests
    {
        /// <summary>
        /// An empty body yields an action element with no children, which the missing-element cases
        /// rely on.
        /// </summary>
        private static XDocument Action(string body)
        {
            return XDocument.Parse("<action>" + body + "</action>");
        }

        [Fact]
        public void DisplayVideoClipConfigurationReadsBackAsTheSameAction()
        {
            var time = new DateTime(2026, 3, 4, 10, 0, 0, DateTimeKind.Utc);

            var xml = new DisplayVideoClipAction(time, 5, 10).ToXml();

            // Assert.IsType fails unless the exact type was built, and it returns the typed action
            // so the following asserts can read its properties.
            var action = Assert.IsType<DisplayVideoClipAction>(VideoActionBase.CreateFromXML(xml));
            Assert.Equal(time, action.RetrievalTime);
            Assert.Equal(5, action.PreEvent);
            Assert.Equal(10, action.PostEvent);
        }

        [Fact]
        public void GotoPresetConfigurationReadsBackAsTheSameAction()
        {
            var xml = GotoPresetAction.GeneratePresetActionXml(7);

            var action = Assert.IsType<GotoPresetAction>(VideoActionBase.CreateFromXML(xml));
            Assert.Equal(7, action.PresetId);
        }

        [Fact]
        public void OnlyClipAndPresetActionTypesBuildAnAction()
        {
            // Each case must give null: type 1, type 99 with a preset id, a non-numeric type, no
            // type element at all, and a null document.
            Assert.Null(VideoActionBase.CreateFromXML(Action("<actiontype>1</actiontype>")));
            Assert.Null(VideoActionBase.CreateFromXML(Action("<actiontype>99</actiontype><presetid>1</presetid>")));
            Assert.Null(VideoActionBase.CreateFromXML(Action("<actiontype>four</actiontype><presetid>1</presetid>")));
            Assert.Null(VideoActionBase.CreateFromXML(Action("<presetid>1</presetid>")));
            // The cast selects the XDocument overload of CreateFromXML so that null can be passed.
            Assert.Null(VideoActionBase.CreateFromXML((XDocument)null));
        }

        [Fact]
        public void GotoPresetNeedsAPresetIdOfZeroOrMore()
        {
            // Zero is the lowest accepted id, so -1 is rejected, along with non-numeric text and a
            // missing element.
            Assert.Null(GotoPresetAction.CreateFromXML(Action("<presetid>-1</presetid>")));
            Assert.Null(GotoPresetAction.CreateFromXML(Action("<presetid>gate</presetid>")));
            Assert.Null(GotoPresetAction.CreateFromXML(Action("")));
            Assert.Equal(0, GotoPresetAction.CreateFromXML(Action("<presetid>0</presetid>")).PresetId);
        }

        [Fact]
        public void DisplayVideoClipNeedsATimeAndDefaultsItsIntervals()
        {
            Assert.Null(DisplayVideoClipAction.CreateFromXML(Action("<preevent>5</preevent>")));
            Assert.Null(DisplayVideoClipAction.CreateFromXML(Action("<retrievaltime>soon</retrievaltime>")));

            // Only the retrieval time is given here, so both intervals fall back to 30.
            var action = DisplayVideoClipAction.CreateFromXML(Action("<retrievaltime>2026-03-04T10:00:00Z</retrievaltime>"));
            Assert.Equal(30, action.PreEvent);
            Assert.Equal(30, action.PostEvent);

            // With -1 for both intervals, the written root must contain neither interval element.
            var withoutIntervals = new DisplayVideoClipAction(DateTime.UtcNow, -1, -1).ToXml().Root;
            Assert.Null(withoutIntervals.Element("preevent"));
            Assert.Null(withoutIntervals.Element("postevent"));
        }
    }
}
