/*
 * Drives the personal file pages over HTTP with SiteClient sessions, logging in fresh users and
 * roles made through TestData, and checks the markup each page returns. The private helpers chain:
 * NewFolder and Upload post the pages' own forms, and Upload finds the new file's SysID through
 * FileSysId, which reads it back from the folder list. Row, PageTo and Cells pick single table
 * rows and cell texts out of returned HTML. Each SiteClient holds its own session cookie, so one
 * test can act as several users at once. Every Post resends the form of the page last fetched, so
 * each post follows a Get of the right page.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using GcPopedom.PdmClassStructuralClass;
using GcPopedom.PopedomClass;
using MiddleClass.FileManage;
using StructuralClass.FileManage;
using Xunit;
using static FileManage.Tests.TestData;

namespace FileManage.Tests
{
	/// <summary>
	/// Issue 9: personal files (folders, quota bar, upload, rename, delete, detail, download, move),
	/// sharing, search and the per-role file options, driven through the pages as a user drives them.
	/// Each test logs in users and roles of its own (a user stays "online" for a minute).
	/// </summary>
	public class PersonalTests
	{
		/// <summary>
		/// Builds an absolute URL from the configured site root; every page here lives under its
		/// FileManage folder.
		/// </summary>
		static string Page(string path)
		{
			return SiteClient.Root + "FileManage/" + path;
		}

		/// <summary>New folder from the list's tool bar under a folder ("0" for the top); answers its DirID.</summary>
		static string NewFolder(SiteClient site, string parent, string name)
		{
			// Opens the parent's list first because the post below resends that page's form.
			site.Get(Page("QueryUserFile.aspx?pID=" + parent));
			// Posting the image button's x and y coordinates is how a browser reports a press of
			// that button.
			site.Post("ImgBtn_NewFolder.x", "4", "ImgBtn_NewFolder.y", "4");
			// Display type 1 opens the edit page for a new folder; the rename test below expects 2
			// for an existing one.
			Assert.Contains("UserDirsEdit.aspx?pDirID=" + parent + "&pDisplayType=1", site.Url.AbsoluteUri);
			// The new folder's ID is already filled into the edit form before saving, so it is
			// read here rather than after the save.
			string dir = SiteClient.FormFields(site.Html)["Tb_DirID"];
			site.Post("Tb_DirName", name, "Tb_Remark", "说明" + name, "Btn_Save", "保存");
			Assert.EndsWith("QueryUserFile.aspx?pID=" + parent, site.Url.AbsoluteUri);
			return dir;
		}

		/// <summary>Uploads a file into a folder through the upload dialog; answers the file's SysID.</summary>
		static string Upload(SiteClient site, string dir, string fileName, byte[] content, string title)
		{
			site.Get(Page("UserFilesUpLoad.aspx?pDirID=" + dir));
			// PostFile sends the dialog's other fields along with the file, so the title and
			// remark travel with the upload.
			site.PostFile("Gud_UpLoadFiles", fileName, content, "Tb_FileName", title, "Tb_Remark", "备注" + title, "Btn_Upload", "上传");
			// Success is a script that hands a numbered stored file name back to the opener, e.g.
			// "123.txt"; it carries no SysID, so the SysID is looked up by title below.
			Assert.Matches(@"<script>confirmSelect\('\d+\.\w+'\);</script>", site.Html);
			return FileSysId(site, dir, title);
		}

		/// <summary>The SysID of the file with this title in the list of a folder, or null.</summary>
		static string FileSysId(SiteClient site, string dir, string title)
		{
			site.Get(Page("QueryUserFile.aspx?pID=" + dir));
			// The trailing "<" stops a title from matching a longer title that starts with it. The
			// escaped title must be in its HTML-encoded form, as the rename test passes it.
			Match m = Regex.Match(site.Html, @"ShowUserFileDetail\((\d+)\)"">" + Regex.Escape(title) + "<");
			return m.Success ? m.Groups[1].Value : null;
		}

		/// <summary>
		/// Answers the whole markup of the first table row containing the text, or null when no row
		/// does. Singleline lets a row span lines, and the lazy match ends each row at its first
		/// closing tag.
		/// </summary>
		static string Row(string html, string text)
		{
			foreach (Match row in Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline))
				if (row.Value.Contains(text)) return row.Value;
			return null;
		}

		/// <summary>Pages a list with its pager until a row holds the text; answers the row.</summary>
		static string PageTo(SiteClient site, string pager, string text)
		{
			// Starts at 2 because the page already loaded is page 1; the loop ends as soon as a
			// row holds the text.
			for (int page = 2; Row(site.Html, text) == null; page++)
			{
				// Asserting that the pager offers the next page makes the test fail on the last
				// page instead of looping forever.
				Assert.Contains("__doPostBack('" + pager + "','" + page + "')", site.Html);
				site.Post("__EVENTTARGET", pager, "__EVENTARGUMENT", page.ToString());
			}
			return Row(site.Html, text);
		}

		static string[] Cells(string row)
		{
			// Strips the tags inside each cell and trims, so a cell holding a link compares as its
			// visible text.
			MatchCollection cells = Regex.Matches(row, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline);
			string[] texts = new string[cells.Count];
			for (int i = 0; i < cells.Count; i++) texts[i] = Regex.Replace(cells[i].Groups[1].Value, "<[^>]*>", "").Trim();
			return texts;
		}

		[Fact]
		public void UserSeesFoldersAndQuotaBarAndCreatesRenamesAndDeletesAFolder()
		{
			string user = NewUser(NewRole());
			SiteClient site = LogIn(user);
			site.Get(Page("UsersFile.aspx"));
			// The frameset's main frame opens the top-level list, whose parent ID is "0".
			Assert.Contains("<frame name=\"mainframe\" src=\"QueryUserFile.aspx?pID=0\">", site.Html);
			site.Get(Page("QueryUserFile.aspx?pID=0"));
			// A new user has used no space: a zero-width usage bar and the whole allowance
			// remaining.
			Assert.Contains("<img src=FileImage/Bar/BAR1.GIF height=8 width=0>", site.Html);
			Assert.Contains("剩余空间:100M", site.Html);

			string dir = NewFolder(site, "0", "目录" + user);
			site.Get(Page("UserTree.aspx"));
			// Tree node keys join parent and child IDs, e.g. "0_" plus the folder ID for a
			// top-level folder.
			Assert.Contains("tree.nodes['0_" + dir + "'] = 'text:目录" + user + ";url:QueryUserFile.aspx?pID=" + dir + ";';", site.Html);

			site.Get(Page("QueryUserFile.aspx?pID=" + dir));
			site.Post("ImgBtn_ModFolder.x", "4", "ImgBtn_ModFolder.y", "4");
			Assert.Contains("UserDirsEdit.aspx?pDirID=" + dir + "&pDisplayType=2", site.Url.AbsoluteUri);
			Assert.Equal("目录" + user, SiteClient.FormFields(site.Html)["Tb_DirName"]);
			site.Post("Tb_DirName", "改名" + user, "Btn_Save", "保存");
			site.Get(Page("UserTree.aspx"));
			Assert.Contains("text:改名" + user + ";url:QueryUserFile.aspx?pID=" + dir + ";", site.Html);
			// The old name must be gone from the whole tree, not just replaced in one node.
			Assert.DoesNotContain("目录" + user, site.Html);

			site.Get(Page("QueryUserFile.aspx?pID=" + dir));
			site.Post("ImgBtn_DelFolder.x", "4", "ImgBtn_DelFolder.y", "4");
			// The delete answers with an alert script at the very start of the reply.
			Assert.StartsWith("<script>alert('删除文档库目录成功!')</script>", site.Html);
			site.Get(Page("UserTree.aspx"));
			Assert.DoesNotContain("QueryUserFile.aspx?pID=" + dir + ";", site.Html);
		}

		[Fact]
		public void UploadedFileShowsInItsFolderAndItsDetailPageDownloadsItsOwnBytes()
		{
			string user = NewUser(NewRole());
			SiteClient site = LogIn(user);
			string dir = NewFolder(site, "0", "目录" + user);
			byte[] content = Encoding.UTF8.GetBytes("个人文档的内容 " + user);
			string sysId = Upload(site, dir, "report.txt", content, "报告" + user);
			Assert.NotNull(sysId);
			// The list row shows an icon chosen by the file's extension.
			Assert.Contains("<img src=FileType/txt.gif>", Row(site.Html, "报告" + user));

			site.Get(Page("ShowUserFileDetail.aspx?pSysID=" + sysId));
			Assert.Contains("<span id=\"Lab_Title\">报告" + user + "</span>", site.Html);
			Assert.Contains("value=\"目录" + user + "\"", site.Html);
			// The stored URL names the file by number under the user file store, keeping the
			// uploaded extension.
			string url = Regex.Match(site.Html, "<span id=\"Lab_URL\">([^<]*)</span>").Groups[1].Value;
			Assert.Matches(@"^/FileManage/EntpseFileDB/UserFile/\d+\.txt$", url);

			// The download link posts back and ends on the stored file's own URL, whose body is
			// the uploaded text.
			site.Post("__EVENTTARGET", "Lb_Download", "__EVENTARGUMENT", "");
			Assert.EndsWith(url, site.Url.AbsolutePath);
			Assert.Equal("个人文档的内容 " + user, site.Html);
			// A direct fetch with the session cookie gives back exactly the uploaded bytes.
			Assert.Equal(content, site.Download(url));

			site.Get(Page("ShowUserFileDetail.aspx?pSysID=" + sysId));
			// The count is 1 although the file was fetched more than once, so plain fetches of the
			// URL are not counted.
			Assert.Contains("<span id=\"Lab_DownloadNum\">1</span>", site.Html);
		}

		[Fact]
		public void RenamedFileIsListedUnderItsNewName()
		{
			string user = NewUser(NewRole());
			SiteClient site = LogIn(user);
			string dir = NewFolder(site, "0", "目录" + user);
			string sysId = Upload(site, dir, "a.txt", Encoding.UTF8.GetBytes("a"), "旧名" + user);

			site.Get(Page("UserFilesEdit.aspx?pSysID=" + sysId));
			Assert.Equal("旧名" + user, SiteClient.FormFields(site.Html)["Tb_FileName"]);
			// The apostrophe checks escaping on both paths that return the new name.
			site.Post("Tb_FileName", "新名'" + user, "Btn_Save", "保存");
			Assert.Contains("<script>confirmSelect('新名\\u0027" + user + "');</script>", site.Html);
			Assert.Equal(sysId, FileSysId(site, dir, "新名&#39;" + user));
			Assert.DoesNotContain("旧名" + user, site.Html);
		}

		[Fact]
		public void DeletedFileLeavesTheListAndCanNoLongerBeDownloaded()
		{
			string user = NewUser(NewRole());
			SiteClient site = LogIn(user);
			string dir = NewFolder(site, "0", "目录" + user);
			string sysId = Upload(site, dir, "gone.txt", Encoding.UTF8.GetBytes("gone"), "删除" + user);
			site.Get(Page("ShowUserFileDetail.aspx?pSysID=" + sysId));
			string url = Regex.Match(site.Html, "<span id=\"Lab_URL\">([^<]*)</span>").Groups[1].Value;
			Assert.Equal(Encoding.UTF8.GetBytes("gone"), site.Download(url));

			site.Get(Page("QueryUserFile.aspx?pID=" + dir));
			// Each row's delete button has its own grid-prefixed name, found from the row that
			// holds the title.
			string button = Regex.Match(Row(site.Html, "删除" + user), "name=\"([^\"]*ImgBtn_DelFile)\"").Groups[1].Value;
			site.Post(button + ".x", "2", button + ".y", "2");
			Assert.EndsWith("QueryUserFile.aspx?pID=" + dir, site.Url.AbsoluteUri);
			Assert.DoesNotContain("删除" + user, site.Html);
			// A missing file is an error, which the site answers with its error page.
			Assert.Contains("访问出错", Encoding.UTF8.GetString(site.Download(url)));
		}

		[Fact]
		public void FileMovedWithTheFolderPickerIsInTheOtherFolder()
		{
			string user = NewUser(NewRole());
			SiteClient site = LogIn(user);
			string from = NewFolder(site, "0", "甲" + user);
			// The ampersand checks escaping in the tree markup and on the detail page.
			string to = NewFolder(site, "0", "乙&" + user);
			string sysId = Upload(site, from, "m.txt", Encoding.UTF8.GetBytes("m"), "移动" + user);

			site.Get(Page("ShowUserFileDetail.aspx?pSysID=" + sysId));
			site.Post("ImgBtn_MoveDir.x", "3", "ImgBtn_MoveDir.y", "3");
			// Pressing Move answers with a script that opens the folder picker for this folder and
			// file.
			Assert.Contains("MoveTree('" + from + "','" + sysId + "');", site.Html);

			site.Get(Page("UserTreeManage.aspx"));
			// The picker's tree lists both folders, with the ampersand encoded as &amp;.
			Assert.Contains("<item id=\"" + from + "\" text=\"甲" + user + "\"", site.Html);
			Assert.Contains("<item id=\"" + to + "\" text=\"乙&amp;" + user + "\"", site.Html);

			site.Get(Page("chooseuserdir.aspx?pDirID=" + from + "&pSysID=" + sysId));
			// The hidden target folder and the "choose" type are what the picker page posts when a
			// folder is picked.
			site.Post("Hd_EDirID", to, "Hd_Type", "choose");
			// The reply hands back the file, its old folder and its new folder, joined by "@".
			Assert.Contains("<script>confirmClose('" + sysId + "@" + from + "@" + to + "');</script>", site.Html);

			Assert.Equal(sysId, FileSysId(site, to, "移动" + user));
			Assert.Null(FileSysId(site, from, "移动" + user));
			site.Get(Page("ShowUserFileDetail.aspx?pSysID=" + sysId));
			// The detail page records the move from the old folder to the new one.
			Assert.Contains("从[<font color=red>甲" + user + "</font>]移动到[<font color=red>乙&amp;" + user + "</font>]", site.Html);
		}

		[Fact]
		public void FilesSharedWithADepartmentARoleAndAUserReachThemInTheSharedListAndOnTheDesktop()
		{
			// The department code "11" given to inDept is the one the share names later; the other
			// users get "12" so only inDept can be reached through the department.
			string owner = NewUser(NewRole(), "12");
			string inDept = NewUser(NewRole(), "11");
			string role = NewRole();
			string inRole = NewUser(role, "12");
			string named = NewUser(NewRole(), "12");
			// An outsider whose role code is part of the shared role's code.
			string part = role.Substring(0, role.Length - 1);
			// The outsider's role code is the shared code minus its last character. Since the test
			// expects the outsider to see nothing, a role share must match only on the whole code.
			Assert.Equal(1, new PopedomService().AddRoleList(new RoleListInf { pRoleCode = part, pRoleName = "角色" + part, pRemarks = "", pFlag = "0" }));
			string outsider = NewUser(part, "12");
			SiteClient site = LogIn(owner);
			string dir = NewFolder(site, "0", "目录" + owner);
			string sysId = Upload(site, dir, "s.txt", Encoding.UTF8.GetBytes("s"), "共享" + owner);

			site.Get(Page("QueryUserFile.aspx?pID=" + dir));
			string box = Regex.Match(Row(site.Html, "共享" + owner), "name=\"([^\"]*chkOne)\"").Groups[1].Value;
			// Ticking the file's box and pressing the share button answers with a script that
			// opens the share window for that SysID.
			site.Post(box, "on", "ImgBtn_Chkuploadfile.x", "2", "ImgBtn_Chkuploadfile.y", "2");
			Assert.Contains("window.open('UserSetShareFiles.aspx?pID=" + sysId + "' , 'ShareUserFileWin'", site.Html);

			// The role picker: tick the role (paging to it) and take what it hands back.
			site.Get(Page("chooseRole.aspx"));
			string roleBox = Regex.Match(PageTo(site, "Gpn_Role", "<td>" + role + "</td>"), "name=\"([^\"]*chkOne)\"").Groups[1].Value;
			site.Post(roleBox, "on", "Btn_OK", "确定");
			// The role picker hands back the code and name joined by "|".
			Assert.Contains("<script>confirmSelect('" + role + "|角色" + role + "');</script>", site.Html);

			// The department and user pickers hand back their ids into the hidden fields.
			site.Get(Page("UserSetShareFiles.aspx?pID=" + sysId));
			Assert.Contains("共享" + owner, Row(site.Html, "<td>" + sysId + "</td>"));
			// The posted values stand in the hidden and text fields where the department, role and
			// user pickers place their results.
			site.Post("Hd_DeptID", "11", "Tb_DeptName", "办公室", "Hd_RoleCode", role, "Tb_RoleName", "角色" + role,
				"Hd_SysID", named, "Tb_UserName", "用户" + named, "Btn_Save", "保存共享");
			// A successful save answers with a script that closes the share window.
			Assert.StartsWith("<script>window.close();</script>", site.Html);
			site.Get(Page("UserSetShareFiles.aspx?pID=" + sysId));
			Assert.Contains("value=\"办公室\"", site.Html);
			Assert.Contains("value=\"角色" + role + "\"", site.Html);
			Assert.Contains("value=\"用户" + named + "\"", site.Html);

			// Each viewer reaches the file by a different share: department, role and named user.
			foreach (string viewer in new[] { inDept, inRole, named })
			{
				SiteClient other = LogIn(viewer);
				other.Get(Page("QueryUserShareFiles.aspx"));
				Assert.Contains("ShowUserFileDetail(" + sysId + ")\">共享" + owner + "<", other.Html);
				other.Get(SiteClient.Root + "FrameWork/ComForm/DeskMain.aspx");
				Assert.Contains("ShowUserFileDetail(" + sysId + ");'> 共享" + owner, other.Html);
				other.Get(Page("ShowUserFileDetail.aspx?pSysID=" + sysId));
				Assert.Contains("<span id=\"Lab_Title\">共享" + owner + "</span>", other.Html);
				// A viewer sees the detail page but no Move button; in the move test the owner
				// does get it.
				Assert.DoesNotContain("name=\"ImgBtn_MoveDir\"", other.Html);
			}
			SiteClient stranger = LogIn(outsider);
			stranger.Get(Page("QueryUserShareFiles.aspx"));
			Assert.DoesNotContain("共享" + owner, stranger.Html);
			stranger.Get(SiteClient.Root + "FrameWork/ComForm/DeskMain.aspx");
			Assert.DoesNotContain("共享" + owner, stranger.Html);
		}

		[Fact]
		public void SearchFindsLibraryPersonalAndSharedFilesByTitle()
		{
			// A fresh token in every title lets a search find only this test's three files,
			// whatever else the database holds.
			string token = NewId("Q");
			FileManageClass files = new FileManageClass();
			// A library that everyone reads, with a top folder, numbered as DocDBsEdit and DocDirsEdit number them.
			string docId = Scalar("select right('000'+cast(isnull(max(DocID),0)+1 AS varchar(3)),3) from File_DocDataBase");
			Assert.Equal(1, files.AddDocDBInfo(new DocDBInf { pDocID = docId, pTitle = "库" + token, pDocType = "12", pAuditer = "", pReadDept = "01", pCreater = "测试", pCreateDate = "2024-01-02", pRemark = "" }));
			// Next top-level folder ID: the highest DirID under parent "0" plus one, or 11 when
			// there is none, since the default is "10".
			string dirId = (Convert.ToInt32(Scalar("select isnull(max(DirID),'10') from File_DocDir where ParentID='0'")) + 1).ToString();
			Assert.Equal(1, files.AddDocDirInfo(new DocDirInf { pDirID = dirId, pDocID = docId, pDirName = "库目录", pParentID = "0", pAuditer = "", pReadDept = "01", pCreater = "测试", pCreateDate = "2024-01-02", pRemark = "" }));
			// Only one of the two library files carries the token, so a count of 1 shows the title
			// filter at work.
			foreach (string title in new[] { "库文档" + token, "其他文档" })
				Assert.Equal(1, files.AddDocFilesInfo(new DocFilesInf { pDocID = docId, pDirID = dirId, pFileID = "x.txt", pFileImage = "<img src=FileType/txt.gif>", pFileName = title,
					pFileSize = "1", pState = "12", pCreateID = "ADMINSYS", pCreater = "测试", pCreateDate = "2024-01-02", pRemarks = "" }));

			string me = NewUser(NewRole());
			string friend = NewUser(NewRole());
			SiteClient other = LogIn(friend);
			string shared = Upload(other, NewFolder(other, "0", "目录" + friend), "f.txt", Encoding.UTF8.GetBytes("f"), "共享文档" + token);
			other.Get(Page("UserSetShareFiles.aspx?pID=" + shared));
			// The friend shares the file with this user by ID alone, leaving department and role
			// empty.
			other.Post("Hd_SysID", me, "Btn_Save", "保存共享");
			SiteClient site = LogIn(me);
			string mine = Upload(site, NewFolder(site, "0", "目录" + me), "m.txt", Encoding.UTF8.GetBytes("m"), "个人文档" + token);

			// Library file IDs are not known here, so for the library scope only the call's prefix
			// is checked.
			string[] expected = { "ShowFile('Doc', ", "ShowFile('User', " + mine + ")", "ShowFile('User', " + shared + ")" };
			string[] titles = { "库文档" + token, "个人文档" + token, "共享文档" + token };
			// Each scope value of Rb_Type is searched separately and must find exactly its own
			// file.
			for (int scope = 0; scope < 3; scope++)
			{
				site.Get(Page("QueryFiles.aspx"));
				site.Post("Rb_Type", scope.ToString(), "Tb_Title", token, "Btn_Query", "查询");
				Assert.Contains("<script>showtab(1,2,2);</script>", site.Html);
				Assert.Contains("记录总数：<font color=\"blue\"><b>1</b></font>", site.Html);
				Assert.Contains(expected[scope], site.Html);
				Assert.Contains("<b>" + titles[scope] + "</b>", site.Html);
			}
		}

		[Fact]
		public void AdminAddsEditsAndDeletesTheFileOptionsOfARoleWithinTheUnregisteredCaps()
		{
			SiteClient admin = LogIn(NewUser("JS01"));
			string role = NewRole(false);
			SiteClient user = LogIn(NewUser(role));
			// With no options the role has no space, and the personal files still open.
			user.Get(Page("QueryUserFile.aspx?pID=0"));
			Assert.EndsWith("QueryUserFile.aspx?pID=0", user.Url.AbsoluteUri);

			admin.Get(Page("QueryFileOption.aspx"));
			// Only the common-upload box is ticked; the user-upload box stays empty.
			admin.Post("Dd_Role", role, "Tb_UserSpace", "50", "Tb_FileSize", "1", "Cb_UpLoadComm", "on", "Btn_Save", "增加");
			Assert.StartsWith("<script>alert('增加文档配置成功!')</script>", admin.Html);
			admin.Get(Page("QueryFileOption.aspx"));
			// The row shows 100 and 2, not the 50 and 1 that were posted; the test pins the listed
			// values.
			Assert.Equal(new[] { "角色" + role, "100", "2", "是", "否", "编辑", "删除", role }, Cells(PageTo(admin, "Gpn_Config", "<td>" + role + "</td>")));
			user.Get(Page("QueryUserFile.aspx?pID=0"));
			// With only common upload allowed, the user's list offers neither a new folder nor an
			// upload.
			Assert.DoesNotContain("name=\"ImgBtn_NewFolder\"", user.Html);
			Assert.DoesNotContain("javascript:UpLoadFile()", user.Html);

			// The edit link's postback target is HTML-encoded with &#39; quotes; its grid row
			// prefix, like Gcg_Config$ctl05, locates the row's edit controls.
			string edit = Regex.Match(Row(admin.Html, "<td>" + role + "</td>"), @"__doPostBack\(&#39;(Gcg_Config\$ctl\d+)\$ctl00&#39;").Groups[1].Value;
			// The first post puts the row into edit mode; the same target posted again with
			// changed fields saves it.
			admin.Post("__EVENTTARGET", edit + "$ctl00", "__EVENTARGUMENT", "");
			Assert.Equal(role, SiteClient.FormFields(admin.Html)[edit + "$Dd_RoleEdit"]);
			admin.Post("__EVENTTARGET", edit + "$ctl00", "__EVENTARGUMENT", "", edit + "$Tb_FileSize", "9", edit + "$Chk_UpLoadUser", "on");
			Assert.StartsWith("<script>alert('更新文件上传配置成功!')</script>", admin.Html);
			// After the save the user-upload column reads yes, while the size still shows 2, not
			// the 9 posted.
			Assert.Equal(new[] { "角色" + role, "100", "2", "是", "是", "编辑", "删除", role }, Cells(Row(admin.Html, "<td>" + role + "</td>")));
			user.Get(Page("QueryUserFile.aspx?pID=0"));
			// Allowing user upload gives the user both the new-folder button and the upload link.
			Assert.Contains("name=\"ImgBtn_NewFolder\"", user.Html);
			Assert.Contains("javascript:UpLoadFile()", user.Html);

			// The delete link sits beside the edit link, under the control suffix ctl01.
			string delete = Regex.Match(Row(admin.Html, "<td>" + role + "</td>"), @"__doPostBack\(&#39;(Gcg_Config\$ctl\d+\$ctl01)&#39;").Groups[1].Value;
			admin.Post("__EVENTTARGET", delete, "__EVENTARGUMENT", "");
			Assert.StartsWith("<script>alert('删除文件上传配置成功!')</script>", admin.Html);
			Assert.Null(Row(admin.Html, "<td>" + role + "</td>"));
		}

		// Refusals.

		[Fact]
		public void UploadPastTheUnregisteredCapOf100KBIsRefused()
		{
			string user = NewUser(NewRole());
			SiteClient site = LogIn(user);
			string dir = NewFolder(site, "0", "目录" + user);
			site.Get(Page("UserFilesUpLoad.aspx?pDirID=" + dir));
			Assert.Contains("<span id=\"Lab_MaxSize\">上传文件在100K内</span>", site.Html);
			// 100 × 1024 + 1 = 102401 bytes, one byte past the cap.
			site.PostFile("Gud_UpLoadFiles", "big.bin", new byte[100 * 1024 + 1], "Tb_FileName", "大文件" + user, "Btn_Upload", "上传");
			Assert.DoesNotContain("<script>confirmSelect(", site.Html);
			Assert.Contains("文档没有上传", site.Html);
			Assert.Null(FileSysId(site, dir, "大文件" + user));
			// Exactly 102400 bytes is accepted, so the cap is inclusive.
			Assert.NotNull(Upload(site, dir, "limit.bin", new byte[100 * 1024], "刚好" + user));
		}

		[Fact]
		public void FolderWithASubfolderIsNotDeleted()
		{
			string user = NewUser(NewRole());
			SiteClient site = LogIn(user);
			string dir = NewFolder(site, "0", "目录" + user);
			string child = NewFolder(site, dir, "子目录" + user);
			// A subfolder's ID is its parent's ID plus two digits, starting at "01" for the first
			// child.
			Assert.Equal(dir + "01", child);
			site.Get(Page("QueryUserFile.aspx?pID=" + dir));
			site.Post("ImgBtn_DelFolder.x", "4", "ImgBtn_DelFolder.y", "4");
			// The refusal names both folders with files and folders with subfolders; a subfolder
			// alone is enough to trigger it.
			Assert.StartsWith("<script>alert('此文档库目录下有文档或有子目录,不能删除此文档库目录!')</script>", site.Html);
			site.Get(Page("UserTree.aspx"));
			Assert.Contains("url:QueryUserFile.aspx?pID=" + dir + ";", site.Html);
		}

		[Fact]
		public void OnlyTheAdminRoleOpensTheFileOptions()
		{
			SiteClient site = LogIn(NewUser(NewRole()));
			site.Get(Page("QueryFileOption.aspx"));
			// (The error page's message and path travel URL-encoded in the redirect.)
			Assert.EndsWith("/FrameWork/CommForm/AccessError.aspx", site.Url.AbsolutePath);
			Assert.EndsWith("&pPath=%2fFileManage%2fFileManage%2fQueryFileOption.aspx", site.Url.Query);
			// The options grid must not appear in the page the user ends up on.
			Assert.DoesNotContain("Gcg_Config", site.Html);
		}
	}
}
