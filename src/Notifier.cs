/*
 * Wraps the native RegistryNotifyCallback registration so that a managed delegate is called when a
 * value under one of the four root registry keys changes. The constructor maps the managed root
 * key to its native handle, builds a condition that matches any change, stores the delegate and
 * registers it, keeping the returned handle in hNotify. Dispose, called directly or from the
 * finalizer, closes that handle once and clears it.
 */
using System;
using System.Runtime.InteropServices;

namespace NetAPI
{
    public class Notifier
    {
        /// <summary>
        /// Condition passed by reference to the native call; the constructor fills it so any change
        /// to the value matches.
        /// </summary>
        public struct NOTIFICATIONCONDITION
        {
            public Int32 ctComparisonType;
            public Int32 dwMask;
            public Int32 dw;
        }

        /// <summary>
        /// Signature the native side calls back with: the notification handle, the user data given
        /// at registration (always 0 here), and a pointer to the data with its byte count.
        /// </summary>
        public delegate void REGISTRYNOTIFYCALLBACKT(
            IntPtr hNotify,
            Int32 dwUserData,
            IntPtr pData,
            UInt32 cbData
        );

        [DllImport("coredll.dll", EntryPoint = "RegistryNotifyCallback")]
        public static extern IntPtr RegistryNotifyCallback(
            UIntPtr hKey,
            string pszSubKey,
            string pszValueName,
            Notifier.REGISTRYNOTIFYCALLBACKT pfnRegistryNotifyCallback,
            UInt32 dwUserData,
            ref Notifier.NOTIFICATIONCONDITION pCondition,
            ref IntPtr phNotify
        );

        [DllImport("coredll.dll", EntryPoint = "RegistryCloseNotification")]
        public static extern IntPtr RegistryCloseNotification(
            System.IntPtr hNotify
        );

        /// <summary>
        /// These mirror the predefined Win32 root key handles that the constructor selects from.
        /// </summary>
        private static UIntPtr HKEY_CLASSES_ROOT = new UIntPtr(0x80000000);
        private static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001);
        private static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002);
        private static UIntPtr HKEY_USERS = new UIntPtr(0x80000003);

        private IntPtr hNotify;

        /* keeps the native callback alive while the notification is registered */
        private Notifier.REGISTRYNOTIFYCALLBACKT callback;

        public Notifier(
            Microsoft.Win32.RegistryKey reg,
            string strSubKey,
            string strValue,
            Notifier.REGISTRYNOTIFYCALLBACKT notifyCallback
        )
        {
            Notifier.NOTIFICATIONCONDITION condition =
                new Notifier.NOTIFICATIONCONDITION();
            condition.ctComparisonType = 0; // REG_CT_ANYCHANGE
            condition.dw = 0;
            // With every mask bit set, the whole value takes part in the comparison.
            condition.dwMask = -1;
            UIntPtr h = UIntPtr.Zero;
            // Root keys are matched by reference; any other key leaves h as UIntPtr.Zero, and that
            // is passed to the native call as is.
            if (reg == Microsoft.Win32.Registry.ClassesRoot)
            {
                h = HKEY_CLASSES_ROOT;
            }
            else if (reg == Microsoft.Win32.Registry.CurrentUser)
            {
                h = HKEY_CURRENT_USER;
            }
            else if (reg == Microsoft.Win32.Registry.LocalMachine)
            {
                h = HKEY_LOCAL_MACHINE;
            }
            else if (reg == Microsoft.Win32.Registry.Users)
            {
                h = HKEY_USERS;
            }
            callback = notifyCallback;
            // The native call writes the notification handle into hNotify, which Dispose later
            // closes. The HRESULT it returns throws when it tells of a failure.
            Marshal.ThrowExceptionForHR((int)RegistryNotifyCallback(
                h,
                strSubKey,
                strValue,
                notifyCallback,
                0,
                ref condition,
                ref hNotify
            ).ToInt64());
        } /* Notifier constructor */

        public void Dispose()
            /* public implementation of dispose pattern callable by consumers */
        {
            // Setting hNotify back to zero after closing means a later finalizer run, or a second
            // Dispose, closes nothing again.
            if (hNotify != IntPtr.Zero)
            {
                RegistryCloseNotification(hNotify);
                hNotify = IntPtr.Zero;
            }
        } /* Dispose */

        ~Notifier()
        {
            Dispose();
        } /* ~Notifier */
    } /* class Notifier */
} /* namespace NetAPI */
