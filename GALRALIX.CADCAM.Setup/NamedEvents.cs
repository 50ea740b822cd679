namespace GALRALIX.CADCAM.Setup
{
    using System.Threading;

    public static class NamedEvents
    {       
        /// <summary>
        /// Creates or opens a named EventWaitHandle. Do not forget to close the returned handle.
        /// </summary>
        /// <param name="name">The name of the event handle</param>
        /// <param name="initialState">The initial state.</param>
        /// <param name="mode">The mode.</param>
        /// <returns>EventWaitHandle.</returns>
        public static EventWaitHandle OpenOrCreate(string name, bool initialState, EventResetMode mode)
        {
            EventWaitHandle progressEventHandle = null;
            try {
                progressEventHandle = EventWaitHandle.OpenExisting(name);
            } catch (WaitHandleCannotBeOpenedException) {
                progressEventHandle = new EventWaitHandle(initialState, mode, name);
            }

            return progressEventHandle;
        }

        /// <summary>
        /// Waits until the named event handle exists or the timeout has elapsed.
        /// Do not forget to close the returned handle.
        /// </summary>
        /// <param name="name">Name of the handle</param>
        /// <param name="timeout">Timeout in milliseconds</param>
        /// <returns>EventWaitHandle, or null if it could not be opened in time.</returns>
        public static EventWaitHandle OpenOrWait(string name, int timeout)
        {
            // Retries every 50 ms. With timeout 3000 that is up to 61 attempts, about 3 seconds. A
            // negative timeout returns null without trying.
            EventWaitHandle progressEventHandle = null;
            int progress = 0;

            while (progressEventHandle == null && progress <= timeout) {
                try {
                    progressEventHandle = EventWaitHandle.OpenExisting(name);
                } catch (WaitHandleCannotBeOpenedException) {
                    progress += 50;
                    Thread.Sleep(50);
                }
            }

            return progressEventHandle;
        }
    }
}
