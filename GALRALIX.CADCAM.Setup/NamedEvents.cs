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
            EventWaitHandle eventHandle = null;
            try {
                eventHandle = EventWaitHandle.OpenExisting(name);
            } catch (WaitHandleCannotBeOpenedException) {
                eventHandle = new EventWaitHandle(initialState, mode, name);
            }

            return eventHandle;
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
            EventWaitHandle eventHandle = null;
            int waited = 0;

            while (eventHandle == null && waited <= timeout) {
                try {
                    eventHandle = EventWaitHandle.OpenExisting(name);
                } catch (WaitHandleCannotBeOpenedException) {
                    waited += 50;
                    Thread.Sleep(50);
                }
            }

            return eventHandle;
        }
    }
}
