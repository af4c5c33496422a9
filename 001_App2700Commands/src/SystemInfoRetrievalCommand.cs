namespace App2700.Commands {
    using Common.Services;
    using Common.Services.Data;

    /// <summary>
    /// Asks the meter for its identity and reads the model, serial number and software revision
    /// from the reply.
    /// </summary>
    public class SystemInfoRetrievalCommand : ISystemInfoRetrievalCommand {
        private const int SYSINOF_FIELDS_COUNT = 5;

        private const int MODEL_INDEX = 0;
        private const int SERIAL_NUMBER_INDEX = 1;
        private const int SW_VER_INDEX = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemInfoRetrievalCommand"/> class.
        /// </summary>
        internal SystemInfoRetrievalCommand() {
        }

        /// <summary>
        /// Gets the command string.
        /// </summary>
        /// <returns>
        /// The command string
        /// </returns>
        public string GetCommandString() {
            return "SYSTEM\r";
        }

        /// <summary>
        /// Parses the response.
        /// </summary>
        /// <param name="message">The message received from the device.</param>
        /// <returns>
        /// Appropriate DeviceResponse
        /// </returns>
        public DeviceResponse ParseResponse(string message) {
            var fields = Utility.ParseMessage(message);

            // Parsing the fields [Module]<Delimiter>SerialNo<Delimiter>SoftwareRevision<Delimiter>NIST<Delimiter>ChangeImminent
            if (fields != null && fields.Length == SYSINOF_FIELDS_COUNT) {
                DeviceData response = new DeviceData();

                // Meter
                response.MeterModel = Utility.GetStringValue(fields[MODEL_INDEX]);

                // Serial Number
                response.SerialNo = Utility.GetStringValue(fields[SERIAL_NUMBER_INDEX]);

                // Software revision
                response.SoftwareRevision = Utility.GetStringValue(fields[SW_VER_INDEX]);

                // Received data
                response.ReceivedData = message;

                return response;
            }

            return new UnknownData(message);
        }
    }
}
