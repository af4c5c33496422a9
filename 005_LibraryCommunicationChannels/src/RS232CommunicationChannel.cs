/*
 * Carries text over an RS232 serial port, keeping the port settings as strings that Open parses
 * onto one SerialPort. SendMessage opens the port if it is closed, can log the text, clears
 * leftover partial reply data and writes. Replies reach comPort_DataReceived either from the
 * SerialPort event or, under Mono, from a polling thread. The handler splits replies into lines on
 * newLine and raises DataReceived for each line. It also raises ReadyForNextCommandEvent when the
 * prompt text shows up. The buffer field holds an unfinished line and is shared by SendMessage and
 * the handler.
 */
namespace Library.CommunicationChannels
{
    using Common.Services;
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Threading;

    public class RS232CommunicationChannel : ICommunicationChannel
    {
        #region Variable Declaration

        public event DataReceivedEventHandler DataReceived;

        public event EventHandler ReadyForNextCommandEvent;

        private string baudRate = string.Empty;

        private string parity = string.Empty;

        private string stopBits = string.Empty;

        private string dataBits = string.Empty;

        private string portName = string.Empty;

        /// <summary>
        /// One SerialPort serves the channel for its whole life; Open reconfigures and reopens this
        /// same instance.
        /// </summary>
        private SerialPort comPort = new SerialPort();

        /// <summary>
        /// Holds received text of the current line that has not yet been ended by newLine.
        /// </summary>
        private string buffer = string.Empty;

        /// <summary>
        /// While this is empty, prompt detection is off and ReadyForNextCommandEvent is never
        /// raised.
        /// </summary>
        private string prompt = string.Empty;

        /// <summary>
        /// The receive handler splits on this field, so a value set through NewLine changes how
        /// later replies are split.
        /// </summary>
        private string newLine = "\r";

        #endregion Variable Declaration

        #region Constructor

        public RS232CommunicationChannel(string baudRate, string parity, string stopBits, string dataBits, string portName)
        {
            this.baudRate = baudRate;
            this.parity = parity;
            this.stopBits = stopBits;
            this.dataBits = dataBits;
            this.portName = portName;
            comPort.NewLine = newLine;
            comPort.DataReceived += comPort_DataReceived;
        }


        /// <summary>
        /// Parity "0" and stop bits "1" go through Enum.Parse in Open as numeric values, which
        /// gives Parity.None and StopBits.One.
        /// </summary>
        public RS232CommunicationChannel()
        {
            baudRate = GlobalData.BaudRateToUse;
            parity = "0";
            stopBits = "1";
            dataBits = "8";
            portName = GlobalData.CommPortToUse;
            comPort.NewLine = newLine;
            comPort.DataReceived += comPort_DataReceived;
        }

        #endregion Constructor

        #region ICommunicationChannel Members

        public string BaudRate
        {
            get
            {
                return this.baudRate;
            }
            set
            {
                this.baudRate = value;
            }
        }

        public string Parity
        {
            get
            {
                return this.parity;
            }
            set
            {
                this.parity = value;
            }
        }

        public string StopBits
        {
            get
            {
                return this.stopBits;
            }
            set
            {
                this.stopBits = value;
            }
        }

        public string DataBits
        {
            get
            {
                return this.dataBits;
            }
            set
            {
                this.dataBits = value;
            }
        }

        public string PortName
        {
            get
            {
                return this.portName;
            }
            set
            {
                this.portName = value;
            }
        }

        public string Prompt
        {
            get
            {
                return this.prompt;
            }
            set
            {
                this.prompt = value;
            }
        }

        public string NewLine
        {
            get
            {
                return this.newLine;
            }
            set
            {
                this.newLine = value;
            }
        }

        #region ICommunicationChannel Members


        /// <summary>
        /// The port is closed first so that changed settings take effect. A non-numeric baud rate
        /// or data-bit string makes int.Parse throw before the port is opened.
        /// </summary>
        public void Open()
        {
            if (comPort.IsOpen)
            {
                comPort.Close();
            }
            comPort.BaudRate = int.Parse(this.baudRate);
            comPort.DataBits = int.Parse(this.dataBits);
            comPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), this.stopBits);
            comPort.Parity = (Parity)Enum.Parse(typeof(Parity), this.parity);
            comPort.PortName = this.portName;
            comPort.Open();
            // Mono never raises DataReceived on Linux, so there the open port is read on a
            // background thread that hands waiting bytes to the same handler.
            if (Type.GetType("Mono.Runtime") != null)
            {
                Thread reader = new Thread(ReadPortOnMono);
                reader.IsBackground = true;
                reader.Start();
            }
        }

        /// <summary>
        /// Polls about every 20 ms and passes null event args, which the handler never reads. The
        /// loop ends once the port is closed.
        /// </summary>
        private void ReadPortOnMono()
        {
            try
            {
                while (comPort.IsOpen)
                {
                    if (comPort.BytesToRead > 0)
                        comPort_DataReceived(comPort, null);
                    else
                        Thread.Sleep(20);
                }
            }
            catch (InvalidOperationException)
            {
                // The port was closed while it was being read.
            }
            catch (IOException)
            {
            }
        }

        #endregion

        /// <summary>
        /// Closing the port also ends the Mono reader loop, which checks IsOpen on each pass.
        /// </summary>
        public void CloseChannel()
        {
            try
            {
                comPort.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lines are logged only when a DataReceived handler is subscribed.
        /// </summary>
        private void OnDataReceived(DataReceivedEventArgs e)
        {
            if (DataReceived != null)
            {
                if (GlobalData.EnableDataLogging)
                {
                    WriteDeviceData(e.ReceivedData);
                }
                DataReceived(e);
            }
        }

        private void OnReadyForNextCommandEvent(object sender, EventArgs e)
        {
            if (ReadyForNextCommandEvent != null)
            {
                ReadyForNextCommandEvent(sender, e);
            }
        }

        /// <summary>
        /// One file per calendar day. FileMode.Append creates the file when it is missing. The
        /// caller owns the returned writer and must close it.
        /// </summary>
        private StreamWriter GetDeviceDataWriter()
        {
            string fileName = Path.Combine(GlobalData.ErrorLogFolder, "DeviceLog" + DateTime.Now.ToString("dd-MM-yyyy") + ".txt");
            FileStream fileStream = File.Open(fileName, FileMode.Append);
            StreamWriter fileWriter = new StreamWriter(fileStream);
            return fileWriter;
        }

        /// <summary>
        /// Logging errors are swallowed, so a failing log folder never stops sending or receiving.
        /// </summary>
        public void WriteDeviceData(string message)
        {
            try
            {
                StreamWriter fileWriter = GetDeviceDataWriter();

                // The HH format is a 24-hour clock, so morning and evening entries differ.
                fileWriter.WriteLine(string.Format("{0} : {1}", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                fileWriter.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the port lazily, so a first send works without calling Open.
        /// </summary>
        public void SendMessage(string msg)
        {
            if (!comPort.IsOpen)
            {
                Open();
            }
            if (GlobalData.EnableDataLogging)
            {
                WriteDeviceData(msg);
            }

            // Partial data left over from the previous reply is dropped so it cannot join the
            // start of the next reply; this comes before Write so the reply itself is kept.
            buffer = string.Empty;
            comPort.Write(msg);
        }

        #endregion ICommunicationChannel Members

        #region Communication Port Event

        /// <summary>
        /// Each call handles one chunk from ReadExisting, which can hold part of a line, one line,
        /// or several lines.
        /// </summary>
        private void comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string strReceivedData = comPort.ReadExisting();
            // A chunk with no line end only grows the buffer. With prompt "> " and buffer "OK",
            // the chunk "> " makes "OK> ", which raises ready and clears the buffer.
            if (!strReceivedData.Contains(this.newLine))
            {
                buffer = buffer + strReceivedData;

                if (!string.IsNullOrEmpty(this.prompt) && buffer.Contains(this.prompt))
                {
                    OnReadyForNextCommandEvent(sender, EventArgs.Empty);
                    buffer = string.Empty;
                }
            }
            else
            {
                // Example with newLine "\r", buffer "AB" and chunk "CD\rEF\rG": "ABCD" is raised
                // and the chunk becomes "EF\rG". The buffer is cleared, then "EF" is raised and
                // the chunk becomes "G".
                do
                {
                    int index = strReceivedData.IndexOf(this.newLine);
                    //-1 That means Receive buffer not contains the new line char
                    //  0 That means Receive buffer beginning with the new line char
                    //  other that means receive buffer have something more before new line char
                    if (index >= 0)
                    {
                        buffer = buffer + strReceivedData.Substring(0, index);
                        OnDataReceived(new DataReceivedEventArgs(buffer));
                        strReceivedData = strReceivedData.Substring(index + this.newLine.Length);
                    }
                    // The prompt is looked for once no whole line is left in the chunk, so lines
                    // that came with it are raised first; text after the prompt is discarded.
                    if (!string.IsNullOrEmpty(this.prompt) && !strReceivedData.Contains(this.newLine) &&
                        strReceivedData.Contains(this.prompt))
                    {
                        OnReadyForNextCommandEvent(sender, EventArgs.Empty);
                        strReceivedData = string.Empty;
                    }

                    // Only the first line may use carried-over text; later lines in the chunk
                    // start from an empty buffer.
                    buffer = string.Empty;
                } while (strReceivedData.Contains(this.newLine));
                // Text after the last line end, such as "G" in the example, becomes the start of
                // the next line.
                buffer = strReceivedData;
            }
        }

        #endregion Communication Port Event
    }
}
