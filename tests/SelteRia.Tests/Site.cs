using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NPOI.HSSF.UserModel;
using Xunit;

// one site and one database: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelteRia.Tests
{
    /// <summary>A browser session on the running site: GET a page, then post its form back as WebForms does.</summary>
    public class Site
    {
        /// <summary>
        /// SELTERIA_URL, when set, points the tests at another site.
        /// </summary>
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("SELTERIA_URL") ?? "http://127.0.0.1:8088";

        readonly HttpClient http;
        public string Url { get; private set; }
        public string Html { get; private set; }
        public HttpResponseMessage Response { get; private set; }
        /// <summary>The last response that was not a page, such as an export.</summary>
        public byte[] Body { get; private set; }

        public Site()
        {
            // The cookie container keeps the session cookie, so a login holds for every later
            // request of this Site. A request running past three minutes fails.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
            { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromMinutes(3) };
        }

        public static async Task<Site> LoggedIn(string user = "admin")
        {
            var site = new Site();
            await site.Get("/Login.aspx");
            // Posted as the login page's own form, so its hidden fields go along with the
            // credentials.
            await site.Post(new() { ["UserName"] = user, ["Password"] = "secret", ["ddlLanguage"] = "zh-CN", ["btnLoginIn"] = "登录" });
            return site;
        }

        /// <summary>A logged-in user's session on a page.</summary>
        public static async Task<Site> Opened(string path, string user = "admin")
        {
            var site = await LoggedIn(user);
            await site.Get(path);
            return site;
        }

        public async Task<string> Get(string path) => await Read(await http.GetAsync(path));

        /// <summary>Posts the current page's form: its hidden fields and selected values, overridden by the values given.</summary>
        public async Task<string> Post(Dictionary<string, string> values)
        {
            var form = FormFields();
            // Given values override the page's fields.
            foreach (var kv in values) form[kv.Key] = kv.Value;
            // Url is the path of the last response, so after a redirect the form goes back where
            // the browser landed.
            return await Read(await http.PostAsync(Url, new FormUrlEncodedContent(form)));
        }

        /// <summary>A postback raised by a control, as __doPostBack does.</summary>
        public Task<string> PostBack(string eventTarget, string eventArgument = "", Dictionary<string, string> values = null)
        {
            // The event fields are set after copying the values, so they override any given there.
            var all = new Dictionary<string, string>(values ?? new()) { ["__EVENTTARGET"] = eventTarget, ["__EVENTARGUMENT"] = eventArgument };
            return Post(all);
        }

        /// <summary>The click of an image button: its x/y coordinates.</summary>
        public Task<string> Click(string imageButtonName, Dictionary<string, string> values = null)
        {
            // WebForms recognises an image button click by the name.x and name.y fields; any
            // coordinates will do.
            var all = new Dictionary<string, string>(values ?? new()) { [imageButtonName + ".x"] = "5", [imageButtonName + ".y"] = "5" };
            return Post(all);
        }

        async Task<string> Read(HttpResponseMessage response)
        {
            Response = response;
            // RequestUri is that of the final request after redirects.
            Url = response.RequestMessage.RequestUri.PathAndQuery;
            var media = response.Content.Headers.ContentType?.MediaType ?? "";
            // Only text responses replace Html. After an export, Html is still the last page, so
            // later posts keep using its form and the export goes to Body.
            if (media.StartsWith("text/"))
                Html = await response.Content.ReadAsStringAsync();
            else
                Body = await response.Content.ReadAsByteArrayAsync();
            return Html;
        }

        /// <summary>The form fields a browser would send: inputs with a value, checked boxes, selected options.</summary>
        public Dictionary<string, string> FormFields()
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                var tag = m.Value;
                var name = Attr(tag, "name");
                var type = Attr(tag, "type") ?? "text";
                // Buttons are left out here; only the clicked one is sent, through Click.
                if (name == null || type is "submit" or "image" or "button") continue;
                // Unchecked boxes and radios are not sent, as in a browser.
                if ((type is "checkbox" or "radio") && !tag.Contains("checked")) continue;
                // A checked box without a value sends "on", as browsers do.
                form[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type is "checkbox" or "radio" ? "on" : ""));
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>");
                // With no selected option the first one is sent; a select with no options sends
                // nothing.
                var chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null) form[WebUtility.HtmlDecode(m.Groups[1].Value)] = WebUtility.HtmlDecode(Attr(chosen.Value, "value") ?? "");
            }
            return form;
        }

        static string Attr(string tag, string name)
        {
            // The leading whitespace keeps an attribute whose name merely ends in this name from
            // matching.
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>The rows of the first sheet of the exported workbook, each as its cells' text.</summary>
        public List<string[]> Sheet()
        {
            var sheet = Workbook().GetSheetAt(0);
            var rows = new List<string[]>();
            // Rows that were never written come back null and are skipped.
            for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                if (sheet.GetRow(i) != null)
                    rows.Add(sheet.GetRow(i).Cells.Select(c => c.ToString()).ToArray());
            return rows;
        }

        public HSSFWorkbook Workbook() => new HSSFWorkbook(new MemoryStream(Body));

        /// <summary>The text of a control of the page's content, such as a label.</summary>
        public string Text(string id) => Regex.Match(Html, "id=\"ctl00_MainContent_" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;

        public string[] Texts(params string[] ids) => ids.Select(Text).ToArray();

        /// <summary>The alerts the page registered.</summary>
        public IEnumerable<string> Alerts() => Regex.Matches(Html, "alert\\('([^']*)'\\)").Select(m => m.Groups[1].Value);

        /// <summary>The rows of the table with this id, each as its cells' text.</summary>
        public List<string[]> Table(string id)
        {
            var table = Regex.Match(Html, "<table[^>]*id=\"" + id + "\"[^>]*>(.*?)</table>", RegexOptions.Singleline);
            // A missing table fails the test with its id.
            Assert.True(table.Success, "no table " + id);
            return Regex.Matches(table.Groups[1].Value, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)
                .Select(r => Regex.Matches(r.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline)
                    .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]*>", "")).Trim()).ToArray())
                .ToList();
        }
    }
}
