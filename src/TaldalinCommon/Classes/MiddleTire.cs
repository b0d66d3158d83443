using System;
using System.Security.Cryptography;
using System.Text;

namespace TaldalinCommon.Classes
{
    /// <summary>
    /// Encrypts and decrypts the '|' separated licence strings kept locally and sent by the
    /// licensing service. The cipher text is Base64, so callers turn ' ' back into '+' first.
    /// </summary>
    public class MiddleTire
    {
        static readonly byte[] Key = Encoding.ASCII.GetBytes("Tld4Evn0-Lic3nce-Rec0rd-K3y-2022");
        static readonly byte[] IV = Encoding.ASCII.GetBytes("Tld4Evn0-IV-0001");

        public string encryptQueryString(string strQueryString)
        {
            using (Aes objAes = Aes.Create())
            using (ICryptoTransform objEncryptor = objAes.CreateEncryptor(Key, IV))
            {
                byte[] arrPlain = Encoding.UTF8.GetBytes(strQueryString);
                return Convert.ToBase64String(objEncryptor.TransformFinalBlock(arrPlain, 0, arrPlain.Length));
            }
        }

        public string decryptQueryString(string strQueryString)
        {
            using (Aes objAes = Aes.Create())
            using (ICryptoTransform objDecryptor = objAes.CreateDecryptor(Key, IV))
            {
                byte[] arrCipher = Convert.FromBase64String(strQueryString);
                return Encoding.UTF8.GetString(objDecryptor.TransformFinalBlock(arrCipher, 0, arrCipher.Length));
            }
        }
    }
}
