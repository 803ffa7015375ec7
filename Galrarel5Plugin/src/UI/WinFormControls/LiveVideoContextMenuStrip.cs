/*
 * Builds the right-click menu for a live camera picture: a replay submenu with one entry per
 * offset the camera yields, plus a preset entry only when pan/tilt or zoom is enabled. Each click
 * goes to the matching command in the supplied command set, which runs only after its CanExecute
 * agrees.
 */
using System.Windows.Forms;
using Galrarel5Plugin.Interfaces;
using Galrarel5Plugin.Models;
using Galrarel5Plugin.Properties;
using System.Collections.Generic;

namespace Galrarel5Plugin.UI.WinFormControls
{
    public class LiveVideoContextMenuStrip : ContextMenuStrip
    {
        private ILiveVideoContexMenuCommands _commands;
        private CameraModel _camera;

        public LiveVideoContextMenuStrip(ILiveVideoContexMenuCommands commands, CameraModel camera)
        {
            _commands = commands;
            IsPtEnabled = camera.IsPTEnabled;
            IsZEnabled = camera.IsZEnabled;
            // Must be set before CreateReplayMenu, which enumerates offsets from this camera; a
            // null camera already fails at the IsPTEnabled read above.
            _camera = camera;

            // Replay is added first, so it sits above the preset entry.
            CreateReplayMenu();
            CreatePresetMenu(IsPtEnabled, IsZEnabled);
        }

        public bool IsPtEnabled { get; private set; }
        public bool IsZEnabled { get; private set; }

        private void CreatePresetMenu(bool ptEnabled, bool zEnabled)
        {
            if (ptEnabled || zEnabled)
                CreateSelectPresetsSubMenu();
        }

        private void CreateReplayMenu()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(Resources.ContextMenuReplay);
            List<ReplayOffset> offsets = ReplayOffset.Enumerate(_camera);

            foreach (ReplayOffset offset in offsets)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(offset.Label);
                // The Tag carries the offset so the shared click handler knows which one was
                // picked.
                menuItem.Tag = offset;
                menuItem.Click += ReplayMenuItemClick;
                menu.DropDownItems.Add(menuItem);
            }
            Items.Add(menu);
        }

        private void CreateSelectPresetsSubMenu()
        {
            ToolStripMenuItem subMenu = new ToolStripMenuItem(Resources.ContextMenuSelectPresetSubMenu);

            // The click is handled on the submenu item itself, which gets no drop-down entries.
            subMenu.Click += ToolStripGotoPresetMenuItemClick;
            Items.Add(subMenu);
        }

        private void ToolStripGotoPresetMenuItemClick(object sender, System.EventArgs e) 
        {
            // With no commands or a refused command, the click does nothing.
            if(_commands != null && 
               _commands.GotoPresetCommand.CanExecute(null))
            {
                _commands.GotoPresetCommand.Execute(null);
            }
        }

        private void ReplayMenuItemClick(object sender, System.EventArgs e)
        {
            var item = ((ReplayOffset)((ToolStripMenuItem)sender).Tag);

            if (_commands != null &&
                _commands.ReplayCommand.CanExecute(item))
            {
                _commands.ReplayCommand.Execute(item);
            }
            else
            {
                // Unlike the preset entry, a refused replay is reported to the user.
                MessageBox.Show(Resources.NoReplayVideoFoundToPlayMessage);
            }
        }        
    }
}
