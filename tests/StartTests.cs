/*
 * Drives the running site over HTTP through SiteClient, checking the pages a user meets from login
 * to the error page. Each test makes fresh users and file records through the TestData helpers and
 * the program's own classes. It then fetches pages with a SiteClient that keeps its login between
 * calls, and asserts on the HTML, the final URL or database counts. Two helpers cover what
 * SiteClient does not: ReceiveMail plays a minimal SMTP server on a loopback listener to catch the
 * registration mail and decode its body, and RedirectOf reads a raw Location header.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MiddleClass.FileManage;
using StructuralClass.FileManage;
using Xunit;
using static FileManage.Tests.TestData;

namespace FileManage.Tests
{
	/// <summary>
	/// Issue 6: the program starts as its users run it: login, desktop frames, change password, About,
	/// the error page. Each test logs in as a user of its own (a user stays "online" for a minute).
	/// </summary>
	public class StartTests
	{
		[Fact]
		public void IndexWithoutSessionLeadsToTheLoginPage()
		{
			// A new SiteClient carries no login, so index.aspx sends it on to the login page;
			// site.Url is asserted to be that page, not index.aspx.
			SiteClient site = new SiteClient();
			site.Get("FrameWork/ComForm/index.aspx");
			Assert.EndsWith("/FileManage/FrameWork/ComForm/FrmLogin.aspx?IsClose=0", site.Url.AbsoluteUri);
			Assert.Contains("name=\"Tb_UserID\"", site.Html);
			Assert.Contains("name=\"Tb_PassWord\"", site.Html);
			Assert.Contains("name=\"ImgBtn_OK\"", site.Html);
		}

		[Fact]
		public void LogInOpensTheDesktopFrames()
		{
			// After LogInFromIndex, relative paths such as "index.aspx" resolve under
			// FrameWork/ComForm, as the path check in the loop below relies on.
			SiteClient site = LogInFromIndex(NewUser());
			site.Get("index.aspx");
			Assert.Contains("<frame name=\"topframe\" src=\"FrmTop.aspx\"", site.Html);
			Assert.Contains("<frame name=\"desktop\" src=\"DeskTop.aspx\"", site.Html);
			site.Get("DeskTop.aspx");
			Assert.Contains("<frame name=\"leftframe\" src=\"MenuTreeManage.aspx\">", site.Html);
			Assert.Contains("<frame name=\"showhide\" src=\"ShowHide.aspx\"", site.Html);
			Assert.Contains("<frame name=\"titleframe\" src=\"FrmTitle.aspx?FormName=DeskMain.aspx\"", site.Html);
			Assert.Contains("<frame name=\"mainframe\" src=\"DeskMain.aspx\">", site.Html);
			foreach (string frame in new[] { "FrmTop.aspx", "MenuTreeManage.aspx", "ShowHide.aspx", "FrmTitle.aspx?FormName=DeskMain.aspx", "DeskMain.aspx" })
			{
				site.Get(frame);
				// Split('?')[0] drops the query before the path check, e.g.
				// "FrmTitle.aspx?FormName=DeskMain.aspx" becomes "FrmTitle.aspx"; a redirect to
				// the error page would fail it.
				Assert.Contains("/FrameWork/ComForm/" + frame.Split('?')[0], site.Url.AbsolutePath);
			}
		}

		[Fact]
		public void FrmTopShowsUserDepartmentAndPosition()
		{
			string user = NewUser();
			SiteClient site = LogInFromIndex(user);
			site.Get("FrmTop.aspx");
			// NewUser's defaults (department 12, position 职员, name "用户" plus the id) decide this
			// header, which shows the id both in the name and in brackets.
			Assert.Contains("当前用户:用户" + user + "(" + user + ")&nbsp;&nbsp;&nbsp;部门:业务部&nbsp;&nbsp;&nbsp;职位:职员", site.Html);
			Assert.Contains("src='CommImage/logo.gif'", site.Html);
		}

		[Fact]
		public void MenuIsBuiltFromTheDatabaseForTheRole()
		{
			// Menu node keys join the parent and child codes, e.g. '002_00201'; top-level groups
			// hang under '0', as '0_003'.
			SiteClient site = LogInFromIndex(NewUser("JS02"));
			site.Get("MenuTreeManage.aspx");
			Assert.Contains("当前角色:普通用户", site.Html);
			Assert.Contains("<script type=\"text/javascript\" src=\"../SubTreeView/TreeView.js\"></script>", site.Html);
			Assert.Contains("tree.nodes['002_00201'] = 'text:企业文档;url:../../FileManage/CommFile.aspx;';", site.Html);
			Assert.Contains("tree.nodes['003_00302'] = 'text:修改密码;url:../CommForm/frmChangePw.aspx;';", site.Html);
			Assert.Contains("tree.nodes['0_003'] = 'text:个人设置;';", site.Html);
			Assert.Contains("tree.setTarget('mainframe');", site.Html);
			Assert.DoesNotContain("部门管理", site.Html);

			// The JS01 user is checked in its own client, so the two logins stay apart.
			SiteClient admin = LogInFromIndex(NewUser("JS01"));
			admin.Get("MenuTreeManage.aspx");
			Assert.Contains("当前角色:系统管理员", admin.Html);
			Assert.Contains("tree.nodes['001_00101'] = 'text:部门管理;url:../Popedom/DeptMain.aspx;';", admin.Html);

			// Get also returns the body, so the script file can be checked directly; the path
			// climbs from ComForm to the sibling SubTreeView folder.
			Assert.Contains("function TreeView(name)", admin.Get("../SubTreeView/TreeView.js"));
		}

		[Fact]
		public void FrmTitleShowsWhereTheMenuItemIs()
		{
			SiteClient site = LogInFromIndex(NewUser());
			site.Get("FrmTitle.aspx?FormName=DeskMain.aspx");
			Assert.Contains("当前位置:系统管理/系统介绍", site.Html);
			// FormName is escaped so the relative path with its slashes arrives as one query
			// value.
			site.Get("FrmTitle.aspx?FormName=" + Uri.EscapeDataString("../../FileManage/CommFile.aspx"));
			Assert.Contains("当前位置:文档管理/企业文档", site.Html);
			site.Get("FrmTitle.aspx?FormName=nothere.aspx");
			Assert.Contains("当前位置:未知位置/未知模块", site.Html);
		}

		[Fact]
		public void DeskMainListsTheFilesAndTheUnregisteredNotice()
		{
			// Dates go in as text because the record classes take strings.
			string user = NewUser(), other = NewUser(), now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			FileManageClass files = new FileManageClass();
			// A library folder only this user reads (he audits it), with one document read 6 times and downloaded 4 times
			// (more than other tests give theirs, which this user may see too).
			string docDir = NewId("D"), doc = "文档" + docDir;
			Assert.Equal(1, files.AddDocDirInfo(new DocDirInf { pDirID = docDir, pDocID = "T6", pDirName = docDir, pParentID = NewId("P"), pAuditer = user, pReadDept = "", pCreater = user, pCreateDate = now, pRemark = "" }));
			Assert.Equal(1, files.AddDocFilesInfo(new DocFilesInf { pDocID = "T6", pDirID = docDir, pFileID = docDir + ".txt", pFileImage = "<img src=FileType/txt.gif>", pFileName = doc, pFileSize = "2048", pState = "12", pCreateID = user, pCreater = user, pCreateDate = now, pRemarks = "" }));
			// SysID is given by the database, so it is looked up by the file name, which is unique
			// because it embeds the NewId folder id.
			string docId = Scalar("select SysID from File_DocFiles where FileName=@p0", doc);
			// Six type "11" and four type "12" entries; the page must then show 阅读(6) and 下载(4),
			// so 11 counts as a read and 12 as a download.
			foreach (string type in new[] { "11", "11", "11", "11", "11", "11", "12", "12", "12", "12" })
				Assert.Equal(1, files.AddDocOperLog(new DocOperLog { pFileID = docId, pType = type, pOperName = user, pOperDate = now }));
			// A personal file of the user, read twice, and one of another user shared with him.
			string mine = AddUserFile(files, user, now), shared = AddUserFile(files, other, now);
			foreach (string type in new[] { "11", "11" })
				Assert.Equal(1, files.AddUserOperLog(new UserOperLog { pFileID = Scalar("select SysID from File_UserFiles where FileName=@p0", mine), pType = type, pOperName = user, pOperDate = now }));
			// Shares the other user's file with this user, so it should appear in Td_ShareFile.
			files.SetShareUserFiles(Scalar("select SysID from File_UserFiles where FileName=@p0", shared), "", "", user);

			SiteClient site = LogInFromIndex(user);
			// Rows alternate in colour, and the odd ones close their link with </A>.
			string html = site.Get("DeskMain.aspx").Replace("</A>", "</a>");
			Assert.Contains("软件版本:1.3 , 软件未注册", html);
			// The stored size "2048" must show as "(2KB)"; parentheses are escaped because this is
			// a regex, and the names need no escaping because NewId adds only hex digits.
			Assert.Matches("id=\"Td_DocFile\"[^>]*>.*<img src=FileType/txt.gif><a href='javascript:;'  onclick='javascript:ShowDocFileDetail\\(" + docId + "\\);'> " + doc + "</a>.*\\(2KB\\)", html);
			Assert.Matches("id=\"Td_UserFile\"[^>]*>.*ShowUserFileDetail\\(\\d+\\);'> " + mine + "</a>", html);
			Assert.Matches("id=\"Td_ShareFile\"[^>]*>.*ShowUserFileDetail\\(\\d+\\);'> " + shared + "</a>", html);
			Assert.Matches("id=\"Td_UserFileStat\"[^>]*>.*'> " + mine + "\\[阅读\\(2\\)\\]</a>", html);
			Assert.Matches("id=\"Td_DocRead\"[^>]*>.*'> " + doc + "\\[阅读\\(6\\)\\]</a>", html);
			Assert.Matches("id=\"Td_DocDown\"[^>]*>.*'> " + doc + "\\[下载\\(4\\)\\]</a>", html);
			// The icon path written into pFileImage must be served as a real file, not an error
			// page.
			Assert.Equal(43, site.Download("FileType/txt.gif").Length);
		}

		/// <summary>
		/// Adds a personal folder and one 100-byte file for the user and returns the file's name,
		/// unique through the folder id; callers find its SysID by that name.
		/// </summary>
		static string AddUserFile(FileManageClass files, string user, string now)
		{
			string dir = NewId("U"), name = "文件" + dir;
			Assert.Equal(1, files.AddUserDirInfo(new UserDirInf { pDirID = dir, pUserID = user, pDirName = dir, pParentID = NewId("P"), pCreater = user, pCreateDate = now, pRemark = "" }));
			Assert.Equal(1, files.AddUserFilesInfo(new UserFilesInf { pDirID = dir, pFileID = dir + ".txt", pFileImage = "<img src=FileType/txt.gif>", pFileName = name, pFileSize = "100", pCreateID = user, pCreater = user, pCreateDate = now, pRemarks = "" }));
			return name;
		}

		[Fact]
		public void ChangedPasswordIsTheOneTheNextLoginNeeds()
		{
			string user = NewUser();
			// The change-password page is opened without logging in; the user id is typed into the
			// form.
			SiteClient site = new SiteClient();
			site.Get("FrameWork/CommForm/frmChangePw.aspx");
			// A wrong old password is refused with an alert.
			site.Post("Tb_UserID", user, "Tb_BPW", "wrong", "Tb_NPW", "new", "Tb_JPW", "new", "Btn_OK", "确定");
			Assert.Contains("alert('输入的用户帐号不存在或口令输入错误,请重新输入!')", site.Html);
			// A confirmation that differs changes nothing, even with no client script.
			Assert.DoesNotContain("alert(", site.Post("Tb_UserID", user, "Tb_BPW", "pw", "Tb_NPW", "new", "Tb_JPW", "other", "Btn_OK", "确定"));
			site.Post("Tb_UserID", user, "Tb_BPW", "pw", "Tb_NPW", "new", "Tb_JPW", "new", "Btn_OK", "确定");
			Assert.Contains("alert('密码修改成功!')", site.Html);

			// SiteClient.LogIn, not TestData.LogIn, so a refused login is returned to be asserted
			// instead of failing the test.
			Assert.Contains("alert('输入的用户密码不正确,请重新输入!')", SiteClient.LogIn(user, "pw").Html);
			Assert.Contains("OpenNewAndColseParent(0)", SiteClient.LogIn(user, "new").Html);
		}

		[Fact]
		public void AboutShowsUnregisteredAndRegisteringLeavesItSo()
		{
			SiteClient site = LogInFromIndex(NewUser());
			site.Get("../CommForm/About.aspx");
			Assert.Contains("软件未注册", site.Html);
			Assert.DoesNotContain("软件已注册", site.Html);
			// The page shows the host's machine id upper-cased, so the test needs /etc/machine-id
			// on the machine running it.
			Assert.Contains("value=\"" + File.ReadAllText("/etc/machine-id").Trim().ToUpper() + "\"", site.Html);
			site.Post("Tb_RegCode", "AAAAAAAAAAA=", "Btn_Reg", "注册");
			site.Get("../CommForm/About.aspx");
			Assert.Contains("软件未注册", site.Html);
			// Besides the page text, the registration table must still be empty.
			Assert.Equal("0", Scalar("select count(*) from Pdm_SysData"));
		}

		[Fact]
		public void ApplyForRegistrationMailsTheCompanyAndTheVerificationCode()
		{
			SiteClient site = LogInFromIndex(NewUser());
			site.Get("../CommForm/About.aspx");
			// The verification code is read from the page's own form so the mail can be checked
			// against it.
			string company = NewId("Comp"), code = SiteClient.FormFields(site.Html)["Tb_VerifyCode"];
			// The listener is started before the post so the site's mail connection finds it;
			// ReceiveMail runs on its own task because AcceptTcpClient blocks.
			TcpListener smtp = new TcpListener(IPAddress.Loopback, 25);
			smtp.Start();
			try
			{
				Task<string> mail = Task.Run(() => ReceiveMail(smtp, company));
				site.Post("Tb_CompName", company, "Btn_ApplyReg", "申请注册码");
				// Wait returns false after 60 seconds; the finally block stops the listener either
				// way, freeing the port.
				Assert.True(mail.Wait(TimeSpan.FromSeconds(60)));
				Assert.Contains("RCPT TO:<support@registration.example>", mail.Result);
				Assert.Contains("公司名称：" + company + ",校验码：" + code, mail.Result);
			}
			finally { smtp.Stop(); }
		}

		/// <summary>
		/// Speaks the few SMTP replies a client needs, until a mail holds the text; answers the commands and the
		/// mail, its body decoded (base64 or quoted-printable).
		/// </summary>
		static string ReceiveMail(TcpListener smtp, string text)
		{
			// The deadline is checked only between connections; a session whose mail lacks the
			// text is dropped and the next connection awaited.
			for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end;)
			{
				using (TcpClient client = smtp.AcceptTcpClient())
				{
					// A stalled client makes ReadLine throw after 20 seconds instead of hanging
					// the test.
					client.ReceiveTimeout = 20000;
					StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
					// SMTP needs CRLF line ends, and AutoFlush sends each reply before the next
					// read.
					StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
					StringBuilder commands = new StringBuilder(), data = null, mail = new StringBuilder();
					writer.WriteLine("220 localhost");
					for (string line; (line = reader.ReadLine()) != null;)
					{
						// While data is being collected, lines are kept verbatim up to the lone
						// ".".
						if (data != null && line != ".") { data.Append(line).Append("\r\n"); continue; }
						if (data != null) { mail.Append(data); data = null; writer.WriteLine("250 OK"); continue; }
						commands.AppendLine(line);
						// Only the first four characters are compared, upper-cased, e.g. "ehlo
						// localhost" gives "EHLO"; every verb but QUIT and DATA gets "250 OK".
						string verb = line.Length < 4 ? line : line.Substring(0, 4).ToUpper();
						if (verb == "QUIT") { writer.WriteLine("221 Bye"); break; }
						if (verb == "DATA") data = new StringBuilder();
						writer.WriteLine(verb == "DATA" ? "354 End data with <CRLF>.<CRLF>" : "250 OK");
					}
					string message = mail.ToString();
					// With no blank line IndexOf gives -1, so split is 0: headers are empty and
					// the whole message is the body.
					int split = Math.Max(0, message.IndexOf("\r\n\r\n"));
					string headers = message.Substring(0, split), body = message.Substring(split);
					// Without the header the group is empty and the body is left as sent.
					string encoding = Regex.Match(headers, "Content-Transfer-Encoding:\\s*(\\S+)", RegexOptions.IgnoreCase).Groups[1].Value.ToLower();
					// Whitespace is removed first because base64 bodies are broken into lines.
					if (encoding == "base64") body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, "\\s", "")));
					if (encoding == "quoted-printable") body = DecodeQuotedPrintable(body);
					// Commands come first so the caller can check the RCPT TO line as well as the
					// decoded body.
					if (body.Contains(text)) return commands + headers + body;
				}
			}
			// An empty result fails the caller's Contains checks.
			return "";
		}

		static string DecodeQuotedPrintable(string text)
		{
			// Soft line breaks "=\r\n" are removed before escapes are read.
			byte[] bytes = Encoding.ASCII.GetBytes(text.Replace("=\r\n", ""));
			MemoryStream decoded = new MemoryStream();
			for (int i = 0; i < bytes.Length; i++)
			{
				// "=E5" becomes byte 0xE5; an "=" not followed by two hex digits is kept as is.
				bool escape = bytes[i] == '=' && i + 2 < bytes.Length && Uri.IsHexDigit((char)bytes[i + 1]) && Uri.IsHexDigit((char)bytes[i + 2]);
				decoded.WriteByte(escape ? Convert.ToByte(Encoding.ASCII.GetString(bytes, i + 1, 2), 16) : bytes[i]);
				if (escape) i += 2;
			}
			// Bytes are gathered first and decoded once as UTF-8, so a character split over
			// several escapes comes back whole.
			return Encoding.UTF8.GetString(decoded.ToArray());
		}

		/// <summary>
		/// Where a page redirects to. Mono's Response.Redirect sends the error text's UTF-8 bytes unencoded in
		/// Location; a browser reads them as UTF-8, HttpWebRequest as Latin-1, so the test reads Location itself.
		/// </summary>
		static string RedirectOf(string path)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(SiteClient.Root), path));
			// Turning off redirects leaves the Location header readable.
			request.AllowAutoRedirect = false;
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				return Encoding.UTF8.GetString(Encoding.GetEncoding("iso-8859-1").GetBytes(response.Headers["Location"]));
		}

		[Fact]
		public void AccessErrorShowsTheErrorThatBasePageAndGlobalPass()
		{
			SiteClient site = new SiteClient();
			// Both requests carry no session: DeskMain.aspx is refused by the page itself,
			// NoSuchPage.aspx by the site-wide handler.
			string basePage = RedirectOf("FrameWork/ComForm/DeskMain.aspx"), global = RedirectOf("FrameWork/ComForm/NoSuchPage.aspx");
			Assert.StartsWith("/FileManage/FrameWork/CommForm/AccessError.aspx?pError=", basePage);
			// The Location value is a root-relative path, so Get resolves it against the host.
			site.Get(basePage);
			Assert.Contains("<div id=\"pErrorInf\" style=\"color:red\">当前用户没有权限访问此页面或者访问超过时间,如果想访问此页面请联系管理员!</div>", site.Html);
			Assert.Contains("发生错误页面:/FileManage/FrameWork/ComForm/DeskMain.aspx", site.Html);
			Assert.Contains("<A href=mailto: admin@localhost>", site.Html);
			Assert.StartsWith("/FileManage/FrameWork/CommForm/AccessError.aspx?pError=", global);
			site.Get(global);
			Assert.Contains("<div id=\"pErrorInf\" style=\"color:red\">系统没有此页。</div>", site.Html);
			Assert.Contains("发生错误页面:/FileManage/FrameWork/ComForm/NoSuchPage.aspx", site.Html);
			// The tree pages and the user editor check the login as BasePage does.
			Assert.StartsWith("/FileManage/FrameWork/CommForm/AccessError.aspx?pError=", RedirectOf("FrameWork/Popedom/DeptTree.aspx"));
			Assert.StartsWith("/FileManage/FrameWork/CommForm/AccessError.aspx?pError=", RedirectOf("FrameWork/Popedom/UsersEdit.aspx?pUserID=ADMINSYS&pDisplayType=2"));
		}

		[Fact]
		public void LogInRefusesWithItsMessage()
		{
			// enable "0" makes a disabled account, and NewId("T6") an id never registered; both
			// get the same message.
			string user = NewUser(), disabled = NewUser(enable: "0");
			Assert.Contains("alert('输入的用户密码不正确,请重新输入!')", SiteClient.LogIn(user, "wrong").Html);
			Assert.Contains("alert('输入的用户帐号不存在或帐号已经被禁止,请重新输入其它帐号!')", SiteClient.LogIn(NewId("T6"), "pw").Html);
			Assert.Contains("alert('输入的用户帐号不存在或帐号已经被禁止,请重新输入其它帐号!')", SiteClient.LogIn(disabled, "pw").Html);

			// An empty password stops at the required-field message, and no login script is sent.
			SiteClient empty = SiteClient.LogIn(user, "");
			Assert.Matches("<span id=\"Rfv_Pw\"[^>]*style=\"color:Red;\">请输入用户密码!</span>", empty.Html);
			Assert.DoesNotContain("OpenNewAndColseParent(", empty.Html);

			// Opening index.aspx after login marks the user online, so a second login is refused.
			LogInFromIndex(user).Get("index.aspx");
			Assert.Contains("alert('您所使用的登录ID已经在线了！您不能重复登录！')", SiteClient.LogIn(user, "pw").Html);
		}
	}
}
