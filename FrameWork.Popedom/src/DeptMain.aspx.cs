/*
 * Guards the organization main page. On every load it reads the session role code and throws an
 * ApplicationException unless that code is js01. No other page logic runs here.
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
	/// <summary>
	/// 组织机构主页面
	/// </summary>
	public class DeptMain : BasePageClass.BasePage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			// Null is tested first so ToString is never called on a missing value. The last test
			// lowercases but does not trim, so JS01 passes and a padded value fails.
			if(this.Session["RoleCode"]==null ||
				this.Session["RoleCode"].ToString().Trim()=="" ||
				this.Session["RoleCode"].ToString().ToLower()!="js01")
			{
				throw new ApplicationException("组织机构,只有管理员角色的人员才能操作!");
			}
		}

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
