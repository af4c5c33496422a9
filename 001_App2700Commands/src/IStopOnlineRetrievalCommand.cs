using Common.Services;

namespace App2700.Commands
{
    /// <summary>
    /// Marks the command that ends live readings (STOPMEAS), so that DataManager can tell its replies apart.
    /// </summary>
    public interface IStopOnlineRetrievalCommand : ICommand
    {
    }
}
