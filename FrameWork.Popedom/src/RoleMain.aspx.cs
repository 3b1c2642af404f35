/*
 * Blocks the role-management page for anyone but the administrator role: Page_Load throws unless
 * the session RoleCode, lowercased, equals js01.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace FrameWork.Popedom
{
	public class RoleMain : BasePageClass.BasePage
	{
		#region  页面加载
		protected void Page_Load(object sender, System.EventArgs e)
		{
            // A missing or blank RoleCode fails the test as well; the checks short-circuit, so
            // ToString is never called on null.
            if ((Session["RoleCode"] == null) || (Session["RoleCode"].ToString().Trim() == "") || (Session["RoleCode"].ToString().ToLower() != "js01"))
            {
                throw new ApplicationException("角色管理,只有管理员角色的人员才能操作!");
            }
			
		}
		#endregion

		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
	}
}
