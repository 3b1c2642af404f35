using System;
using System.Data.SqlClient;
using GcPopedom.PdmClassStructuralClass;
using GcPopedom.PopedomClass;
using MiddleClass.FileManage;
using StructuralClass.FileManage;
using Xunit;

namespace FileManage.Tests
{
	/// <summary>
	/// What the site tests make and read for themselves: ids no other test uses, users and roles added
	/// through the program's own classes, queries on the test database, and logged-in browsers.
	/// </summary>
	static class TestData
	{
		static readonly Random random = new Random();

		/// <summary>The prefix and eight hex digits no other test has drawn.</summary>
		public static string NewId(string prefix)
		{
			lock (random) return prefix + random.Next(0x10000000, int.MaxValue).ToString("X8");
		}

		/// <summary>
		/// A user of the role (the administrators' role is JS01) in the department (业务部 12 unless told;
		/// 办公室 11; another code is named "部门" and the code), position 职员, enabled unless told.
		/// </summary>
		public static string NewUser(string role = "JS02", string dept = "12", string enable = "1", string password = "pw")
		{
			string id = NewId("T");
			string deptName = dept == "11" ? "办公室" : dept == "12" ? "业务部" : "部门" + dept;
			PopedomService pdm = new PopedomService();
			Assert.Equal(1, pdm.AddUsers(new UserListInf
			{
				pUserID = id, pSysID = pdm.GetUserSysID(), pUserName = "用户" + id, pDepartNo = dept, pDepartName = deptName,
				pPositionNo = "02", pPositionName = "职员", pEnable = enable, pPassWord = password, pRemarks = "", pRoleCode = role
			}));
			return id;
		}

		/// <summary>
		/// A new role; with a file option row (100M space, 2M files, personal files allowed) unless told not to.
		/// </summary>
		public static string NewRole(bool withOptions = true)
		{
			string code = NewId("R");
			Assert.Equal(1, new PopedomService().AddRoleList(new RoleListInf { pRoleCode = code, pRoleName = "角色" + code, pRemarks = "", pFlag = "0" }));
			if (withOptions)
				Assert.Equal(1, new FileManageClass().AddFileConfigInfo(new FileConfigInf
				{
					pRoleCode = code, pRoleName = "角色" + code, pUpLoadComm = "false", pUpLoadUser = "true", pUserSpace = "100", pFileSize = "2"
				}));
			return code;
		}

		/// <summary>
		/// The first value the query answers, as trimmed text ("" for none); the values are its parameters @p0, @p1, ...
		/// </summary>
		public static string Scalar(string sql, params object[] values)
		{
			using (SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["ConnectString"]))
			using (SqlCommand cmd = new SqlCommand(sql, con))
			{
				for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
				con.Open();
				return Convert.ToString(cmd.ExecuteScalar()).Trim();
			}
		}

		/// <summary>Logs in on the login page (password "pw" unless told) and checks that the login worked.</summary>
		public static SiteClient LogIn(string userId, string password = "pw")
		{
			return LoggedIn(SiteClient.LogIn(userId, password));
		}

		/// <summary>Opens index.aspx, is sent to the login page, and logs in there (checked as LogIn checks).</summary>
		public static SiteClient LogInFromIndex(string userId, string password = "pw")
		{
			return LoggedIn(SiteClient.LogIn(userId, password, "FrameWork/ComForm/index.aspx"));
		}

		static SiteClient LoggedIn(SiteClient site)
		{
			Assert.True(site.Html.Contains("<script>OpenNewAndColseParent(0);</script>"), "No login: " + site.Url + "\n" + site.Html);
			return site;
		}
	}
}
