using Common.Services;

namespace App2700.Commands
{
    /// <summary>
    /// Marks the command that asks the meter who it is (SYSTEM), so that DataManager can tell its replies apart.
    /// </summary>
    public interface ISystemInfoRetrievalCommand : ICommand
    {
    }
}
