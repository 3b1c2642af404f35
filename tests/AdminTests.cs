/*
 * Drives the FrameWork administration pages through SiteClient GETs and form posts, the way a
 * browser user would, then checks the redirected URL, the returned HTML, any alert text, and
 * database rows read back with Scalar. Each test first makes its own departments, dictionaries,
 * users or roles, through PopedomService, direct inserts or the TestData helpers, and then works
 * only on those rows. The shared helpers find a grid row by a cell value, post a button with that
 * row chosen, run a picker page in a client of its own, and re-open redirects whose Chinese query
 * values were misread. AdminRefusalTests uses the same helpers to check the message each refused
 * change gives and that the rows remain.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GcPopedom.PdmClassStructuralClass;
using GcPopedom.PopedomClass;
using Xunit;
using static FileManage.Tests.TestData;

namespace FileManage.Tests
{
	/// <summary>
	/// Issue 7: administration (FrameWork/Popedom and the pickers of FrameWork/CommForm), driven through the
	/// pages as an administrator drives them. Each test logs in users and roles of its own (a user stays
	/// "online" for a minute) and makes the rows it changes.
	/// </summary>
	public class AdminTests
	{
		/// <summary>
		/// One generator is shared by every test; Random is not thread-safe and xUnit can run test
		/// classes at the same time, so NewNumber locks on it.
		/// </summary>
		static readonly Random random = new Random();

		/// <summary>A number no other test uses, as text of the given length, without zeros (codes are counted up as numbers).</summary>
		internal static string NewNumber(int length)
		{
			// The random value runs from 1 to 2147483646, up to ten digits. Shorter values are
			// padded on the left with 7s and longer ones keep their first digits, then any 0
			// becomes 8. For length 6: 40213 gives "740213", then "748213"; 1234567890 gives
			// "123456".
			lock (random) return random.Next(1, int.MaxValue).ToString().PadLeft(length, '7').Substring(0, length).Replace('0', '8');
		}

		internal static string Page(string path)
		{
			return SiteClient.Root + "FrameWork/" + path;
		}

		internal static SiteClient Admin()
		{
			return LogIn(NewUser("JS01"));
		}

		/// <summary>The name of the radio button of the grid row whose cell <paramref name="column"/> holds the value.</summary>
		internal static string Row(string html, string grid, string value, int column = 1)
		{
			// The search starts at the grid's id and ends at the first closing table tag. If the
			// id is not on the page, IndexOf gives -1 and Substring throws rather than failing the
			// assertion.
			string table = html.Substring(html.IndexOf("id=\"" + grid + "\"", StringComparison.Ordinal));
			table = table.Substring(0, table.IndexOf("</table>", StringComparison.Ordinal));
			// Matches a radio input whose value is rdbOne, then skips column - 1 cells of plain
			// text, then needs a cell holding exactly the value. With column 2, one cell is
			// skipped. A skipped cell that holds markup stops the match, because it only allows
			// text with no '<'.
			Match row = Regex.Match(table, "name=\"([^\"]+)\" value=\"rdbOne\"[^>]*/></td>(?:<td>[^<]*</td>){" + (column - 1) + "}<td>" + Regex.Escape(value) + "</td>");
			Assert.True(row.Success, "No row " + value + " in " + grid);
			return row.Groups[1].Value;
		}

		/// <summary>
		/// Presses a button with one row of the grid chosen, as SelectOne leaves it in a browser (the other radio
		/// buttons of the grid cleared).
		/// </summary>
		internal static void Press(SiteClient site, string grid, string value, int column, string button, string text, params string[] more)
		{
			string chosen = Row(site.Html, grid, value, column);
			// Each radio of the grid is listed with a null value, which clears it. The chosen
			// row's name comes again after that list with "rdbOne", then the button and its
			// caption, then any extra name/value pairs. Post takes the whole thing as one flat
			// array of name/value pairs.
			var changes = SiteClient.FormFields(site.Html).Keys.Where(k => k.StartsWith(grid + "$") && k.EndsWith("$rdbOne"))
				.SelectMany(k => new[] { k, null }).Concat(new[] { chosen, "rdbOne", button, text }).Concat(more);
			site.Post(changes.ToArray());
		}

		/// <summary>
		/// The pages redirect to URLs with Chinese query values written as raw UTF-8 (browsers read them so); the
		/// test client reads such a Location as Latin-1: this opens the URL the browser would have opened.
		/// </summary>
		internal static void Follow(SiteClient site)
		{
			// AbsoluteUri escapes the misread characters, so they are unescaped first to get back
			// one char per byte.
			string url = Uri.UnescapeDataString(site.Url.AbsoluteUri);
			// Only a URL with characters from 128 to 255, and none above, is re-read. Its chars
			// are turned back into bytes through ISO-8859-1 (code page 28591) and decoded as
			// UTF-8. Any other URL is left as it is, so calling Follow after a correctly read page
			// does nothing.
			if (url.Any(c => c >= 128) && url.All(c => c < 256))
				site.Get(Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(url)));
		}

		internal static string Alert(SiteClient site)
		{
			// The tests compare the returned text with the exact message. An empty result means no
			// alert was written; an alert text that contains a single quote does not match either.
			Match alert = Regex.Match(site.Html, "<script>alert\\('([^']*)'\\)</script>");
			return alert.Success ? alert.Groups[1].Value : "";
		}

		/// <summary>
		/// Presses a picker's OK with a row chosen (none for an empty value), after querying its column 1 for the
		/// value if told; answers what it hands to its opener.
		/// </summary>
		internal static string Pick(string picker, string grid, string value, int column = 1, string query = null)
		{
			// The picker runs in a new client of its own, with no LogIn, so its posts do not
			// change the page state of the caller's client.
			SiteClient site = new SiteClient();
			site.Get(Page(picker));
			// The query is always an "=" search on the column named by query, for example MenuID,
			// with the value as the search text.
			if (query != null) site.Post("Dd_QueryIf", query, "Db_QueryType", "=", "Tb_Query", value, "Btn_Quy", "查询");
			if (value == "") site.Post("Btn_OK", "确定");
			else site.Post(Row(site.Html, grid, value, column), "rdbOne", "Btn_OK", "确定");
			// Gives the text inside confirmSelect('...'). If no such call is on the page, the
			// failed match gives "". The fields are separated by commas, for example "JS02,普通用户"
			// from the role picker.
			return Regex.Match(site.Html, "confirmSelect\\('([^']*)'\\)").Groups[1].Value;
		}

		/// <summary>Adds a menu (a folder under "0", else an item) in MenusEdit with what ChooseMenu answers.</summary>
		internal static void AddMenu(SiteClient site, string parent, string menuId, string text, string url)
		{
			// The picked text is parent ID, parent name, depth and the ID proposed for the new
			// menu. For the root, Pick is passed "", so OK is pressed with no row and gives
			// "0,最高节点,1,000".
			string[] chosen = Pick("Popedom/ChooseMenu.aspx", "Gcg_Menu", parent == "0" ? "" : parent).Split(',');
			Assert.Equal(parent, chosen[0]);
			// For a menu under a folder, the caller must pass the ID the picker proposes, such as
			// folder + "01" for the first item. The root's proposed ID is not checked.
			if (parent != "0") Assert.Equal(menuId, chosen[3]);
			site.Get(Page("Popedom/QueryMenus.aspx"));
			site.Post("Btn_Add", "增加");
			Assert.EndsWith("MenusEdit.aspx?pMenuID=0&pDisplayType=1", site.Url.AbsoluteUri);
			// The fields are posted as the picker would fill them in a browser; the form URL is
			// set to the same value as the menu URL.
			site.Post("Tb_ParentID", chosen[0], "Tb_ParentName", chosen[1], "Tb_Depth", chosen[2], "Tb_MenuID", menuId, "Tb_Context", text,
				"Tb_URL", url, "Tb_FormName", url, "Btn_Save", "保存");
			Assert.EndsWith("QueryMenus.aspx", site.Url.AbsoluteUri);
		}

		[Fact]
		public void DepartmentsAreAddedQueriedEditedAndDeleted()
		{
			string parent = NewNumber(6);
			// The '&' in the name checks that both tree pages write it escaped as &amp; in their
			// XML.
			Assert.Equal(1, new PopedomService().AddDeptInfo(new DeptInf { pDeptID = parent, pDeptName = "上级&" + parent, pParentID = "01", pRemarks = "" }));
			SiteClient site = Admin();
			Assert.Contains("<item id=\"" + parent + "\" text=\"上级&amp;" + parent + "\"", site.Get(Page("CommForm/DeptTreeManage.aspx")));
			Assert.Contains("<item id=\"" + parent + "\" text=\"上级&amp;" + parent + "\"", site.Get(Page("CommForm/UserTreeManage.aspx")));
			site.Get(Page("Popedom/DeptMain.aspx"));
			Assert.Contains("src=\"DeptTree.aspx\"", site.Html);
			site.Get(Page("Popedom/DeptTree.aspx"));
			Assert.Contains("url:QueryDepts.aspx?pID=" + parent + ";", site.Html);

			site.Get(Page("Popedom/QueryDepts.aspx?pID=" + parent));
			site.Post("Btn_Add", "增加");
			Assert.EndsWith("DeptsEdit.aspx?pDeptID=" + parent + "&pDisplayType=1", site.Url.AbsoluteUri);
			// The page proposes the parent's ID followed by "01" as the ID of its first child
			// department.
			Assert.Equal(parent + "01", SiteClient.FormFields(site.Html)["Tb_DeptID"]);
			site.Post("Tb_DeptName", "新部门" + parent, "Tb_Remarks", "说明", "Btn_Save", "保存");
			Assert.EndsWith("QueryDepts.aspx?pID=" + parent, site.Url.AbsoluteUri);
			Assert.Contains("<td>新部门" + parent + "</td>", site.Html);

			// The "=" query on the exact new name must find exactly one record.
			site.Post("Dd_QueryIf", "DeptName", "Db_QueryType", "=", "Tb_Query", "新部门" + parent, "Btn_Quy", "查询");
			Assert.Contains("记录总数：<font color=\"blue\"><b>1</b>", site.Html);
			Press(site, "Gcg_Dept", parent + "01", 1, "Btn_Mod", "修改");
			Assert.EndsWith("DeptsEdit.aspx?pDeptID=" + parent + "01&pDisplayType=2", site.Url.AbsoluteUri);
			site.Post("Tb_DeptName", "改名" + parent, "Btn_Save", "保存");
			// Scalar gives its result as text, which is why the counts are compared with "0" and
			// "1".
			Assert.Equal("改名" + parent, Scalar("select DeptName from Base_Department where DeptID=@p0", parent + "01"));

			// Press reads the grid from the client's current page, so the list is loaded again
			// before the delete.
			site.Get(Page("Popedom/QueryDepts.aspx?pID=" + parent));
			Press(site, "Gcg_Dept", parent + "01", 1, "Btn_Del", "删除");
			Assert.Equal("删除部门信息成功!", Alert(site));
			Assert.Equal("0", Scalar("select count(*) from Base_Department where DeptID=@p0", parent + "01"));
		}

		[Fact]
		public void UsersAreAddedWithThePickersEditedAndDeleted()
		{
			SiteClient site = Admin();
			site.Get(Page("CommForm/DeptTreeManage.aspx"));
			Assert.StartsWith("<?xml", site.Html);
			Assert.Contains("<item id=\"12\" text=\"业务部\"", site.Html);
			site.Get(Page("CommForm/CheRadioDept.aspx?pChooseDept=12"));
			Assert.Contains("value=\"12\"", site.Html);
			Assert.Equal("02,职员", Pick("CommForm/ChooseDict.aspx?pDictType=02", "Gcg_Dict", "02"));
			// The dictionary's ID begins with 7 and is seven digits long, and its name is "D"
			// followed by that ID.
			string dict = "7" + NewNumber(6), name = "D" + dict;
			Scalar("insert into Base_DictClass (DictID, DictName) values (@p0, @p1)", dict, name);
			for (int code = 10; code <= 20; code++)
				Scalar("insert into Base_Dictionary (DictName, Code, Name) values (@p0, @p1, @p2)", name, code.ToString(), "条目" + (code == 20 ? "'" : "") + code);
			SiteClient picker = new SiteClient();
			picker.Get(Page("CommForm/ChooseDict.aspx?pDictType=" + dict));
			Assert.Contains("记录总数：<font color=\"blue\"><b>11</b>", picker.Html);
			// Eleven entries do not fit on one page, so a pager link to page 2 must be shown. The
			// next post imitates the __doPostBack call of that link.
			Assert.Contains("__doPostBack('Gpn_Dict','2')", picker.Html);
			picker.Post("__EVENTTARGET", "Gpn_Dict", "__EVENTARGUMENT", "2");
			picker.Post(Row(picker.Html, "Gcg_Dict", "20"), "rdbOne", "Btn_OK", "确定");
			Assert.Contains("confirmSelect('20,条目\\u002720')", picker.Html);
			Assert.Equal("JS02,普通用户", Pick("Popedom/ChooseRole.aspx", "Gcg_Role", "JS02"));

			string id = NewId("U7");
			site.Get(Page("Popedom/UserMain.aspx"));
			site.Get(Page("Popedom/QueryUserPopedom.aspx?pID=0&pDisplayType=0"));
			site.Post("Btn_AddUser", "增加用户");
			Assert.EndsWith("UsersEdit.aspx?pUserID=0&pDisplayType=1", site.Url.AbsoluteUri);
			// The department, position and role codes and names are posted as the pickers checked
			// above hand them over.
			site.Post("Tb_UserID", id, "Tb_UserName", "新用户", "Tb_DepartNo", "12", "Tb_DepartName", "业务部", "Tb_PositionNo", "02",
				"Tb_PositionName", "职员", "Tb_RoleCode", "JS02", "Tb_RoleName", "普通用户", "Tb_Password", "pw", "Btn_Save", "保存");
			Assert.EndsWith("QueryUserPopedom.aspx?pID=0&pDisplayType=0", site.Url.AbsoluteUri);
			// The check only asks for a non-empty SysID, so the saved user must have been given
			// one.
			Assert.NotEqual("", Scalar("select SysID from Pdm_UserID where UserID=@p0", id));
			Assert.Equal("JS02", Scalar("select RoleCode from Pdm_UserRoles where UserID=@p0", id));

			Press(site, "Gcg_UserList", id, 1, "Btn_ModUser", "修改用户");
			Assert.Equal("新用户", SiteClient.FormFields(site.Html)["Tb_UserName"]);
			// The password is not sent to the page; left empty, the stored one stays.
			Assert.Equal("", SiteClient.FormFields(site.Html)["Tb_Password"]);
			site.Post("Tb_UserName", "改名用户", "Btn_Save", "保存");
			Assert.Contains("<td>改名用户</td>", site.Html);
			Assert.Equal("pw", Scalar("select PassWord from Pdm_UserID where UserID=@p0", id));
			site.Get(Page("Popedom/UserTree.aspx"));
			Assert.Contains("url:QueryUserPopedom.aspx?pID=" + id + "&pDisplayType=1;", site.Html);

			site.Get(Page("Popedom/QueryUserPopedom.aspx?pID=" + id + "&pDisplayType=1"));
			Assert.Equal("改名用户", SiteClient.FormFields(site.Html)["Tb_UserName"]);
			Assert.Equal("", SiteClient.FormFields(site.Html)["Tb_Password"]);
			site.Post("Btn_DelUser1", "删除用户");
			Assert.Equal("删除用户信息成功!", Alert(site));
			Assert.Equal("0", Scalar("select count(*) from Pdm_UserID where UserID=@p0", id));
		}

		[Fact]
		public void AUserGetsExtraScreenRightsThatDisableButtons()
		{
			string user = NewUser("JS02");
			SiteClient site = Admin();
			site.Get(Page("Popedom/QueryUserPopedom.aspx?pID=" + user + "&pDisplayType=1"));
			site.Post("Btn_AddPdm", "增加权限");
			Assert.EndsWith("UsersAddPdm.aspx?pUserID=" + user + "&pFormName=0&pDisplayType=1", site.Url.AbsoluteUri);
			Assert.Equal("../Popedom/QueryDepts.aspx,部门管理", Pick("Popedom/ChooseForm.aspx", "Gcg_Form", "../Popedom/QueryDepts.aspx"));
			// Posting the screen fields with Btn_SetPopedom makes the page list that screen's
			// buttons as checkboxes.
			site.Post("Tb_FormName", "../Popedom/QueryDepts.aspx", "Tb_FormCaption", "部门管理", "Btn_SetPopedom", "列出按钮");
			Assert.Contains(">增加部门</label>", site.Html);
			// Checking Cbl_Popedom$1 (增加部门) is stored as a '1' at index 1 of the property string
			// shown below.
			site.Post("Cbl_Popedom$1", "增加部门", "Btn_Save", "保存");
			Assert.EndsWith("QueryUserPopedom.aspx?pID=" + user + "&pDisplayType=1", site.Url.AbsoluteUri);
			Assert.Contains("<td>01000000000000000000000000000000000000000</td>", site.Html);

			SiteClient other = LogIn(user);
			other.Get(Page("Popedom/QueryDepts.aspx?pID=0"));
			// A '1' at a button's index disables that button for the user, while Btn_Mod, still
			// '0', is written without a disabled attribute.
			Assert.Contains("name=\"Btn_Add\" value=\"增加\" disabled=\"disabled\"", other.Html);
			Assert.Contains("name=\"Btn_Mod\" value=\"修改\" id=\"Btn_Mod\"", other.Html);
		}

		[Fact]
		public void AUserGetsAnExtraMenuItem()
		{
			string user = NewUser("JS02");
			SiteClient site = Admin();
			// The tree picker answers menu ID, URL and form name.
			Assert.Equal("00107,../Popedom/ShowOnlines.aspx,../Popedom/ShowOnlines.aspx", Pick("Popedom/ChooseTree.aspx", "Gcg_Tree", "00107", query: "MenuID"));
			site.Get(Page("Popedom/QueryUserPopedom.aspx?pID=" + user + "&pDisplayType=1"));
			site.Post("Btn_TreeAdd", "增加菜单");
			site.Post("Tb_MenuID", "00107", "Tb_URL", "../Popedom/ShowOnlines.aspx", "Tb_FormName", "../Popedom/ShowOnlines.aspx", "Btn_Save", "保存");
			Assert.EndsWith("QueryUserPopedom.aspx?pID=" + user + "&pDisplayType=1", site.Url.AbsoluteUri);
			// The extra menu item is stored visible, marked "√".
			Assert.Equal("√", Scalar("select Visible from Pdm_AddMenu where UserID=@p0 and MenuID='00107'", user));

			SiteClient other = LogIn(user);
			other.Get(Page("ComForm/MenuTreeManage.aspx"));
			Assert.Contains("text:在线用户;url:../Popedom/ShowOnlines.aspx;", other.Html);
		}

		[Fact]
		public void RolesAreAddedEditedAndDeleted()
		{
			string code = NewId("Q7");
			SiteClient site = Admin();
			site.Get(Page("Popedom/RoleMain.aspx"));
			Assert.Contains("src=\"RoleTree.aspx\"", site.Html);
			site.Get(Page("Popedom/QueryRolePopedom.aspx?pID=0&pDisplayType=0"));
			site.Post("Btn_AddRole", "增加角色");
			site.Post("Tb_RoleCode", code, "Tb_RoleName", "新角色", "Tb_Remarks", "说明", "Btn_Save", "保存");
			Assert.EndsWith("QueryRolePopedom.aspx?pID=0&pDisplayType=0", site.Url.AbsoluteUri);
			Press(site, "Gcg_RoleList", code, 1, "Btn_ModRole", "修改角色");
			Assert.Equal("新角色", SiteClient.FormFields(site.Html)["Tb_RoleName"]);
			site.Post("Tb_RoleName", "改名角色", "Btn_Save", "保存");
			// The role list's query fields carry an R in their names (DdR_, DbR_, TbR_, BtnR_).
			site.Post("DdR_QueryIf", "RoleName", "DbR_QueryType", "=", "TbR_Query", "改名角色", "BtnR_Quy", "查询");
			Assert.Contains("<td>" + code + "</td>", site.Html);
			site.Get(Page("Popedom/RoleTree.aspx"));
			Assert.Contains("url:QueryRolePopedom.aspx?pID=" + code + "&pDisplayType=1;", site.Html);
			site.Get(Page("Popedom/QueryRolePopedom.aspx?pID=" + code + "&pDisplayType=1"));
			site.Post("Btn_DelRole1", "删除角色");
			Assert.Equal("删除角色信息成功!", Alert(site));
			Assert.Equal("0", Scalar("select count(*) from Pdm_RoleList where RoleCode=@p0", code));
		}

		[Fact]
		public void ARoleGetsScreenRightsAndMenus()
		{
			string role = NewRole(withOptions: false);
			SiteClient site = Admin();
			site.Get(Page("Popedom/QueryRolePopedom.aspx?pID=" + role + "&pDisplayType=1"));
			site.Post("Btn_AddPdm", "增加权限");
			site.Post("Tb_FormName", "../Popedom/QueryDicts.aspx", "Tb_FormCaption", "数据字典", "Btn_SetPopedom", "列出按钮");
			// Checking Cbl_Popedom$2 (删除字典) sets index 2 of the property string, giving "001"
			// followed by zeros.
			site.Post("Cbl_Popedom$2", "删除字典", "Btn_Save", "保存");
			Assert.EndsWith("QueryRolePopedom.aspx?pID=" + role + "&pDisplayType=1", site.Url.AbsoluteUri);
			Assert.Equal("00100000000000000000000000000000000000000",
				Scalar("select Property from Pdm_RolePopedom where RoleCode=@p0 and FormName='../Popedom/QueryDicts.aspx'", role));
			Press(site, "Gcg_RolePdmList", role, 1, "Btn_ModPdm", "修改权限");
			Assert.Contains("RolesPdmEdit.aspx?pRoleCode=" + role + "&pFormName=../Popedom/QueryDicts.aspx&pDisplayType=2", site.Url.AbsoluteUri);
			// Clearing $2 and checking $3 moves the '1' to index 3.
			site.Post("Cbl_Popedom$2", null, "Cbl_Popedom$3", "修改字典", "Btn_Save", "保存");
			Assert.Equal("00010000000000000000000000000000000000000",
				Scalar("select Property from Pdm_RolePopedom where RoleCode=@p0 and FormName='../Popedom/QueryDicts.aspx'", role));

			site.Post("Btn_AddMenu", "增加菜单");
			site.Post("Tb_MenuID", "00106", "Tb_URL", "../Popedom/DictsMain.aspx", "Tb_FormName", "../Popedom/QueryDicts.aspx", "Btn_Save", "保存");
			Assert.Contains("<td>00106</td>", site.Html);
			Press(site, "Gcg_UserTree", role, 1, "Btn_ModMenu", "修改菜单");
			Assert.Equal("00106", SiteClient.FormFields(site.Html)["Tb_MenuID"]);
			// Posting the checkbox as null clears it; the row is then stored with "×" rather than
			// "√".
			site.Post("Cb_Visible", null, "Btn_Save", "保存");
			Assert.Equal("×", Scalar("select Visible from Pdm_RoleMenu where RoleCode=@p0 and MenuID='00106'", role));
		}

		[Fact]
		public void ARoleGetsANewMenuThatShowsInItsUsersMenu()
		{
			// The folder uses the ID PopedomService.GetMenuID gives for a new menu under "0". Its
			// first item is that ID plus "01".
			string role = NewRole(withOptions: false), user = NewUser(role), folder = new PopedomService().GetMenuID("0");
			SiteClient site = Admin();
			AddMenu(site, "0", folder, "目录" + folder, "");
			AddMenu(site, folder, folder + "01", "菜单" + folder, "../Popedom/ShowOnlines.aspx");
			Assert.Equal(folder + "01,../Popedom/ShowOnlines.aspx,../Popedom/ShowOnlines.aspx", Pick("Popedom/ChooseTree.aspx", "Gcg_Tree", folder + "01", query: "MenuID"));
			site.Get(Page("Popedom/RolesTreeEdit.aspx?pRoleCode=" + role + "&pMenuID=0&pDisplayType=1"));
			site.Post("Tb_MenuID", folder + "01", "Tb_URL", "../Popedom/ShowOnlines.aspx", "Tb_FormName", "../Popedom/ShowOnlines.aspx", "Btn_Save", "保存");
			Assert.EndsWith("QueryRolePopedom.aspx?pID=" + role + "&pDisplayType=1", site.Url.AbsoluteUri);

			SiteClient other = LogIn(user);
			other.Get(Page("ComForm/MenuTreeManage.aspx"));
			// Tree nodes are keyed by parent and child ID joined by '_'. The folder was saved with
			// an empty URL, so its node text has no url part.
			Assert.Contains("tree.nodes['0_" + folder + "'] = 'text:目录" + folder + ";'", other.Html);
			Assert.Contains("tree.nodes['" + folder + "_" + folder + "01'] = 'text:菜单" + folder + ";url:../Popedom/ShowOnlines.aspx;'", other.Html);
		}

		[Fact]
		public void MenusAreAddedQueriedEditedAndDeleted()
		{
			string folder = new PopedomService().GetMenuID("0");
			SiteClient site = Admin();
			Assert.Equal("0,最高节点,1,000", Pick("Popedom/ChooseMenu.aspx", "Gcg_Menu", ""));
			AddMenu(site, "0", folder, "目录" + folder, "");
			AddMenu(site, folder, folder + "01", "菜单" + folder, "../Popedom/ShowOnlines.aspx");
			// A "like" query on the folder's ID finds the folder and its item, hence the count of
			// 2.
			site.Post("Dd_QueryIf", "MenuID", "Db_QueryType", "like", "Tb_Query", folder, "Btn_Quy", "查询");
			Assert.Contains("记录总数：<font color=\"blue\"><b>2</b>", site.Html);
			Press(site, "Gcg_Menu", folder + "01", 1, "Btn_Mod", "修改");
			Assert.Equal("目录" + folder, SiteClient.FormFields(site.Html)["Tb_ParentName"]);
			site.Post("Tb_Context", "改名" + folder, "Btn_Save", "保存");
			site.Post("Dd_QueryIf", "MenuID", "Db_QueryType", "like", "Tb_Query", folder, "Btn_Quy", "查询");
			Assert.Contains("<td>改名" + folder + "</td>", site.Html);
			// The item is deleted before its folder, because a menu with children is refused, as
			// AMenuWithChildrenIsNotDeleted shows.
			Press(site, "Gcg_Menu", folder + "01", 1, "Btn_Del", "删除");
			Assert.Equal("删除菜单成功!", Alert(site));
			Press(site, "Gcg_Menu", folder, 1, "Btn_Del", "删除");
			Assert.Equal("删除菜单成功!", Alert(site));
			Assert.Equal("0", Scalar("select count(*) from Pdm_MenuTree where MenuID like @p0", folder + "%"));
		}

		[Fact]
		public void ScreensAndTheirButtonsAreAddedEditedAndDeleted()
		{
			string modul = NewId("M7"), form = "../Test/" + NewId("F7") + ".aspx";
			SiteClient site = Admin();
			site.Get(Page("Popedom/PopedmMain.aspx"));
			Assert.Contains("src=\"PdmModulTree.aspx\"", site.Html);
			Assert.Equal("系统管理", Pick("Popedom/ChooseModul.aspx", "Gcg_Modul", "系统管理"));
			// The module picker must count one record for each distinct ModulName in
			// Pdm_PopedomList.
			Assert.Contains("记录总数：<font color=\"blue\"><b>" + Scalar("select count(*) from (select ModulName from Pdm_PopedomList group by ModulName) a") + "</b>",
				new SiteClient().Get(Page("Popedom/ChooseModul.aspx")));
			site.Get(Page("Popedom/PopedomList.aspx?pID=0&pDisplayType=0"));
			site.Post("Btn_AddPdm", "增加屏幕");
			site.Post("Tb_ModulName", modul, "Tb_FormName", form, "Tb_FormCaption", "屏幕", "Btn_Save", "保存");
			// The redirect URL is unescaped before the compare, so any escaping of the module name
			// in it does not matter.
			Assert.Contains("PopedomList.aspx?pID=" + modul + "&pDisplayType=0", Uri.UnescapeDataString(site.Url.AbsoluteUri));
			Press(site, "Gcg_Popedom", form, 1, "Btn_ModPdm", "修改屏幕");
			site.Post("Tb_FormCaption", "改名屏幕", "Btn_Save", "保存");
			Assert.Contains("<td>改名屏幕</td>", site.Html);
			site.Get(Page("Popedom/PdmModulTree.aspx"));
			Assert.Contains("url:PopedomList.aspx?pID=" + form + "&pDisplayType=1;", site.Html);

			site.Get(Page("Popedom/PopedomList.aspx?pID=" + form + "&pDisplayType=1"));
			site.Post("Btn_AddBtn", "增加按钮");
			Assert.Equal("改名屏幕", SiteClient.FormFields(site.Html)["Tb_FormCaption"]);
			site.Post("Tb_ActionCode", "1", "Tb_ActionName", "按钮", "Tb_Remarks", "Btn_Add", "Btn_Save", "保存");
			Assert.Contains("<td>按钮</td>", site.Html);
			// Buttons are found by their action code "1" in the grid's third column.
			Press(site, "Gcg_Btn", "1", 3, "Btn_ModBtn", "修改按钮");
			site.Post("Tb_ActionName", "改名按钮", "Btn_Save", "保存");
			Assert.Contains("<td>改名按钮</td>", site.Html);
			Press(site, "Gcg_Btn", "1", 3, "Btn_delBtn", "删除按钮");
			Assert.Equal("删除屏幕按钮信息成功!", Alert(site));
			Assert.Contains("showtab(1,2,2)", site.Html);
			site.Post("Btn_DelPdm1", "删除屏幕");
			Assert.Equal("删除屏幕信息成功!", Alert(site));
			Assert.Equal("0", Scalar("select count(*) from Pdm_PopedomList where FormName=@p0", form));
		}

		[Fact]
		public void DictionaryEntriesAreAddedEditedAndDeleted()
		{
			// A dictionary of its own, with a plain name: the pages pass the name in the URLs they redirect to.
			string dict = "7" + NewNumber(6), name = "D" + dict, code = NewNumber(8);
			Scalar("insert into Base_DictClass (DictID, DictName) values (@p0, @p1)", dict, name);
			SiteClient site = Admin();
			site.Get(Page("Popedom/DictsMain.aspx"));
			Assert.Contains("src=\"DictTree.aspx\"", site.Html);
			site.Get(Page("Popedom/DictTree.aspx"));
			Assert.Contains("text:" + name + ";url:QueryDicts.aspx?pID=" + dict + ";", site.Html);
			site.Get(Page("Popedom/QueryDicts.aspx?pID=" + dict));
			site.Post("Btn_Add", "增加");
			// The edit page is passed the dictionary's name, not its ID. After saving, the list is
			// opened by that name with pType=Return.
			Assert.EndsWith("DictsEdit.aspx?pCode=0&pDictName=" + name + "&pDisplayType=1", site.Url.AbsoluteUri);
			Assert.Equal(name, SiteClient.FormFields(site.Html)["Tb_DictName"]);
			site.Post("Tb_Code", code, "Tb_Name", "新条目", "Btn_Save", "保存");
			Assert.EndsWith("QueryDicts.aspx?pID=" + name + "&pType=Return", site.Url.AbsoluteUri);
			Assert.Contains("<td>新条目</td>", site.Html);
			// Dictionary entries are found by their code in the second column.
			Press(site, "Gcg_Dict", code, 2, "Btn_Mod", "修改");
			// A new entry carries flag "0"; flagged entries, such as code 11 of dictionary 01, are
			// refused in AdminRefusalTests.
			Assert.Equal("0", SiteClient.FormFields(site.Html)["Dd_Flag"]);
			site.Post("Tb_Name", "改名条目", "Btn_Save", "保存");
			Assert.Contains("<td>改名条目</td>", site.Html);
			Press(site, "Gcg_Dict", code, 2, "Btn_Del", "删除");
			Assert.Equal("删除数据字典数据成功!", Alert(site));
			Assert.Equal("0", Scalar("select count(*) from Base_Dictionary where Code=@p0", code));
		}

		[Fact]
		public void OnlineUsersAreListed()
		{
			string user = NewUser("JS02");
			// The user logs in and loads a page, so that they appear in the online list.
			LogIn(user).Get(Page("ComForm/FrmTop.aspx"));
			SiteClient site = Admin();
			site.Get(Page("Popedom/ShowOnlines.aspx"));
			Assert.Contains("<td>" + user + "</td>", site.Html);
			// The list shows the user's ID and the name 用户 followed by that ID.
			Assert.Contains("<td>用户" + user + "</td>", site.Html);
		}

		[Fact]
		public void TheRightsOfAUsersRoleDisableOrHideButtons()
		{
			string role = NewRole(withOptions: false), user = NewUser(role);
			PopedomService pdm = new PopedomService();
			// The characters of the property line up with the buttons by index: index 1 holds '1'
			// and index 2 holds '2'.
			Assert.Equal(1, pdm.AddRolePdm(new RolePdmInf { pRoleCode = role, pFormName = "../Popedom/QueryDepts.aspx", pFormCaption = "部门管理",
				pProperty = "01200000000000000000000000000000000000000" }));
			SiteClient site = LogIn(user);
			site.Get(Page("Popedom/QueryDepts.aspx?pID=0"));
			// So Btn_Add (index 1, '1') is disabled, Btn_Del (index 2, '2') is not written at all,
			// and Btn_Mod ('0') stays enabled.
			Assert.Contains("name=\"Btn_Add\" value=\"增加\" disabled=\"disabled\"", site.Html);
			Assert.DoesNotContain("name=\"Btn_Del\"", site.Html);
			Assert.Contains("name=\"Btn_Mod\" value=\"修改\" id=\"Btn_Mod\"", site.Html);
		}
	}

	/// <summary>Issue 7: what administration refuses, and whom it turns away.</summary>
	public class AdminRefusalTests
	{
		static string Page(string path) { return AdminTests.Page(path); }

		[Fact]
		public void DepartmentsWithUsersOrChildrenAndTooDeepOnesAreRefused()
		{
			string parent = AdminTests.NewNumber(6);
			PopedomService pdm = new PopedomService();
			Assert.Equal(1, pdm.AddDeptInfo(new DeptInf { pDeptID = parent, pDeptName = "上级" + parent, pParentID = "01", pRemarks = "" }));
			// The child department makes the parent undeletable, and the user placed in the child
			// makes the child undeletable.
			Assert.Equal(1, pdm.AddDeptInfo(new DeptInf { pDeptID = parent + "01", pDeptName = "下级" + parent, pParentID = parent, pRemarks = "" }));
			NewUser("JS02", parent + "01");
			SiteClient site = AdminTests.Admin();
			site.Get(Page("Popedom/QueryDepts.aspx?pID=" + parent));
			AdminTests.Press(site, "Gcg_Dept", parent, 1, "Btn_Del", "删除");
			Assert.Equal("此部门信息已经被使用或者有子部门,不能删除!", AdminTests.Alert(site));
			AdminTests.Press(site, "Gcg_Dept", parent + "01", 1, "Btn_Del", "删除");
			Assert.Equal("此部门信息已经被使用或者有子部门,不能删除!", AdminTests.Alert(site));
			// Both departments must still exist after the two refused deletes.
			Assert.Equal("2", Scalar("select count(*) from Base_Department where DeptID like @p0", parent + "%"));
			site.Get(Page("Popedom/QueryDepts.aspx?pID=0"));
			site.Post("Btn_Add", "增加");
			// Adding at the top level, pID 0, is refused because the company entry already exists.
			Assert.Equal("企业信息已经设置了,请你增加企业部门信息!", AdminTests.Alert(site));
			// "0102030405" is five levels of two digits each, the depth at which adding a child is
			// refused.
			site.Get(Page("Popedom/QueryDepts.aspx?pID=0102030405"));
			site.Post("Btn_Add", "增加");
			Assert.Equal("系统部门层数不能操作5层!", AdminTests.Alert(site));
		}

		[Fact]
		public void AdminsysAndOneselfAreNotDeleted()
		{
			string admin = NewUser("JS01");
			SiteClient site = LogIn(admin);
			site.Get(Page("Popedom/QueryUserPopedom.aspx?pID=0&pDisplayType=0"));
			// ADMINSYS is refused both from the list (Btn_DelUser) and from its own page
			// (Btn_DelUser1). The logged-in administrator is refused from the list.
			AdminTests.Press(site, "Gcg_UserList", "ADMINSYS", 1, "Btn_DelUser", "删除用户");
			Assert.Equal("系统超级用户是不能删除!", AdminTests.Alert(site));
			AdminTests.Press(site, "Gcg_UserList", admin, 1, "Btn_DelUser", "删除用户");
			Assert.Equal("现在操作的用户是不能删除!", AdminTests.Alert(site));
			site.Get(Page("Popedom/QueryUserPopedom.aspx?pID=ADMINSYS&pDisplayType=1"));
			site.Post("Btn_DelUser1", "删除用户");
			Assert.Equal("系统超级用户是不能删除!", AdminTests.Alert(site));
			Assert.Equal("2", Scalar("select count(*) from Pdm_UserID where UserID in ('ADMINSYS', @p0)", admin));
		}

		[Fact]
		public void ARoleInUseIsNotDeleted()
		{
			string role = NewRole(withOptions: false);
			// 4 screen rights, 10 users and 10 menus: in use 24 times.
			PopedomService pdm = new PopedomService();
			for (int i = 0; i < 10; i++)
			{
				NewUser(role);
				// The property is 41 zeros, so these rights disable no button; they only count as
				// uses of the role.
				if (i < 4) Assert.Equal(1, pdm.AddRolePdm(new RolePdmInf { pRoleCode = role, pFormName = "../Popedom/F" + i + ".aspx", pFormCaption = "F", pProperty = new string('0', 41) }));
				// Menu IDs "90" to "99" are made only so that the role is in use.
				Assert.Equal(1, pdm.AddRoleMenuPdm(new RoleMenuPdmInf { pRoleCode = role, pMenuID = "9" + i, pVisible = "1" }));
			}
			SiteClient site = AdminTests.Admin();
			site.Get(Page("Popedom/QueryRolePopedom.aspx?pID=0&pDisplayType=0"));
			AdminTests.Press(site, "Gcg_RoleList", role, 1, "Btn_DelRole", "删除角色");
			Assert.Equal("此角色信息下有对应的角色权限,不能删除角色信息!", AdminTests.Alert(site));
			Assert.Equal("1", Scalar("select count(*) from Pdm_RoleList where RoleCode=@p0", role));
		}

		[Fact]
		public void AScreenWithButtonsIsNotDeleted()
		{
			SiteClient site = AdminTests.Admin();
			// The screen is opened by its form name; QueryDepts already has buttons such as 增加部门,
			// so its delete is refused.
			site.Get(Page("Popedom/PopedomList.aspx?pID=../Popedom/QueryDepts.aspx&pDisplayType=1"));
			site.Post("Btn_DelPdm1", "删除屏幕");
			Assert.Equal("此屏幕信息下有按钮,不能删除屏幕信息!", AdminTests.Alert(site));
			Assert.Equal("1", Scalar("select count(*) from Pdm_PopedomList where FormName='../Popedom/QueryDepts.aspx'"));
		}

		[Fact]
		public void AMenuWithChildrenIsNotDeleted()
		{
			SiteClient site = AdminTests.Admin();
			site.Get(Page("Popedom/QueryMenus.aspx"));
			// Menu 001 is expected to have children; the delete is refused and the row stays.
			AdminTests.Press(site, "Gcg_Menu", "001", 1, "Btn_Del", "删除");
			Assert.Equal("此菜单下有子菜单,不能删除此菜单!", AdminTests.Alert(site));
			Assert.Equal("1", Scalar("select count(*) from Pdm_MenuTree where MenuID='001'"));
		}

		[Fact]
		public void FlaggedDictionaryEntriesAreNotChangedOrDeleted()
		{
			SiteClient site = AdminTests.Admin();
			site.Get(Page("Popedom/QueryDicts.aspx?pID=01"));
			// Code 11 of dictionary 01 (文档类型) is a flagged entry: both edit and delete are
			// refused.
			AdminTests.Press(site, "Gcg_Dict", "11", 2, "Btn_Mod", "修改");
			Assert.Equal("不能修改的此数据字典数据!", AdminTests.Alert(site));
			AdminTests.Press(site, "Gcg_Dict", "11", 2, "Btn_Del", "删除");
			Assert.Equal("不能删除的此数据字典数据!", AdminTests.Alert(site));
			Assert.Equal("1", Scalar("select count(*) from Base_Dictionary where DictName='文档类型' and Code='11'"));
		}

		[Fact]
		public void AUserOfAnotherRoleIsTurnedAway()
		{
			string role = NewRole(withOptions: false), user = NewUser(role);
			// The role's only right is on QueryMenus, with a '1' at index 0 of the property.
			Assert.Equal(1, new PopedomService().AddRolePdm(new RolePdmInf { pRoleCode = role, pFormName = "../Popedom/QueryMenus.aspx",
				pFormCaption = "菜单管理", pProperty = "10000000000000000000000000000000000000000" }));
			SiteClient site = LogIn(user);
			foreach (string page in new[] { "DeptMain", "UserMain", "RoleMain", "DictsMain" })
			{
				site.Get(Page("Popedom/" + page + ".aspx"));
				// The redirect to AccessError carries a Chinese message in its query, so the page
				// is opened again with that query decoded as UTF-8.
				AdminTests.Follow(site);
				Assert.Contains("/FrameWork/CommForm/AccessError.aspx", site.Url.AbsoluteUri);
				// The four Main pages turn away any role that is not administrator with the
				// admin-only message.
				Assert.Contains("只有管理员角色的人员才能操作!", site.Html);
			}
			site.Get(Page("Popedom/QueryMenus.aspx"));
			AdminTests.Follow(site);
			Assert.Contains("/FrameWork/CommForm/AccessError.aspx", site.Url.AbsoluteUri);
			// QueryMenus, for which the role holds a right, still leads to AccessError, but with a
			// different message.
			Assert.Contains("当前用户没有权限访问此页面", site.Html);
		}
	}
}
