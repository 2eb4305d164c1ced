/*
 * Encrypts text with DES into Base64 and back, and hashes local passwords with MD5 into hex text.
 * Change and ChangeBack both build their cipher through CreateDes, so text decrypts only with the
 * same key, where null or empty means the default key on both sides.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Utils.Security
{
    /// <summary>
    /// 可逆加密（DES，8字节密钥），用于配置文件和保存的密码
    /// </summary>
    public static class SecurityUtil
    {
        /// <summary>
        /// 密钥为空时使用的密钥
        /// </summary>
        const string DefaultKey = "Cow@Wgh8";

        /// <summary>
        /// 加密，结果为Base64文本
        /// </summary>
        public static string Change(string text, string key)
        {
            using (var des = CreateDes(key))
            using (var encryptor = des.CreateEncryptor())
            {
                // Null text encrypts as the empty string, so its round trip gives an empty string
                // rather than null.
                byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// 解密。空值得到空字符串；不是由Change加密的文本（如新建数据库中的默认值）原样返回
        /// </summary>
        public static string ChangeBack(string cipher, string key)
        {
            if (string.IsNullOrEmpty(cipher))
                return string.Empty;
            try
            {
                byte[] data = Convert.FromBase64String(cipher);
                using (var des = CreateDes(key))
                using (var decryptor = des.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
            catch (FormatException)
            {
                return cipher;
            }
            catch (CryptographicException)
            {
                return cipher;
            }
        }

        /// <summary>
        /// 本地密码编码：密码的Unicode字节的MD5
        /// </summary>
        public static byte[] EncodeUnicodePwd(this string password)
        {
            // Encoding.Unicode is UTF-16 little-endian, so "ab" hashes the four bytes 61 00 62 00;
            // the digest is always 16 bytes.
            using (var md5 = MD5.Create())
                return md5.ComputeHash(Encoding.Unicode.GetBytes(password ?? string.Empty));
        }

        /// <summary>
        /// 编码结果的文本形式（十六进制）
        /// </summary>
        public static string ToUnicodeString(this byte[] encoded)
        {
            // BitConverter writes uppercase byte pairs split by dashes; dropping the dashes turns
            // the 16-byte digest into 32 hex characters.
            return BitConverter.ToString(encoded).Replace("-", string.Empty);
        }

        static DES CreateDes(string key)
        {
            // Key bytes past the eighth are dropped and a shorter key is padded with zero bytes,
            // so "abcdefghij" acts as "abcdefgh"; the cut is by UTF-8 bytes, so it can fall inside
            // a multi-byte character.
            byte[] keyBytes = new byte[8];
            byte[] given = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? DefaultKey : key);
            Array.Copy(given, keyBytes, Math.Min(given.Length, keyBytes.Length));
            var des = DES.Create();
            des.Key = keyBytes;
            // The IV is the key itself, so the same text and key always give the same Base64.
            des.IV = keyBytes;
            return des;
        }
    }
}
