using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace FileManage.Tests
{
	/// <summary>
	/// A browser for the site that the test command starts: keeps the session cookie, follows
	/// redirects, and posts a page's form back with the values it holds, as a browser does.
	/// </summary>
	public class SiteClient
	{
		public static readonly string Root = System.Configuration.ConfigurationManager.AppSettings["SiteRoot"];
		readonly CookieContainer cookies = new CookieContainer();
		public string Html = "";
		public Uri Url = new Uri(Root);

		public string Get(string path)
		{
			return Send(new Uri(Url, path), null, null);
		}

		/// <summary>
		/// Posts the current page's form with its fields, changed by the given name/value pairs
		/// (a null value removes a field; "name.x" and "name.y" press an image button).
		/// </summary>
		public string Post(params string[] changes)
		{
			Dictionary<string, string> fields = FormFields(Html);
			for (int i = 0; i < changes.Length; i += 2)
			{
				if (changes[i + 1] == null) fields.Remove(changes[i]);
				else fields[changes[i]] = changes[i + 1];
			}
			StringBuilder body = new StringBuilder();
			foreach (KeyValuePair<string, string> field in fields)
				body.Append(body.Length == 0 ? "" : "&").Append(WebUtility.UrlEncode(field.Key)).Append('=').Append(WebUtility.UrlEncode(field.Value));
			Match action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			Uri target = action.Success ? new Uri(Url, WebUtility.HtmlDecode(action.Groups[1].Value)) : Url;
			return Send(target, Encoding.UTF8.GetBytes(body.ToString()), "application/x-www-form-urlencoded");
		}

		/// <summary>
		/// Posts the current page's form as multipart/form-data with one file.
		/// </summary>
		public string PostFile(string fileField, string fileName, byte[] content, params string[] changes)
		{
			Dictionary<string, string> fields = FormFields(Html);
			for (int i = 0; i < changes.Length; i += 2)
				fields[changes[i]] = changes[i + 1];
			string boundary = "----FileManageTest" + Guid.NewGuid().ToString("N");
			MemoryStream body = new MemoryStream();
			foreach (KeyValuePair<string, string> field in fields)
				Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
			Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
			body.Write(content, 0, content.Length);
			Write(body, "\r\n--" + boundary + "--\r\n");
			return Send(Url, body.ToArray(), "multipart/form-data; boundary=" + boundary);
		}

		static void Write(Stream stream, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}

		public byte[] Download(string path)
		{
			using (WebClient client = new WebClient())
			{
				client.Headers.Add(HttpRequestHeader.Cookie, cookies.GetCookieHeader(new Uri(Root)));
				return client.DownloadData(new Uri(Url, path));
			}
		}

		string Send(Uri url, byte[] body, string contentType)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.CookieContainer = cookies;
			request.Timeout = 120000;
			if (body != null)
			{
				request.Method = "POST";
				request.ContentType = contentType;
				using (Stream stream = request.GetRequestStream())
					stream.Write(body, 0, body.Length);
			}
			HttpWebResponse response;
			try { response = (HttpWebResponse)request.GetResponse(); }
			catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
			using (response)
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				Url = response.ResponseUri;
				Html = reader.ReadToEnd();
			}
			return Html;
		}

		/// <summary>
		/// The fields a browser would send for the page's form: hidden, text and password inputs,
		/// checked boxes, selected options and text areas.
		/// </summary>
		public static Dictionary<string, string> FormFields(string html)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (Match input in Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
			{
				string type = Attribute(input.Value, "type") ?? "text";
				string name = Attribute(input.Value, "name");
				if (name == null) continue;
				type = type.ToLower();
				bool isChecked = Regex.IsMatch(input.Value, "\\schecked\\b", RegexOptions.IgnoreCase);
				if (type == "hidden" || type == "text" || type == "password" || ((type == "checkbox" || type == "radio") && isChecked))
					fields[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
			}
			foreach (Match select in Regex.Matches(html, "<select\\b[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				string name = Attribute(select.Value, "name");
				Match option = Regex.Match(select.Groups[1].Value, "<option\\b[^>]*\\bselected\\b[^>]*>", RegexOptions.IgnoreCase);
				if (!option.Success) option = Regex.Match(select.Groups[1].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase);
				if (name != null && option.Success) fields[name] = Attribute(option.Value, "value") ?? "";
			}
			foreach (Match area in Regex.Matches(html, "<textarea\\b[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				string name = Attribute(area.Value, "name");
				if (name != null) fields[name] = WebUtility.HtmlDecode(area.Groups[1].Value);
			}
			return fields;
		}

		static string Attribute(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\s" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase);
			if (!m.Success) return null;
			return WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);
		}

		/// <summary>
		/// Opens the login page (or a page that sends a visitor without a session there) and logs in; the
		/// answer is the page that the login posts back.
		/// </summary>
		public static SiteClient LogIn(string userId, string password, string page = "FrameWork/ComForm/FrmLogin.aspx")
		{
			SiteClient site = new SiteClient();
			site.Get(page);
			site.Post("Tb_UserID", userId, "Tb_PassWord", password, "ImgBtn_OK.x", "5", "ImgBtn_OK.y", "5");
			return site;
		}
	}
}
