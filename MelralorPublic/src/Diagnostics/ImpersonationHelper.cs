/*
 * Lets code drop thread impersonation through the Win32 RevertToSelf call. It also detects
 * impersonation by comparing the process environment's domain and user name with the current
 * Windows identity's name. When the two differ, it shows a message box and reports true.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Security.Principal;

namespace Melralor.Public.Diagnostics
{
    static class ImpersonationHelper
    {
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool RevertToSelf();

        public static void StripOffImpersonationCtx()
        {
            try
            {
                RevertToSelf();
            }
            catch (Exception)
            {
                //ex - ignore.
                //this method can be called even if impersonation ctx is not present(but has no effect then)
            }
        }


        public static bool IsImpersonatingCurrently()
        {
            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
            string processOwnerName = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
            if (processOwnerName != currentIdentity.Name)
            {
                MessageBox.Show(string.Format("Process Owner:[{0}] != Thread owner: [{1}] ", processOwnerName, currentIdentity.Name));
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
