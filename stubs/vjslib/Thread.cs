// Stands in for the J# runtime (vjslib): java.lang.Thread, InterruptedException and
// System.currentTimeMillis over the framework.
namespace java.lang
{
    public class Thread
    {
        private readonly global::System.Threading.Thread thread;

        public Thread() { thread = new global::System.Threading.Thread(run); }

        public virtual void run() { }
        public void setName(string name) { thread.Name = name; }
        /// <summary>
        /// Java throws IllegalThreadStateException when this is called on a thread that has
        /// started; this stub sets IsBackground at any time.
        /// </summary>
        public void setDaemon(bool on) { thread.IsBackground = on; }
        public void start() { thread.Start(); }
        public void stop() { thread.Abort(); }

        // Waits at most millis milliseconds; 0 waits until the thread ends.
        public void join(long millis)
        {
            try
            {
                if (millis == 0) thread.Join();
                else thread.Join(global::System.TimeSpan.FromMilliseconds(millis));
            }
            catch (global::System.Threading.ThreadInterruptedException)
            {
                throw new InterruptedException();
            }
        }
    }

    public class InterruptedException : global::System.Exception
    {
    }

    public class System
    {
        private static readonly global::System.DateTime epoch = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc);

        public static long currentTimeMillis()
        {
            return (long)(global::System.DateTime.UtcNow - epoch).TotalMilliseconds;
        }
    }
}
