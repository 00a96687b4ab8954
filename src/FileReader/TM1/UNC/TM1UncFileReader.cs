/*
 * Wraps the base folder scan so that Validate and ProcessDirectory run under a Windows logon made
 * from the stored user, domain and password. Impersonated logs on, impersonates the token for the
 * duration of the call, and then undoes the impersonation and closes the token. When no user name
 * is given, the calls run as the current process identity.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace FileReader.TM1.UNC
{
    /// <summary>
    /// Reads TM1 data folders on a network share as the connection's domain user: Validate and
    /// ProcessDirectory run under that user's identity when a user name is given.
    /// </summary>
    public class TM1UncFileReader : TM1FileReader
    {
        /// <summary>
        /// With this logon type, the credentials apply only to outbound network access, such as the
        /// share, and local access keeps the current identity.
        /// </summary>
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private readonly string _username;
        private readonly string _domain;
        private readonly string _password;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        public TM1UncFileReader(string dataBaseDirectory, string username, string domain, string password)
        {
            // Several roots may be given, separated by ';'. For example, "\\a\x;\\b\y" gives two
            // roots. A null directory leaves RootFolder null, so Validate returns false and
            // ProcessDirectory does nothing.
            RootFolder = dataBaseDirectory?.Split(';');
            _username = username;
            _domain = domain;
            _password = password;
        }

        public override bool Validate()
        {
            return Impersonated(() => base.Validate());
        }

        public override void ProcessDirectory()
        {
            Impersonated(() =>
            {
                base.ProcessDirectory();
                // The value is discarded; it only lets the call fit Impersonated's Func<T>.
                return true;
            });
        }

        private T Impersonated<T>(Func<T> action)
        {
            if (string.IsNullOrWhiteSpace(_username)) return action();

            IntPtr token;
            // A failed logon throws a Win32Exception carrying the Windows error code, before any
            // work is done.
            if (!LogonUser(_username, _domain, _password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out token))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            try
            {
                using (var identity = new WindowsIdentity(token))
                using (identity.Impersonate())
                {
                    return action();
                }
            }
            finally
            {
                // This runs after the using blocks have ended the impersonation, and it runs even
                // when the action throws.
                CloseHandle(token);
            }
        }
    }
}
