/*
 * A response that keeps the raw message text in the inherited receivedData field.
 */
using System.Xml.Serialization;

namespace Common.Services
{
    public class UnknownData : DeviceResponse
    {
        public UnknownData()
        {

        }

        public UnknownData(string message)
        {
            this.receivedData = message;
        }
    }
}
