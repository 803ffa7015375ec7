using System.Windows.Input;

namespace Galrarel5Plugin.Interfaces
{
    /// <summary>
    /// PTZ commands of the live video: MoveCommand takes a PtzHoverRegion, ZoomCommand a mouse
    /// wheel delta.
    /// </summary>
    public interface ILiveVideoCameraCommands
    {
        ICommand MoveCommand { get; }
        ICommand StopMovingCommand { get; }
        ICommand ZoomCommand { get; }
    }
}
