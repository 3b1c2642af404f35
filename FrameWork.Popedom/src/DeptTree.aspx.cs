/*
 * Shows the department tree by putting the HTML returned from PdmClass.GetDeptListTreeView into a
 * table cell.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseTreePageClass;
using GcPopedom;

namespace FrameWork.Popedom
{
	public class DeptTree : BaseTreePage, System.Web.SessionState.IRequiresSessionState
	{
		protected System.Web.UI.WebControls.ImageButton ImgBtn_refresh;
		protected System.Web.UI.HtmlControls.HtmlTableCell Td_DeptTree;
		protected new System.Web.Profile.DefaultProfile Profile
		{
			get{ return (System.Web.Profile.DefaultProfile)this.Context.Profile;}
		}
		protected new ASP.global_asax ApplicationInstance
		{
			get{ return (ASP.global_asax)this.Context.ApplicationInstance;}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included. On a refresh click the handler below runs
			// after Page_Load, so the tree HTML is built twice in that request.
			Td_DeptTree.InnerHtml = PdmClass.GetDeptListTreeView();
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgBtn_refresh.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_refresh_Click);

		}
		#endregion

		private void ImgBtn_refresh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// InnerHtml inserts the returned markup as is, without encoding.
			Td_DeptTree.InnerHtml = PdmClass.GetDeptListTreeView();
		}
	}
}
