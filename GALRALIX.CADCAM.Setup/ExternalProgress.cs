namespace GALRALIX.CADCAM.Setup
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// Publishes integer progress lines on a single-instance, outbound named pipe that any
    /// authenticated user may connect to.
    /// </summary>
    public class ExternalProgress
    {
        #region Constructors

        /// <summary>
        /// The async void method returns at its first await, so the constructor does not block
        /// waiting for a client.
        /// </summary>
        public ExternalProgress()
        {
            // Calling WaitForClients returns immediately and 
            // continues to listen
            waitForClients();
        }

        #endregion

        #region Properties

        private NamedPipeServerStream pipeServerStream { get; set; }
        private StreamWriter pipeWriter { get; set; }

        private bool clientConnected { get; set; }

        #endregion

        #region Sending
        /// <summary>
        /// Progress is silently dropped until a client has connected, and again once it has
        /// disconnected.
        /// </summary>
        public void SendExternalProgress(int progress)
        {
            if (pipeWriter != null && clientConnected) {
                try {
                    pipeWriter.WriteLine(progress);
                }
                catch (IOException) {
                    // The reader has gone. Later progress is dropped, and Close only disposes the
                    // pipe, because flushing the writer on the broken pipe would throw again.
                    clientConnected = false;
                    pipeWriter = null;
                }
            }
        }
        public void Close()
        {
            if (pipeWriter != null) {
                pipeWriter.Dispose();
                pipeWriter = null;
            }

            if (pipeServerStream != null) {
                pipeServerStream.Dispose();
                pipeServerStream = null;
            }
        }

        #endregion

        #region Listening

        /// <summary>
        /// Any failure, such as the pipe name already being in use or the stream being disposed
        /// while waiting, is swallowed. Progress is then simply never sent.
        /// </summary>
        private async void waitForClients()
        {
            var accessRule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                PipeAccessRights.ReadWrite,
                AccessControlType.Allow);

            var pipeSecurity = new PipeSecurity();
            pipeSecurity.AddAccessRule(accessRule);

            try {
                this.pipeServerStream = new NamedPipeServerStream("CadcamSetupProgress", PipeDirection.Out, 1,
                    PipeTransmissionMode.Message, PipeOptions.WriteThrough | PipeOptions.Asynchronous, 1024, 1024, pipeSecurity);

                await pipeServerStream.WaitForConnectionAsync();

                pipeWriter = new StreamWriter(pipeServerStream);

                // AutoFlush makes each WriteLine reach the reader at once.
                pipeWriter.AutoFlush = true;

                clientConnected = true;
            }
            catch (Exception) {

            }
        }
        #endregion
    }
}
