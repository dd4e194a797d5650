using System.Security.Cryptography;
using System.Text;

namespace PharmacyTermDictionary
{
    class MD5HashAlg : HashAlg
    {
        /// <summary>
        /// Ma hoa MD5 cua chuoi truyen vao (UTF-8)
        /// </summary>
        public override byte[] Hash(string TenTapTin)
        {
            // A new MD5 is created per call and disposed on return, so concurrent calls share no
            // state.
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(TenTapTin));
            }
        }
    }
}
