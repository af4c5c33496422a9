using Common.Services;

namespace App2700.Commands
{
    /// <summary>
    /// Marks the command that pulls the last calibration (GETCAL), so that DataManager can tell its replies apart.
    /// </summary>
    public interface ICalibrationRetrievalCommand : ICommand
    {
    }
}
