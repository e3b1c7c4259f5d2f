/*
 * Turns Windows CE power notifications into .NET events. The constructor creates an unnamed
 * message queue, asks the system to post every power notification to it, and starts a background
 * thread. That thread reads one message at a time, maps its type and flags to one of six events,
 * and raises the event on that thread, so handlers do not run on the caller's thread. Dispose
 * stops the thread before it closes the queue, and no event is raised after that.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NetAPI
{
    /// <summary>
    /// Raises an event for each of Windows CE's power notifications. A background thread reads
    /// them from a message queue until Dispose.
    /// </summary>
    public class PowerAPI : IDisposable
    {
        /// <summary>
        /// Laid out like the native MSGQUEUEOPTIONS. A bool marshals as a four-byte BOOL, so
        /// Marshal.SizeOf gives 20 for dwSize.
        /// </summary>
        struct MSGQUEUEOPTIONS
        {
            public Int32 dwSize;
            public Int32 dwFlags;
            public Int32 dwMaxMessages;
            public Int32 cbMaxMessage;
            public bool bReadAccess;
        }

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr CreateMsgQueue(string lpszName, ref MSGQUEUEOPTIONS lpOptions);

        [DllImport("coredll.dll")]
        static extern bool ReadMsgQueue(IntPtr hMsgQ, byte[] lpBuffer, Int32 cbBufferSize, out Int32 lpNumberOfBytesRead, Int32 dwTimeout, out Int32 pdwFlags);

        [DllImport("coredll.dll")]
        static extern bool CloseMsgQueue(IntPtr hMsgQ);

        [DllImport("coredll.dll")]
        static extern IntPtr RequestPowerNotifications(IntPtr hMsgQ, UInt32 Flags);

        [DllImport("coredll.dll")]
        static extern bool StopPowerNotifications(IntPtr h);

        /// <summary>
        /// Every bit is set, so the queue also receives notification types that no event here
        /// stands for; the reader reads those and drops them.
        /// </summary>
        const UInt32 POWER_NOTIFY_ALL = 0xFFFFFFFF;

        const int PBT_TRANSITION = 1;
        const int PBT_RESUME = 2;

        const int POWER_STATE_ON = 0x00010000;
        const int POWER_STATE_OFF = 0x00020000;
        const int POWER_STATE_IDLE = 0x00100000;
        const int POWER_STATE_SUSPEND = 0x00200000;
        const int POWER_STATE_USERIDLE = 0x01000000;

        /// <summary>
        /// A POWER_BROADCAST message: Message, Flags and Length are 32-bit, and the name of the
        /// system power state follows, MAX_PATH wide characters at most.
        /// </summary>
        const int powerBroadcastSize = 12 + 2 * 260;
        /// <summary>
        /// Bounds how long each read waits, and so how long Dispose waits for the reader to see
        /// running go false.
        /// </summary>
        const int readTimeout = 250; //milliseconds

        public event EventHandler UserIdle;
        public event EventHandler Idle;
        public event EventHandler On;
        public event EventHandler Off;
        public event EventHandler Suspend;
        public event EventHandler Resume;

        IntPtr queue;
        IntPtr notifications;
        Thread reader;
        /// <summary>
        /// Volatile, so the reader thread sees the write that Dispose makes from another thread.
        /// </summary>
        volatile bool running = true;

        public PowerAPI()
        {
            MSGQUEUEOPTIONS options = new MSGQUEUEOPTIONS();
            options.dwSize = Marshal.SizeOf(options);
            options.cbMaxMessage = powerBroadcastSize;
            options.bReadAccess = true;
            queue = CreateMsgQueue(null, ref options);
            // The handle returned here is the one that StopPowerNotifications takes in Dispose.
            notifications = RequestPowerNotifications(queue, POWER_NOTIFY_ALL);

            reader = new Thread(new ThreadStart(ReadNotifications));
            // A background thread does not keep the process alive if Dispose is never called.
            reader.IsBackground = true;
            reader.Start();
        }

        void ReadNotifications()
        {
            byte[] message = new byte[powerBroadcastSize];
            int read, flags;
            while (running)
            {
                // A read that times out or fails is skipped. The loop then rechecks running, so it
                // ends within about one timeout of Dispose.
                if (!ReadMsgQueue(queue, message, message.Length, out read, readTimeout, out flags))
                    continue;

                // Message is the first 32-bit field and Flags the second. For a transition, Flags
                // holds the POWER_STATE bits of the new state.
                int type = BitConverter.ToInt32(message, 0);
                int state = BitConverter.ToInt32(message, 4);
                // The event is read into a local once. A handler removed on another thread between
                // the null check and the call therefore cannot turn the call into a null call.
                EventHandler handler = null;
                if (type == PBT_RESUME)
                    handler = Resume;
                else if (type == PBT_TRANSITION)
                    handler = Transition(state);
                // Messages of any other type, and transitions with none of the five bits set,
                // raise nothing.
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The event of the power state that a PBT_TRANSITION message names in its flags.
        /// </summary>
        EventHandler Transition(int state)
        {
            // The first matching bit wins, in this order. Flags holding both the ON and IDLE bits
            // raise On only.
            if ((state & POWER_STATE_ON) != 0)
                return On;
            if ((state & POWER_STATE_OFF) != 0)
                return Off;
            if ((state & POWER_STATE_IDLE) != 0)
                return Idle;
            if ((state & POWER_STATE_SUSPEND) != 0)
                return Suspend;
            if ((state & POWER_STATE_USERIDLE) != 0)
                return UserIdle;
            return null;
        }

        public void Dispose()
        {
            // The thread is stopped before the queue it reads is closed.
            if (queue != IntPtr.Zero)
            {
                // Ends the loop. Join then waits at most about one read timeout, plus any handler
                // still running.
                running = false;
                reader.Join();
                StopPowerNotifications(notifications);
                CloseMsgQueue(queue);
                // A zero handle makes a second Dispose do nothing.
                queue = IntPtr.Zero;
            }
        }
    }
}
