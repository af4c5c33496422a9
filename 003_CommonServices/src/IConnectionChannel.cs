/*
 * Contract for a text channel: it opens, closes and sends messages with a configurable prompt and
 * line ending, and raises DataReceived for incoming text and ReadyForNextCommandEvent between
 * commands.
 */
using System;

namespace Common.Services
{
    public delegate void DataReceivedEventHandler(DataReceivedEventArgs e);

    public interface ICommunicationChannel
    {
        string Prompt
        {
            get;
            set;
        }

        string NewLine
        {
            get;
            set;
        }

        void SendMessage(string message);

        void Open();

        void CloseChannel();

        event DataReceivedEventHandler DataReceived;

        event EventHandler ReadyForNextCommandEvent;        
    }

}
