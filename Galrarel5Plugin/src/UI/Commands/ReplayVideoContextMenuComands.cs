using Galrarel5Plugin.UI.ViewModels;

namespace Galrarel5Plugin.UI.Commands
{
    /// <summary>
    /// Commands of the replay video's context menu; the replay video has none yet.
    /// </summary>
    public class ReplayVideoContextMenuComands
    {
        public ReplayVideoContextMenuComands(VideoControlViewModel viewModel)
        {
        }
    }
}
