/*
 * Chooses the playback strategy for a view model from the camera model's display mode and passes
 * both the model and the view model to the strategy's constructor. A mode outside the listed cases
 * gives a null result.
 */
using Galrarel5Plugin.Enums;
using Galrarel5Plugin.Models;
using Galrarel5Plugin.UI.ViewModels.VideoStrategies;

namespace Galrarel5Plugin.UI.ViewModels.VideoStrategies
{
    /// <summary>
    /// Final class which creates the Strategy Class of VideoControlViewModel.
    /// '.Live .Configuration -> LiveVideoStrategy
    /// '.Recorded -> ReplayVideoStrategy
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// The strategy constructors read viewModel.APIWrapper, so the view model must have its
        /// wrapper set before this is called.
        /// </summary>
        public static VideoStrategyBase Create(CameraModel model, VideoControlViewModel viewModel)
        {
            VideoStrategyBase vStrategy = null;    
                            
            switch (model.Mode)
            {
                case DisplayMode.LiveVideo:
                case DisplayMode.Configuration:
                    vStrategy = new LiveVideoStrategy(model, viewModel);
                    break;
                case DisplayMode.ReplayRecordedVideo:
                case DisplayMode.RecordedVideoClip:
                case DisplayMode.RecordedVideo:
                    vStrategy = new ReplayVideoStrategy(model, viewModel);
                    break;
            }

            // Stays null for a DisplayMode value that is not one of the five cases.
            return vStrategy;
        }
    }
}
