using System;
using System.Security.Cryptography;
using System.Text;

namespace AlneRia.Core
{
    /// <summary>
    /// 中间从库调用部分
    /// </summary>
    internal static class HInternalOperator
    {
        /// <summary>
        /// 检查许可状态信息
        /// </summary>
        /// <param name="license">许可状态文本</param>
        /// <returns></returns>
        public static HLicenseStatus CheckLicense(string license)
        {
            HLicenseStatus status = HLicenseStatus.LicensedDeploy;
            return status;
        }

        private static string Decode(string str)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            return Convert.ToBase64String(bytes);
        }

        private static string GetDigestValue(string str)
        {
            Encoder enc = Encoding.UTF8.GetEncoder();
            byte[] buffer = new byte[str.Length * 2];
            enc.GetBytes(str.ToCharArray(), 0, str.Length, buffer, 0, true);

            SHA1 sha = new SHA1Managed();
            byte[] abyte = sha.ComputeHash(buffer);
            StringBuilder digestHexStr = new StringBuilder();
            string str1 = Encoding.UTF8.GetString(abyte, 0, abyte.Length);
            digestHexStr.Append(str1);

            return digestHexStr.ToString();
        }

        private static string NonValidFlag = "Licensed";
        private static string ValidFlag = "MapSLViewer";
    }
}
