namespace Galrarel5Plugin.UI.ViewModels
{
    using System;

    /// <summary>
    /// Holds the replay of a replay video window, and releases it when the window closes.
    /// </summary>
    public class ReplayVideoWindowViewModel : IDisposable
    {
        public ReplayVideoWindowViewModel(ReplayVideoViewModel replayVideoViewModel)
        {
            ReplayVideoViewModel = replayVideoViewModel;
        }

        public ReplayVideoViewModel ReplayVideoViewModel { get; private set; }

        public void Dispose()
        {
            ReplayVideoViewModel.Dispose();
        }
    }
}
