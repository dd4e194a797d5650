using System;

namespace PharmacyTermDictionary
{
    /// <summary>
    /// Subclasses provide Hash. A null result from Hash makes HashToHexa return an empty string.
    /// </summary>
    abstract class HashAlg
    {
        /// <summary>
        /// Se lay Hash tu file hoac tu chuoi
        /// </summary>
        /// <param name="TenTapTin"></param>
        /// <returns></returns>
        public abstract byte[] Hash(string TenTapTin);

        /// <summary>
        /// Toan bo string truyen vao se co ma hoa Hash
        /// </summary>
        /// <param name="toHashData"></param>
        /// <returns></returns>
        public string HashToHexa(string toHashData)
        {
            string HashToHexastr = string.Empty;
            byte[] result = Hash(toHashData);
            if (result != null) HashToHexastr = ConvertByteToHexString(result);
            return HashToHexastr;
        }

        /// <summary>
        /// Chuyen doi byte sang Hexa
        /// </summary>
        /// <param name="ab"></param>
        /// <returns></returns>
        public static string ConvertByteToHexString(byte[] ab)
        {
            string lenStr = "";
            if (ab == null) return lenStr;

            for (int i = 0; i < ab.Length; i++)
            {
                lenStr += String.Format("{0:X2}", ab[i]);
            }

            return lenStr;
        }
    }
}
