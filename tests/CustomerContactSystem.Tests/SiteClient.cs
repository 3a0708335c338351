using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace CustomerContactSystem.Tests
{
    /// <summary>
    /// A browser-like client for the running site: keeps its cookies, follows no redirect by itself,
    /// and posts a page back with its hidden fields, as a browser posts a Web Forms page.
    /// </summary>
    public class SiteClient
    {
        public const string Root = "http://127.0.0.1:8080/";
        public const string Prefix = "ctl00$ContentPlaceHolder1$";
        private readonly HttpClient _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });

        /// <summary>A file (field, file name, bytes) for the next PostBack to send as multipart form data.</summary>
        public System.Tuple<string, string, byte[]> Upload { get; set; }

        public HttpResponseMessage Last { get; private set; }
        public string Html { get; private set; }
        public string Location { get { return Last.Headers.Location == null ? null : Last.Headers.Location.OriginalString; } }

        public string Get(string path)
        {
            return Read(_http.GetAsync(Root + path).Result);
        }

        /// <summary>Posts the page last fetched back to path; field names other than __X and a.$b get the content prefix.</summary>
        public string PostBack(string path, string button, params string[] fields)
        {
            var form = Regex.Matches(Html, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            for (var i = 0; i + 1 < fields.Length; i += 2)
            {
                form[Name(fields[i])] = fields[i + 1];
            }
            foreach (var key in form.Where(f => f.Value == null).Select(f => f.Key).ToList()) form.Remove(key);
            if (button != null) form[Name(button)] = "x";
            if (Upload == null) return Read(_http.PostAsync(Root + path, new FormUrlEncodedContent(form)).Result);
            var multipart = new MultipartFormDataContent();
            foreach (var field in form) multipart.Add(new StringContent(field.Value), field.Key);
            multipart.Add(new ByteArrayContent(Upload.Item3), Name(Upload.Item1), Upload.Item2);
            Upload = null;
            return Read(_http.PostAsync(Root + path, multipart).Result);
        }

        /// <summary>Gets the page, posts it back with the button and fields, and returns where it redirected to.</summary>
        public string Submit(string page, string button, params string[] fields)
        {
            Get(page);
            PostBack(page, button, fields);
            return Location;
        }

        public void LogIn(string username, string password)
        {
            Get("Login.aspx");
            PostBack("Login.aspx", "LoginUser", "Username", username, "Password", password);
        }

        public string Text(string id)
        {
            var m = Regex.Match(Html, "id=\"ctl00_ContentPlaceHolder1_" + id + "\"[^>]*>([^<]*)<");
            return m.Success ? m.Groups[1].Value : null;
        }

        private static string Name(string field)
        {
            return field.Contains("$") || field.StartsWith("__") ? field : Prefix + field;
        }

        private string Read(HttpResponseMessage response)
        {
            Last = response;
            return Html = response.Content.ReadAsStringAsync().Result;
        }
    }
}
