using Common.Services;

namespace App2700.Commands
{
    /// <summary>
    /// Marks the command that pulls the meter's stored log (GETLOG), so that DataManager can tell its replies apart.
    /// </summary>
    public interface IOfflineRetrievalCommand : ICommand
    {
    }
}
