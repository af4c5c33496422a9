using Common.Services;

namespace App2700.Commands
{
    /// <summary>
    /// Marks the command that starts live readings (GETMEAS), so that DataManager can tell its replies apart.
    /// </summary>
    public interface IOnlineRetrievalCommand : ICommand
    {
    }
}
