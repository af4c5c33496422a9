/*
 * Pairs a command's outgoing text with the parsing of its reply into a DeviceResponse.
 */
namespace Common.Services
{
    public interface ICommand
    {
        string GetCommandString();

        DeviceResponse ParseResponse(string message);
    }

}
