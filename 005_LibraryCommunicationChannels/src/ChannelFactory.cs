namespace Library.CommunicationChannels
{
    using Common.Services;

    /// <summary>
    /// Provides <c>ICommunicationChannel</c> instance.
    /// </summary>
    public class ChannelFactory
    {
        #region Member Function(s)

        /// <summary>
        /// Returns the instance of <c>ICommunicationChannel</c>.
        /// </summary>
        /// <param name="protocol">RS232</param>
        /// <returns>Instance of <c>ICommunicationChannel</c>.</returns>
        public static ICommunicationChannel GetCommunicationChannel(Protocol protocol)
        {
            // Only RS232 is handled. Every other protocol gets null, so callers must check for it.
            if (protocol == Protocol.RS232)
            {
                // Uses the parameterless constructor, so the port and baud rate come from
                // GlobalData when the channel is built.
                return new RS232CommunicationChannel();
            }
            return null;
        }

        #endregion Member Function(s)
    }
}
