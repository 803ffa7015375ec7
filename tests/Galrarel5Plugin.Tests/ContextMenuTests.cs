/*
 * Builds LiveVideoContextMenuStrip against a fake command set, then checks which items it shows
 * and what clicking them sends. RecordingCommand allows every execution and logs each parameter it
 * receives, so a test can read which command ran and with what argument. Commands pairs one
 * recorder for replay with one for presets. A camera built with all three flags false gets only
 * the replay entry, and the yard camera, with its second flag set, also gets the preset entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Galrarel5Plugin.Interfaces;
using Galrarel5Plugin.Models;
using Galrarel5Plugin.UI.WinFormControls;
using Xunit;

namespace Galrarel5Plugin.Tests
{
    public class ContextMenuTests
    {
        private class RecordingCommand : ICommand
        {
            public readonly List<object> Executed = new List<object>();

            /// <summary>
            /// Nothing raises this event, so empty accessors are enough to satisfy ICommand.
            /// </summary>
            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                Executed.Add(parameter);
            }
        }

        private class Commands : ILiveVideoContexMenuCommands
        {
            public readonly RecordingCommand Replay = new RecordingCommand();
            public readonly RecordingCommand Preset = new RecordingCommand();

            public ICommand ReplayCommand => Replay;
            public ICommand GotoPresetCommand => Preset;
        }

        [Fact]
        public void ReplayMenuListsTheOffsetsAndAClickReplaysThatOffset()
        {
            var commands = new Commands();
            var menu = new LiveVideoContextMenuStrip(commands, TestSite.Camera("cam-lobby", "ptz-lobby", false, false, false));

            // Assert.Single checks that there is exactly one top-level item and returns it for the
            // checks that follow.
            var replay = (ToolStripMenuItem)Assert.Single(menu.Items);
            Assert.Equal("Play Replay", replay.Text);
            // Eleven replay offsets, from "Last 30 Seconds" at index 0 through "Last 40 Minutes"
            // at index 10.
            Assert.Equal(11, replay.DropDownItems.Count);
            Assert.Equal("Last 30 Seconds", replay.DropDownItems[0].Text);
            Assert.Equal("Last 40 Minutes", replay.DropDownItems[10].Text);

            // Clicking the second entry must send a ReplayOffset of -60, which is a negative
            // number of seconds back from now.
            replay.DropDownItems[1].PerformClick();

            var offset = Assert.IsType<ReplayOffset>(Assert.Single(commands.Replay.Executed));
            Assert.Equal(-60, offset.Offset);
            // A replay click must not reach the preset command.
            Assert.Empty(commands.Preset.Executed);
        }

        [Fact]
        public void APtzCameraGetsThePresetEntryAndAClickOpensThePresets()
        {
            var commands = new Commands();
            var menu = new LiveVideoContextMenuStrip(commands, TestSite.Camera("cam-yard", "ptz-yard", false, true, false));

            // The preset entry comes after the replay entry, making two items.
            Assert.Equal(2, menu.Items.Count);
            var preset = menu.Items.Cast<ToolStripItem>().Last();
            Assert.Equal("Select Preset", preset.Text);

            preset.PerformClick();

            // Only the number of calls is checked here, not the parameter the preset command
            // receives.
            Assert.Single(commands.Preset.Executed);
            Assert.Empty(commands.Replay.Executed);
        }
    }
}
