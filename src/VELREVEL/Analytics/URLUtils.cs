using System.Net;

namespace VELREVEL.Analytics
{
    public static class URLUtils
    {
        /// <summary>
        /// The decoded value of key in a full URL or a query string ("?a=1&amp;b=2"), or an empty
        /// string when the key is absent.
        /// </summary>
        public static string GetQueryValue(string urlOrQuery, string key)
        {
            if (string.IsNullOrEmpty(urlOrQuery))
            {
                return string.Empty;
            }

            string query = urlOrQuery.Substring(urlOrQuery.IndexOf('?') + 1);
            int fragment = query.IndexOf('#');
            if (fragment >= 0)
            {
                query = query.Substring(0, fragment);
            }

            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq)) == key)
                {
                    return eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
                }
            }
            return string.Empty;
        }
    }
}
