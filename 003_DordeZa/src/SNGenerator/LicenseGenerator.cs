/*
 * Builds license serial numbers in two forms: uppercase hexadecimal groups of four joined by
 * dashes, cut from a new GUID, and fixed-length decimal strings from a cryptographic random number
 * generator.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SNGenerator
{
    static class LicenseGenerator
    {
        /// <summary>
        /// Copies newKey in blocks of four and adds str after every block but the last, so length
        /// must be a multiple of four and no larger than newKey. With length 8: i=0 copies 0..3 and
        /// x becomes 4, then i is set to 3 and bumped to 4, and copying 4..7 makes x 8, which ends
        /// the loop with "ABCD-EFGH".
        /// </summary>
        private static string AppendSpecifiedStr(int length, string str, char[] newKey)
        {
            string tmp = "";
            int x = 0;
            for (int i = 0; i < length; i++)
            {
                x = i;
                for (; x < 4 + i; x++)
                {
                    tmp += newKey[x];
                }
                if (x == length)
                    break;
                else
                {
                    i = x - 1;
                }
                tmp += str;
            }
            return tmp;
        }

        /// <summary>
        /// Gibt eine alphanummerische Lizenznummer als String zurück
        /// </summary>
        /// <param name="keyLength">Gesuchte Länge der Nummer (Wert ohne Trennzeichen)</param>
        /// <returns>Gibt eine Lizenznummer mit Bindestrichen bei den gewünschten Längen zurück</returns>
        public static string GetSerialKeyAlphaNumaric(LicenseLength keyLength)
        {
            //Neuen GUID erstellen, anschließend Bindestriche rausfiltern und den String auf gewünschte Länge abschneiden
            Guid key = Guid.NewGuid();
            var newKeyUG = key.ToString("N");
            // The "N" format has 32 hex digits and no dashes, so the length cast from keyLength
            // can be at most 32.
            var newKeyL = newKeyUG.Substring(0, (int)keyLength);
            //Kleinschreibung in Großschreibung umwandeln
            newKeyL = newKeyL.ToUpper();
            //String in Char-Array parsen
            char[] newKey = newKeyL.ToCharArray();


            // A keyLength outside the listed cases leaves this empty string as the result.
            string serialNumber = "";
            //Abhängig von Wunschlänge, fülle Bindestriche ein
            switch (keyLength)
            {
                case LicenseLength.SN16:
                    serialNumber = AppendSpecifiedStr(16, "-", newKey);
                    break;
                case LicenseLength.SN20:
                    serialNumber = AppendSpecifiedStr(20, "-", newKey);
                    break;
                case LicenseLength.SN24:
                    serialNumber = AppendSpecifiedStr(24, "-", newKey);
                    break;
                case LicenseLength.SN28:
                    serialNumber = AppendSpecifiedStr(28, "-", newKey);
                    break;
                case LicenseLength.SN32:
                    serialNumber = AppendSpecifiedStr(32, "-", newKey);
                    break;
            }
            return serialNumber;
        }

        public static string GetSerialKeyNumaric(LicenseNumLength keyLength)
        {
            byte[] bytes = new byte[8];
            using (RNGCryptoServiceProvider generator = new RNGCryptoServiceProvider())
            {
                generator.GetBytes(bytes);
            }
            // Keeps the top 53 bits and divides by 2^53, giving a uniform double in [0, 1) that a
            // double holds exactly.
            double sample = (BitConverter.ToUInt64(bytes, 0) >> 11) / (double)(1UL << 53);
            // Scales to keyLength digits, adds 4, rounds, left-pads with zeros and keeps the first
            // keyLength characters. With 6 digits, sample 0 gives "000004", and a sample near 1
            // gives 1000003, cut to "100000".
            String r = Math.Round((sample * Math.Pow(10, (int)keyLength) + 4)).ToString().PadLeft((int)keyLength, '0').Substring(0, (int)keyLength);
            return r;
        }
    }
}
