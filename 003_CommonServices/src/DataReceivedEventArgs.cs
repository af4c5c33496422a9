/*
 * Event arguments carrying one received text message, set at construction and exposed read-only.
 */
using System;

namespace Common.Services
{
    public class DataReceivedEventArgs : EventArgs
    {
        string receivedData;

        public DataReceivedEventArgs(string data)
        {
            this.receivedData = data;
        }

        public string ReceivedData
        {
            get
            {
                return this.receivedData;
            }
        }

    }
}
