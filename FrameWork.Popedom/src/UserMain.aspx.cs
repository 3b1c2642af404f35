/*
 * Guards the user management page so that only a session whose role code is js01 may open it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace FrameWork.Popedom
{
	/// <summary>
	/// UserMain 的摘要说明。
	/// </summary>
    public partial class UserMain : BasePageClass.BasePage
	{
		/// <summary>
		/// A missing or blank RoleCode fails. The comparison ignores case, so JS01 also passes. Any
		/// other role gets an ApplicationException, which stops the page.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//判断权限 
            //取得session中的用户名开始模块操作  
            if (Session["RoleCode"] == null || Session["RoleCode"].ToString().Trim() == "" || Session["RoleCode"].ToString().ToLower() != "js01")
				throw new ApplicationException("用户管理,只有管理员角色的人员才能操作!");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion
	}
}
