/*
 * Stores a URL and a credential, returning the URL with a local-time query stamp and the
 * credential Base64-encoded from UTF-8.
 */
using System;
using System.Text;

namespace Spoke.Galrerel.Libs
{
    public class HttpParams
    {
        private string _url;
        private string _basic;

        public HttpParams() { }
        public HttpParams(string _url) { this.url = _url; }
        public HttpParams(string _url, string _basic) { this.url = _url; this.basic = _basic; }
        public string url
        {
            get
            {
                if (string.IsNullOrEmpty(_url)) { return null; }
                // "a?x=1" gains "&t=" plus the time to the second, while a URL without "?" gains
                // "?t=" instead.
                var s = (_url.Contains("?") ? "&" : "?") + "t=" + DateTime.Now.ToString("yyyyMMddHHmmss");
                return string.Format("{0}{1}",_url,s);
            }
            set { _url = value; }
        }
        public string basic
        {
            get
            {
                // Null or empty stays null rather than encoding to an empty string.
                if (string.IsNullOrEmpty(_basic)) { return null; }
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(_basic));
            }
            set { _basic = value; }
        }
    }
}
