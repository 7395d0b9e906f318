/*
 * Converts a SecureString to a plain string for use on OpenSSL's stdin, returning an empty string
 * for null.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    internal static class PasswordHelpers
    {
        public static string ConvertToUnsecuredString(SecureString password)
        {
            if (password == null)
            {
                return string.Empty;
            }
            var secureStringPtr = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                return Marshal.PtrToStringUni(secureStringPtr);
            }
            finally
            {
                // The unmanaged copy is zeroed and freed even if building the string throws.
                Marshal.ZeroFreeGlobalAllocUnicode(secureStringPtr);
            }
        }
    }
}
