using System.Windows.Input;

namespace Galrarel5Plugin.Interfaces
{
    /// <summary>
    /// Commands of the live video's context menu: ReplayCommand takes a ReplayOffset.
    /// </summary>
    public interface ILiveVideoContexMenuCommands
    {
        ICommand ReplayCommand { get; }
        ICommand GotoPresetCommand { get; }
    }
}
