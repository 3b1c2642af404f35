/*
 * Calls PopedomService directly against the database to check the login check, per-screen button
 * rights and login results. Each test makes its own role and user through NewUser, so the rights
 * and users it checks are its own.
 */
using System;
using System.Web.UI.WebControls;
using GcPopedom.PdmClassStructuralClass;
using GcPopedom.PopedomClass;
using Xunit;

namespace FileManage.Tests
{
	/// <summary>
	/// The rules PopedomService hands on to the database: the login check, the button rights of a
	/// screen, and the login answers as FrmLogin reads them.
	/// </summary>
	public class PopedomTests
	{
		/// <summary>
		/// One PopedomService instance serves all of a test's calls.
		/// </summary>
		readonly PopedomService pdm = new PopedomService();
		/// <summary>
		/// Shared across tests, so two IDs made in the same millisecond still differ.
		/// </summary>
		static int serial;

		/// <summary>
		/// A new role and a user in it, added as the administration pages add them.
		/// </summary>
		string NewUser(string enable, out string roleCode)
		{
			// The ID is "T" plus the milliseconds modulo 100000000 plus a counter, e.g. 12345678
			// and counter 0 give "T12345678".
			string id = "T" + (DateTime.Now.Ticks / 10000 % 100000000 + serial++);
			roleCode = id;
			Assert.Equal(1, pdm.AddRoleList(new RoleListInf { pRoleCode = roleCode, pRoleName = "测试角色" + id, pRemarks = "", pFlag = "0" }));
			Assert.Equal(1, pdm.AddUsers(new UserListInf { pUserID = id, pSysID = pdm.GetUserSysID(), pUserName = "测试" + id, pDepartNo = "11", pDepartName = "办公室",
				pPositionNo = "02", pPositionName = "职员", pEnable = enable, pPassWord = "pw" + id, pRemarks = "", pRoleCode = roleCode, pRoleName = "测试角色" + id }));
			return id;
		}

		[Fact]
		public void PageLoadWithNoUserThrows()
		{
			// An empty user ID throws, while ADMINSYS passes without a throw.
			Assert.Throws<ApplicationException>(() => pdm.PageLoadPopedom(""));
			pdm.PageLoadPopedom("ADMINSYS");
		}

		[Fact]
		public void ButtonsFollowTheRolePropertyOfTheScreen()
		{
			string roleCode;
			string userId = NewUser("1", out roleCode);
			// The test expects the character at each button's CommandArgument position to set the
			// button: '0' enabled, '1' disabled but visible, '2' hidden.
			Assert.Equal(1, pdm.AddRolePdm(new RolePdmInf { pRoleCode = roleCode, pFormName = "../Popedom/QueryDepts.aspx", pProperty = "012".PadRight(41, '0') }));
			Assert.Equal(1, pdm.AddRolePdm(new RolePdmInf { pRoleCode = roleCode, pFormName = "../Popedom/QueryMenus.aspx", pProperty = "1".PadRight(41, '0') }));

			Panel bar = new Panel();
			Button add = new Button { CommandArgument = "1" }, del = new Button { CommandArgument = "2" }, mod = new Button { CommandArgument = "3" };
			bar.Controls.Add(add); bar.Controls.Add(del); bar.Controls.Add(mod);
			pdm.PageLoadPopedom(bar.Controls, "../Popedom/QueryDepts.aspx", userId);
			Assert.False(add.Enabled);
			Assert.True(add.Visible);
			Assert.False(del.Visible);
			Assert.True(mod.Enabled && mod.Visible);

			Button other = new Button { CommandArgument = "1" };
			bar.Controls.Add(other);
			// A screen with no rights row for the role leaves the buttons enabled and visible.
			pdm.PageLoadPopedom(bar.Controls, "../Popedom/QueryDicts.aspx", userId);
			Assert.True(other.Enabled && other.Visible);

			// A property starting with '1' makes the whole screen throw for this role.
			Assert.Throws<ApplicationException>(() => pdm.PageLoadPopedom(bar.Controls, "../Popedom/QueryMenus.aspx", userId));
		}

		[Fact]
		public void LoginAnswersAsFrmLoginReadsThem()
		{
			string roleCode;
			string enabled = NewUser("1", out roleCode);
			string disabled = NewUser("0", out roleCode);
			// 0 means an enabled user; 1 covers both disabled and unknown IDs.
			Assert.Equal(0, pdm.UserIDIsExists(enabled));
			Assert.Equal(1, pdm.UserIDIsExists(disabled));
			Assert.Equal(1, pdm.UserIDIsExists("NOSUCHUSER"));

			UserINF info = new UserINF();
			// 0 means the password matched, and the user's name, department and role are then
			// filled into info.
			Assert.Equal(0, pdm.UserPassSystem(enabled, "pw" + enabled, info));
			Assert.Equal("测试" + enabled, info.pUserName);
			Assert.Equal("办公室", info.pDepartName);
			Assert.Equal("测试角色" + enabled, info.pRoleName);
			Assert.Equal(1, pdm.UserPassSystem(enabled, "wrong", new UserINF()));
		}
	}
}
