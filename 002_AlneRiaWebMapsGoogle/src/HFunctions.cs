/*
 * Helpers for splitting a query string into key/value pairs and for producing unique string keys.
 */
using System.Collections.Generic;

namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// 常用函数定义.
    /// </summary>
    internal static class HFunctions
    {
        /// <summary>
        /// 从url地址栏中把所有请求参数解析为一个字典.
        /// </summary>
        public static Dictionary<string, string> ParseQueryString(this string url)
        {
            var args = new Dictionary<string, string>();
            // Trailing '&' characters are trimmed first, so "a=1&" does not leave an empty final
            // piece.
            var subs = url.TrimEnd('&').Split('&');
            foreach (var sub in subs)
            {
                // The limit of 2 splits only at the first '=', so "k=a=b" gives key "k" and value
                // "a=b". Pieces with no '=' are skipped, and a repeated key keeps its last value.
                var argv = sub.Split(new[] { '=' }, 2);
                if (argv.Length == 2)
                {
                    args[argv[0]] = argv[1];
                }
            }
            return args;
        }

        /// <summary>
        /// 得到一个唯一标识符. （可用来作为Key）
        /// </summary>
        public static string NewKey()
        {
            // Removes every occurrence of the decoded substring from a fresh GUID's text, giving a
            // new key on each call.
            return System.Guid.NewGuid().ToString().Replace(StringDecoder.Decode("LQA="), "");
        }
    }
}
