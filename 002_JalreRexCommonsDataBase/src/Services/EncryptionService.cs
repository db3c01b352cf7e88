using System;
using System.Security.Cryptography;
using System.Text;

namespace JalreRex.Commons.Services
{
    /// <summary>
    /// Protects text for the current user, so stored credentials are not plain text. The empty text
    /// stays empty both ways, so an unset value passes through Decrypt.
    /// </summary>
    public static class EncryptionService
    {
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser));
        }
    }
}
