/*
 * Drives the document library pages through SiteClient as logged-in users would, and checks each
 * step both in the returned HTML and in the database through Scalar. Libraries, folders and
 * documents that a test merely needs are written straight through FileManageClass, which skips the
 * pages. NewLibrary and NewFolder number their rows as the edit pages do and share one lock,
 * because each reads the current maximum before inserting. Grid controls carry generated names, so
 * RowControl reads them from the page before a post.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using MiddleClass.FileManage;
using StructuralClass.FileManage;
using Xunit;
using static FileManage.Tests.TestData;

namespace FileManage.Tests
{
	/// <summary>
	/// Issue 8: the company document library (FileManage/QueryCommFile and its dialogs), driven through the
	/// site as its users drive it. Each test logs in users of its own (a user stays "online" for a minute),
	/// in departments of its own (what a user may read goes by department), and makes the libraries and
	/// folders it uses.
	/// </summary>
	public class LibraryTests
	{
		/// <summary>
		/// Serialises NewLibrary and NewFolder: each reads the largest number stored so far and
		/// inserts the next one, so two callers interleaving could pick the same number.
		/// </summary>
		static readonly object ids = new object();
		/// <summary>
		/// Writes rows straight to the database, without going through any page.
		/// </summary>
		readonly FileManageClass files = new FileManageClass();

		/// <summary>A department code no other test uses (two levels of two characters).</summary>
		static string NewDept()
		{
			return NewId("Z").Substring(0, 4);
		}

		/// <summary>Logs in where index.aspx sends the user, then opens the library from the menu's link.</summary>
		static SiteClient LogInToLibrary(string user)
		{
			SiteClient site = LogInFromIndex(user);
			// Opening CommFile.aspx puts the client in the library's folder, which the relative
			// paths the tests use afterwards rely on.
			site.Get("../../FileManage/CommFile.aspx");
			return site;
		}

		/// <summary>A library (DocType 11 needs approval, 12 is public), stored as DocDBsEdit stores it.</summary>
		string NewLibrary(string docType, string auditers, string readDept)
		{
			lock (ids)
			{
				// The next DocID is the largest so far plus one, padded to three digits: with 007
				// the largest, the new library gets 008; with no library yet, 001.
				string docId = Scalar("select right('000'+cast(isnull(max(DocID),0)+1 AS varchar(3)),3) from File_DocDataBase");
				// AddDocDBInfo must report one row written; a fresh id in the title keeps titles
				// apart between tests.
				Assert.Equal(1, files.AddDocDBInfo(new DocDBInf { pDocID = docId, pDocType = docType, pTitle = "库" + NewId(""), pAuditer = auditers,
					pReadDept = readDept, pRemark = "", pCreater = "测试", pCreateDate = DateTime.Now.ToString() }));
				return docId;
			}
		}

		/// <summary>A top folder of the library, numbered as DocDirsEdit numbers it.</summary>
		string NewFolder(string docId, string readDept, string name = "目录")
		{
			lock (ids)
			{
				// A top folder takes the largest DirID under parent 0 plus one, or 11 when there
				// is none; with 15 the largest, the new folder is 16.
				string dirId = (Convert.ToInt32(Scalar("select isnull(max(DirID),'10') from File_DocDir where ParentID='0'")) + 1).ToString();
				// The folder takes over its library's auditors, read back from File_DocDataBase.
				Assert.Equal(1, files.AddDocDirInfo(new DocDirInf { pDirID = dirId, pDocID = docId, pDirName = name + dirId, pParentID = "0",
					pAuditer = Scalar("select Auditer from File_DocDataBase where DocID=@p0", docId), pReadDept = readDept, pRemark = "", pCreater = "测试", pCreateDate = DateTime.Now.ToString() }));
				return dirId;
			}
		}

		/// <summary>Uploads a file into the folder through DocFilesUpLoad; the answer is its FileID.</summary>
		static string Upload(SiteClient site, string dirId, string fileName, byte[] content, string name)
		{
			// The upload is posted from the page just fetched, so that page must be loaded first.
			site.Get("DocFilesUpLoad.aspx?pDirID=" + dirId);
			site.PostFile("Gud_UpLoadFiles", fileName, content, "Tb_FileName", name, "Tb_Remark", "说明" + name, "Btn_Upload", "上传");
			// A stored upload answers with a script that passes the new FileID to confirmSelect;
			// if that script is missing, the test fails and shows the page.
			Match done = Regex.Match(site.Html, "<script>confirmSelect\\('([^']+)'\\);</script>");
			Assert.True(done.Success, site.Html);
			return done.Groups[1].Value;
		}

		/// <summary>The name of the control in the grid row that shows the text.</summary>
		static string RowControl(string html, string rowText, string control)
		{
			// Singleline lets the pattern span line breaks, so each match is one whole table row.
			// The first row containing the text supplies the full name of the control whose name
			// ends with the given suffix.
			foreach (Match row in Regex.Matches(html, "<tr\\b.*?</tr>", RegexOptions.Singleline))
				if (row.Value.Contains(rowText))
					return Regex.Match(row.Value, "name=\"([^\"]*" + control + ")\"").Groups[1].Value;
			// A row that has the text but no such control yields an empty name instead of this
			// exception.
			throw new Exception(rowText + " is not listed");
		}

		[Fact]
		public void AdminCreatesEditsAndDeletesALibrary()
		{
			string dept = NewDept(), admin = NewUser("JS01", dept), auditer = NewUser("JS02", "11");
			SiteClient site = LogInToLibrary(admin);
			// The pickers' trees offer the auditor and the departments.
			Assert.Contains("id=\"" + auditer + "\"", site.Get("../FrameWork/CommForm/UserTreeManage.aspx"));
			Assert.Contains("id=\"12\"", site.Get("DeptTreeManage.aspx"));

			// Adding opens DocDBsEdit with pDocID=0 and pDisplayType=1; modifying, further down,
			// opens it with the library's number and pDisplayType=2.
			site.Get("../../FileManage/QueryCommFile.aspx?pID=0");
			site.Post("Btn_AddDoc", "新建文档库");
			Assert.EndsWith("/FileManage/DocDBsEdit.aspx?pDocID=0&pDisplayType=1", site.Url.AbsoluteUri);
			string docId = SiteClient.FormFields(site.Html)["Tb_DocID"], title = "库" + NewId("");
			// The pickers put ids in the hidden fields and display names in the text boxes; the
			// row check below shows that the stored Auditer and ReadDept come from the hidden
			// fields.
			site.Post("Tb_Title", title, "Dd_DocType", "11", "Hd_Auditer", admin + "," + auditer, "Tb_Auditer", "用户" + admin + ",用户" + auditer,
				"Hd_ReadDept", dept, "Tb_ReadDept", "部门" + dept, "Tb_Remark", "说明", "Btn_Save", "保存");
			Assert.EndsWith("/FileManage/QueryCommFile.aspx?pType=0&pID=" + docId, site.Url.AbsoluteUri);
			Assert.Contains(">" + title + "</a>", site.Html);
			Assert.Equal("11|" + admin + "," + auditer + "|" + dept, Scalar("select DocType+'|'+Auditer+'|'+ReadDept from File_DocDataBase where DocID=@p0", docId));

			// Posting the row's radio button with the value rdbOne selects that library for the
			// modify button.
			site.Post(RowControl(site.Html, ">" + docId + "<", "rdbOne"), "rdbOne", "Btn_ModDoc", "修改文档库");
			Assert.EndsWith("/FileManage/DocDBsEdit.aspx?pDocID=" + docId + "&pDisplayType=2", site.Url.AbsoluteUri);
			Assert.Contains("value=\"用户" + admin + ",用户" + auditer + "\"", site.Html);
			// Only the title and type are posted; the check shows that Modifyer also becomes the
			// logged-in user's name.
			site.Post("Tb_Title", title + "改", "Dd_DocType", "12", "Btn_Save", "保存");
			Assert.Equal("12|" + title + "改|" + Scalar("select UserName from Pdm_UserID where UserID=@p0", admin),
				Scalar("select DocType+'|'+Title+'|'+Modifyer from File_DocDataBase where DocID=@p0", docId));

			site.Post(RowControl(site.Html, ">" + docId + "<", "rdbOne"), "rdbOne", "Btn_DelDoc", "删除文档库");
			Assert.Contains("alert('删除文档库成功!')", site.Html);
			Assert.Equal("0", Scalar("select count(*) from File_DocDataBase where DocID=@p0", docId));
		}

		[Fact]
		public void AuditorCreatesEditsAndDeletesFolders()
		{
			string dept = NewDept(), auditer = NewUser("JS02", dept);
			string docId = NewLibrary("11", auditer, dept);
			SiteClient site = LogInToLibrary(auditer);
			site.Get("QueryCommFile.aspx?pType=1&pID=" + docId);
			// An image button posts its click coordinates as .x and .y fields, and any values
			// count as a click.
			site.Post("ImgBtn_NewFolder.x", "3", "ImgBtn_NewFolder.y", "3");
			string dirId = SiteClient.FormFields(site.Html)["Tb_DirID"];
			// A new top folder gets a two-digit number, from 10 to 99.
			Assert.Matches("^[1-9][0-9]$", dirId);
			site.Post("Tb_DirName", "目录" + dirId, "Hd_ReadDept", dept, "Tb_ReadDept", "部门" + dept, "Btn_Save", "保存");
			Assert.EndsWith("/QueryCommFile.aspx?pType=1&pID=" + docId, site.Url.AbsoluteUri);

			site.Get("QueryCommFile.aspx?pType=2&pID=" + dirId);
			site.Post("ImgBtn_NewFolder.x", "3", "ImgBtn_NewFolder.y", "3");
			// A subfolder appends two digits to its parent's number: the first subfolder under 16
			// is 1601.
			Assert.Equal(dirId + "01", SiteClient.FormFields(site.Html)["Tb_DirID"]);
			site.Post("Tb_DirName", "子目录", "Hd_ReadDept", dept, "Tb_ReadDept", "部门" + dept, "Btn_Save", "保存");
			// The subfolder inherits the library and the auditor from its parent folder.
			Assert.Equal(docId + "|" + dirId + "|" + auditer, Scalar("select DocID+'|'+ParentID+'|'+Auditer from File_DocDir where DirID=@p0", dirId + "01"));
			site.Get("CommTree.aspx");
			// A tree node's key joins the parent's number and the child's number with an
			// underscore.
			Assert.Contains("tree.nodes['" + dirId + "_" + dirId + "01'] = 'text:子目录;url:QueryCommFile.aspx?pType=2&pID=" + dirId + "01;';", site.Html);

			site.Get("QueryCommFile.aspx?pType=2&pID=" + dirId + "01");
			site.Post("ImgBtn_ModFolder.x", "3", "ImgBtn_ModFolder.y", "3");
			Assert.Equal("子目录", SiteClient.FormFields(site.Html)["Tb_DirName"]);
			site.Post("Tb_DirName", "改名目录", "Btn_Save", "保存");
			Assert.Equal("改名目录", Scalar("select DirName from File_DocDir where DirID=@p0", dirId + "01"));

			// The delete applies to the folder on display, which is the renamed subfolder.
			site.Post("ImgBtn_DelFolder.x", "3", "ImgBtn_DelFolder.y", "3");
			Assert.Contains("alert('删除文档库目录成功!')", site.Html);
			Assert.Equal("0", Scalar("select count(*) from File_DocDir where DirID=@p0", dirId + "01"));
		}

		[Fact]
		public void UserUploadsEditsAndDeletesADocument()
		{
			string dept = NewDept(), user = NewUser("JS02", dept);
			// The auditor list holds a fresh id that no test user has, so the uploader acts as a
			// plain user in a public library.
			string docId = NewLibrary("12", NewId("A"), dept), dirId = NewFolder(docId, dept);
			SiteClient site = LogInToLibrary(user);
			byte[] content = Encoding.UTF8.GetBytes("文档内容 " + NewId(""));
			string fileId = Upload(site, dirId, "报告.txt", content, "");
			// The stored file is served back byte for byte under its FileID.
			Assert.Equal(content, site.Download("/FileManage/EntpseFileDB/EntpseFile/" + fileId));
			string sysId = Scalar("select SysID from File_DocFiles where FileID=@p0", fileId);
			// With no name typed, the stored name is the file name without its extension, and the
			// icon follows the extension. In a type 12 library the document is stored straight
			// away with State 12, the same state that approval gives in the test below.
			Assert.Equal("报告|12|" + content.Length + "|<img src=FileType/txt.gif>",
				Scalar("select FileName+'|'+State+'|'+cast(FileSize as varchar(10))+'|'+FileImage from File_DocFiles where SysID=@p0", sysId));

			site.Get("DocFilesEdit.aspx?pSysID=" + sysId);
			site.Post("Tb_FileName", "新名" + sysId + "'", "Tb_Remark", "新的说明", "Btn_Save", "保存");
			Assert.Contains("<script>confirmSelect('新名" + sysId + "\\u0027');</script>", site.Html);
			Assert.Equal("新的说明", Scalar("select Remarks from File_DocFiles where SysID=@p0", sysId));

			site.Get("QueryCommFile.aspx?pType=1&pID=" + docId);
			string delete = RowControl(site.Html, "新名" + sysId, "ImgBtn_DelFile");
			site.Post(delete + ".x", "3", delete + ".y", "3");
			Assert.EndsWith("/QueryCommFile.aspx?pType=1&pID=" + docId, site.Url.AbsoluteUri);
			Assert.DoesNotContain("新名" + sysId, site.Html);
			Assert.Equal("0", Scalar("select count(*) from File_DocFiles where SysID=@p0", sysId));
			// The file is gone too: what comes back now is the site's error page.
			Assert.NotEqual(content, site.Download("/FileManage/EntpseFileDB/EntpseFile/" + fileId));
		}

		[Fact]
		public void AuditorApprovesOneDocumentAndSeveralAtOnce()
		{
			string dept = NewDept(), auditer = NewUser("JS02", dept), now = DateTime.Now.ToString();
			string docId = NewLibrary("11", auditer, dept), dirId = NewFolder(docId, dept);
			string[] names = { "甲" + dirId, "乙" + dirId, "丙" + dirId };
			// Three documents go straight into the folder with State 11, waiting for approval.
			foreach (string name in names)
				Assert.Equal(1, files.AddDocFilesInfo(new DocFilesInf { pDocID = docId, pDirID = dirId, pFileID = name + ".txt", pFileImage = "<img src=FileType/txt.gif>",
					pFileName = name, pFileSize = "10", pState = "11", pCreateID = "X", pCreater = "X", pCreateDate = now, pRemarks = "" }));
			SiteClient site = LogInToLibrary(auditer);
			site.Get("QueryCommFile.aspx?pType=2&pID=" + dirId);
			// Approving a single row moves its State from 11 to 12.
			string approve = RowControl(site.Html, names[0], "ImgBtn_ChkFile");
			site.Post(approve + ".x", "3", approve + ".y", "3");
			Assert.Equal("12", Scalar("select State from File_DocFiles where FileName=@p0", names[0]));

			site.Post("ImgBtn_Chkuploadfile.x", "3", "ImgBtn_Chkuploadfile.y", "3");
			// The batch button only opens CheckDocFiles in a new window, so the test fetches that
			// page itself; the document approved above no longer appears there.
			Assert.Contains("window.open('CheckDocFiles.aspx?pDirID=" + dirId + "&pType=2' , 'CheckDocFileWin'", site.Html);
			site.Get("CheckDocFiles.aspx?pDirID=" + dirId + "&pType=2");
			Assert.DoesNotContain(names[0], site.Html);
			// Ticks the two pending documents and approves them in one post, after which no
			// document in the folder remains at State 11.
			site.Post(RowControl(site.Html, names[1], "chkOne"), "on", RowControl(site.Html, names[2], "chkOne"), "on", "ImgBtn_Check.x", "3", "ImgBtn_Check.y", "3");
			Assert.Contains("window.open('CheckDocFiles.aspx?pType=2&pDirID=" + dirId + "'", site.Html);
			Assert.Equal("0", Scalar("select count(*) from File_DocFiles where DirID=@p0 and State='11'", dirId));
		}

		[Fact]
		public void ReaderSeesWhatTheDepartmentMayReadAndReadsAndDownloadsADocument()
		{
			string dept = NewDept(), otherDept = NewDept(), reader = NewUser("JS02", dept), uploader = NewUser("JS02", dept);
			// Read rights follow the department lists: the reader's department is in the first
			// library's list but not the second's.
			string readable = NewLibrary("12", NewId("A"), otherDept + "," + dept), other = NewLibrary("12", NewId("A"), otherDept);
			string dirId = NewFolder(readable, otherDept + "," + dept);
			byte[] content = Encoding.UTF8.GetBytes("给读者的内容 " + NewId(""));
			string fileId = Upload(LogInToLibrary(uploader), dirId, "读物.txt", content, "读物" + dirId);
			string sysId = Scalar("select SysID from File_DocFiles where FileID=@p0", fileId);
			// An unapproved document in the readable folder, which the reader must not see.
			Assert.Equal(1, files.AddDocFilesInfo(new DocFilesInf { pDocID = readable, pDirID = dirId, pFileID = "x.txt", pFileImage = "", pFileName = "未审" + dirId,
				pFileSize = "1", pState = "11", pCreateID = "X", pCreater = "X", pCreateDate = DateTime.Now.ToString(), pRemarks = "" }));

			SiteClient site = LogInToLibrary(reader);
			site.Get("QueryCommFile.aspx?pID=0");
			Assert.Contains(">" + readable + "<", site.Html);
			Assert.DoesNotContain(">" + other + "<", site.Html);
			site.Get("CommTree.aspx");
			Assert.Contains("tree.nodes['0_" + readable + "']", site.Html);
			Assert.DoesNotContain("tree.nodes['0_" + other + "']", site.Html);
			site.Get("QueryCommFile.aspx?pType=1&pID=" + readable);
			Assert.Contains("ShowDocFileDetail(" + sysId + ")\">读物" + dirId + "</a>", site.Html);
			Assert.DoesNotContain("未审" + dirId, site.Html);

			site.Get("ShowDocFileDetail.aspx?pSysID=" + sysId);
			Assert.Contains("读物" + dirId, site.Html);
			// Opening the detail page logs one operation of Type 11; each download, by link or by
			// button, adds one of Type 12.
			Assert.Equal("1", Scalar("select count(*) from File_DocOperLog where FileID=@p0 and Type='11'", sysId));
			// The download link posts back through __EVENTTARGET and then redirects to the stored
			// file.
			site.Post("__EVENTTARGET", "Lb_Download", "__EVENTARGUMENT", "");
			Assert.EndsWith("/FileManage/EntpseFileDB/EntpseFile/" + fileId, site.Url.AbsoluteUri);
			Assert.Equal(Encoding.UTF8.GetString(content), site.Html);
			Assert.Equal("1", Scalar("select count(*) from File_DocOperLog where FileID=@p0 and Type='12'", sysId));

			// An absolute path is needed because the client now sits at the file's URL, where
			// relative paths would resolve wrongly.
			site.Get("/FileManage/FileManage/ShowDocFileDetail.aspx?pSysID=" + sysId);
			Assert.Contains("进行了:<font color=red>下载</font>操作", site.Html);
			// The button answers with a script that opens the file instead of redirecting, yet the
			// download is logged all the same.
			site.Post("ImgBtn_Download.x", "3", "ImgBtn_Download.y", "3");
			Assert.Contains("OpenFile('/FileManage/EntpseFileDB/EntpseFile/" + fileId + "')", site.Html);
			Assert.Equal("2", Scalar("select count(*) from File_DocOperLog where FileID=@p0 and Type='12'", sysId));
			// A library the department may not read does not list its documents.
			site.Get("/FileManage/FileManage/QueryCommFile.aspx?pType=1&pID=" + other);
			Assert.Contains("/FrameWork/CommForm/AccessError.aspx", site.Url.AbsoluteUri);
		}

		[Fact]
		public void AuditorMovesADocumentToAnotherFolder()
		{
			string dept = NewDept(), auditer = NewUser("JS02", dept), now = DateTime.Now.ToString();
			string docId = NewLibrary("12", auditer, dept), from = NewFolder(docId, dept), to = NewFolder(docId, dept);
			Assert.Equal(1, files.AddDocFilesInfo(new DocFilesInf { pDocID = docId, pDirID = from, pFileID = "m.txt", pFileImage = "<img src=FileType/txt.gif>",
				pFileName = "移动" + from, pFileSize = "1", pState = "12", pCreateID = "X", pCreater = "X", pCreateDate = now, pRemarks = "" }));
			string sysId = Scalar("select SysID from File_DocFiles where FileName=@p0", "移动" + from);

			SiteClient site = LogInToLibrary(auditer);
			site.Get("ShowDocFileDetail.aspx?pSysID=" + sysId);
			site.Post("ImgBtn_MoveDir.x", "3", "ImgBtn_MoveDir.y", "3");
			// The move button answers with a script that passes MoveTree the current folder, the
			// document and the library.
			Assert.Contains("MoveTree('" + from + "','" + sysId + "','" + docId + "');", site.Html);
			Assert.Contains("<item id=\"" + to + "\" text=\"目录" + to + "\"", site.Get("DocTreeManage.aspx?pDocID=" + docId));
			// A folder name containing & checks that the tree's XML escapes it as &amp;.
			string amp = NewFolder(docId, dept, "研发&");
			Assert.Contains("<item id=\"" + amp + "\" text=\"研发&amp;" + amp + "\"", site.Get("DocTreeManage.aspx?pDocID=" + docId));
			site.Get("choosedocdir.aspx?pDirID=" + from + "&pSysID=" + sysId + "&pDocID=" + docId);
			// The target folder goes in Hd_EDirID; with Hd_Type set to choose, the page moves the
			// document and answers with document@from@to.
			site.Post("Hd_EDirID", to, "Hd_Type", "choose");
			Assert.Contains("<script>confirmClose('" + sysId + "@" + from + "@" + to + "');</script>", site.Html);
			Assert.Equal(to, Scalar("select DirID from File_DocFiles where SysID=@p0", sysId));

			site.Get("ShowDocFileDetail.aspx?pSysID=" + sysId);
			// The detail page's history then names both folders of the move.
			Assert.Contains("从[<font color=red>目录" + from + "</font>]移动到[<font color=red>目录" + to + "</font>]", site.Html);
		}

		[Fact]
		public void DesktopListsTheNewDocuments()
		{
			string dept = NewDept(), user = NewUser("JS02", dept);
			string docId = NewLibrary("12", NewId("A"), dept), dirId = NewFolder(docId, dept);
			string fileId = Upload(LogInToLibrary(user), dirId, "新.doc", Encoding.UTF8.GetBytes("x"), "新文档" + dirId);
			string sysId = Scalar("select SysID from File_DocFiles where FileID=@p0", fileId);
			// A second user of the same department sees the other user's new document on the
			// desktop.
			SiteClient site = LogInToLibrary(NewUser("JS02", dept));
			site.Get("../FrameWork/ComForm/DeskMain.aspx");
			Assert.Contains("<img src=FileType/doc.gif><a href='javascript:;'  onclick='javascript:ShowDocFileDetail(" + sysId + ");'> 新文档" + dirId + "</a>", site.Html);
		}

		[Fact]
		public void LibraryRefusals()
		{
			string dept = NewDept(), user = NewUser("JS02", dept), admin = NewUser("JS01", NewDept());
			string docId = NewLibrary("11", admin, dept), dirId = NewFolder(docId, dept);
			Assert.Equal(1, files.AddDocFilesInfo(new DocFilesInf { pDocID = docId, pDirID = dirId, pFileID = "r.txt", pFileImage = "", pFileName = "拒" + dirId,
				pFileSize = "1", pState = "11", pCreateID = "X", pCreater = "X", pCreateDate = DateTime.Now.ToString(), pRemarks = "" }));
			string sysId = Scalar("select SysID from File_DocFiles where FileName=@p0", "拒" + dirId);

			// Not the admin: the library buttons are disabled.
			SiteClient site = LogInToLibrary(user);
			site.Get("QueryCommFile.aspx?pID=0");
			// Disabled buttons are rendered with disabled="disabled"; the pattern allows any
			// attributes in between.
			Assert.Matches("<input type=\"submit\" name=\"Btn_AddDoc\"[^>]*disabled=\"disabled\"", site.Html);
			Assert.Matches("<input type=\"submit\" name=\"Btn_DelDoc\"[^>]*disabled=\"disabled\"", site.Html);
			// Not an auditor: no folder or approval tools, no unapproved documents, no move.
			site.Get("QueryCommFile.aspx?pType=2&pID=" + dirId);
			Assert.Contains("上传文档", site.Html);
			Assert.DoesNotContain("ImgBtn_NewFolder", site.Html);
			Assert.DoesNotContain("ImgBtn_Chkuploadfile", site.Html);
			Assert.DoesNotContain("拒" + dirId, site.Html);
			site.Get("ShowDocFileDetail.aspx?pSysID=" + sysId);
			Assert.DoesNotContain("ImgBtn_MoveDir", site.Html);
			// A file over the 100 KB of an unregistered program is not stored.
			site.Get("DocFilesUpLoad.aspx?pDirID=" + dirId);
			Assert.Contains("上传文件在100K内", site.Html);
			// One byte over the limit: 100 × 1024 + 1 = 102401 bytes.
			site.PostFile("Gud_UpLoadFiles", "大.txt", new byte[100 * 1024 + 1], "Tb_FileName", "大" + dirId, "Btn_Upload", "上传");
			Assert.DoesNotContain("confirmSelect('", site.Html);
			Assert.Equal("0", Scalar("select count(*) from File_DocFiles where FileName=@p0", "大" + dirId));

			// The admin, who audits the library: nothing chosen, a library with folders, a folder with documents, a number in use.
			site = LogInToLibrary(admin);
			site.Get("QueryCommFile.aspx?pID=0");
			Assert.Contains("alert('没有选择要修改的文档库!')", site.Post("Btn_ModDoc", "修改文档库"));
			Assert.Contains("alert('没有选择要删除的文档库!')", site.Post("Btn_DelDoc", "删除文档库"));
			// The library holds a folder with a document, so the delete is refused.
			Assert.Contains("alert('此文档库下有文档,不能删除此文档库!')", site.Post(RowControl(site.Html, ">" + docId + "<", "rdbOne"), "rdbOne", "Btn_DelDoc", "删除文档库"));
			site.Get("QueryCommFile.aspx?pType=2&pID=" + dirId);
			// The folder holds a document, so it stays, as the count that follows confirms.
			Assert.Contains("alert('此文档库目录下有文档或有子目录,不能删除此文档库目录!')", site.Post("ImgBtn_DelFolder.x", "3", "ImgBtn_DelFolder.y", "3"));
			Assert.Equal("1", Scalar("select count(*) from File_DocDir where DirID=@p0", dirId));
			site.Get("DocDBsEdit.aspx?pDocID=0&pDisplayType=1");
			// A new library posted with a DocID that is already in use is refused.
			Assert.Contains("alert('生成的文档库编号已经存在,请修改在保存!')", site.Post("Tb_DocID", docId, "Tb_Title", "重号", "Btn_Save", "保存"));
		}
	}
}
