/*
 * Provides two text helpers. One trims a string to a display width in which characters with a zero
 * high UTF-16 byte count 1 and all others count 2. The other is a DES round trip that turns text
 * into Base64 ciphertext and back. DesDecrypt only reverses what DesEncrypt produced while both
 * use the same key, IV and Encoding.Default, so any change to one must be mirrored in the other.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace DorvaRex.Common
{
    class Bll
    {
        /// <summary>
        /// 字符截断
        /// </summary>
        /// <param name="inputStr">输入字符串</param>
        /// <param name="len">输出最长汉字字符数</param>
        /// <param name="appendStr">追加字符串</param>
        /// <returns></returns>
        public static string StringLeft(string inputStr, int len, string appendStr)
        {
            if (inputStr == null)
                return "";
            inputStr = inputStr.Trim();
            // In little-endian UTF-16 each char takes two bytes with the high byte at the odd
            // index, so stepping i from 1 by 2 reads only high bytes: zero means width 1 (such as
            // ASCII), anything else (such as a Chinese character) means width 2.
            byte[] bytes = Encoding.Unicode.GetBytes(inputStr);
            int width = 0;
            for (int i = 1; i < bytes.Length; i += 2)
                width += bytes[i] == 0 ? 1 : 2;
            if (width > len)
            {
                // Width left for text once the suffix is reserved; the suffix is counted in chars,
                // not width. Example: "ab中文字" has width 8; with len 6 and "..." count is 3, widths
                // run 1, 2, 4, so the loop breaks at 中 and returns "ab...".
                int count = len - appendStr.Length;
                int cutWidth = 0;
                int cutLength = 0;
                for (int i = 1; i < bytes.Length; i += 2)
                {
                    if (bytes[i] == 0)
                    {
                        cutWidth++;
                    }
                    else
                    {
                        cutWidth += 2;
                    }
                    if (cutWidth > count)
                    {
                        break;
                    }
                    // Counts chars kept, so Substring below takes a char count rather than a byte
                    // or width count.
                    cutLength++;
                }
                return inputStr.Substring(0, cutLength) + appendStr;
            }
            return inputStr;
        }
        /// <summary>
        /// 字符截断
        /// </summary>
        /// <param name="inputStr">输入字符串</param>
        /// <param name="len">输出最长汉字字符数</param>
        /// <returns></returns>
        public static string StringLeft(string inputStr, int len)
        {
            // With an empty suffix count equals len, so the result fits within len width units.
            return Bll.StringLeft(inputStr, len, "");
        }
        /// <summary>
        /// Encrypts the Encoding.Default bytes with the provider's default CBC mode and PKCS7
        /// padding, so the ciphertext is a whole number of 8-byte blocks before Base64 encoding.
        /// </summary>
        public static string DesEncrypt(string strSource)
        {
            //把字符串放到byte数组中
            byte[] bytIn = System.Text.Encoding.Default.GetBytes(strSource);
            //建立加密对象的密钥和偏移量
            byte[] byKey = new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
            byte[] byIV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x9a, 0xbc, 0xde, 0xf0 };
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = byKey;
            des.IV = byIV;
            ICryptoTransform desEncrypt = des.CreateEncryptor();
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desEncrypt, CryptoStreamMode.Write);
            cs.Write(bytIn, 0, bytIn.Length);
            // Writes the padded last block; without it the stream would miss the final block and
            // DesDecrypt would fail on the result.
            cs.FlushFinalBlock();
            return Convert.ToBase64String(ms.ToArray());
        }
        public static string DesDecrypt(string Source)
        {
            // Throws FormatException on non-Base64 input; GetGameLog catches failures here to skip
            // unreadable log lines.
            byte[] byEnc = Convert.FromBase64String(Source);
            byte[] byKey = new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
            byte[] byIV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x9a, 0xbc, 0xde, 0xf0 };
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = byKey;
            des.IV = byIV;
            MemoryStream ms = new MemoryStream(byEnc, 0, byEnc.Length);
            ICryptoTransform desDecrypt = des.CreateDecryptor();
            CryptoStream cs = new CryptoStream(ms, desDecrypt, CryptoStreamMode.Read);
            // Must decode with the same Encoding.Default used by DesEncrypt, or non-ASCII text
            // comes back garbled.
            StreamReader strd = new StreamReader(cs, Encoding.Default);
            return strd.ReadToEnd();
        }
    }
}
