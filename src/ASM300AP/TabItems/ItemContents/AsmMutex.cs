using System.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Mutexes that keep the tabs from sending interleaved image-area notifications to their live-monitor processes.
    /// </summary>
    public static class AsmMutex
    {
        /// <summary>
        /// Guards a sequence of image information notifications.
        /// </summary>
        public static readonly Mutex MutexMessage = new Mutex(false);

        /// <summary>
        /// Guards the shared-memory state of the equipment of the live tabs.
        /// </summary>
        public static readonly Mutex Mutex = new Mutex(false);

        /// <summary>
        /// Waits until the mutex is owned.
        /// </summary>
        /// <param name="mutex">The mutex.</param>
        public static void WaitMutex(Mutex mutex)
        {
            try
            {
                mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // the former owner ended without releasing it; this thread owns it now
            }
        }

        /// <summary>
        /// Waits until the mutex is owned or the time is over.
        /// </summary>
        /// <param name="mutex">The mutex.</param>
        /// <param name="millisecondsTimeout">Most milliseconds to wait (-1: no limit).</param>
        /// <returns>True when the mutex is owned.</returns>
        public static bool WaitMutex(Mutex mutex, int millisecondsTimeout)
        {
            try
            {
                return mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
        }

        /// <summary>
        /// Releases the mutex.
        /// </summary>
        /// <param name="mutex">The mutex.</param>
        public static void ReleaseMutex(Mutex mutex)
        {
            mutex.ReleaseMutex();
        }
    }
}
