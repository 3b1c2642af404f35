/*
 * Fills a table cell with tree HTML built by PdmClass.GetUserListTreeView on every load, postbacks
 * included. The refresh image button builds and assigns the same HTML again.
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
	/// 岗位树
	/// </summary>
	public class UserTree : BaseTreePageClass.BaseTreePage
	{
		protected System.Web.UI.WebControls.ImageButton ImgBtn_refresh;
		protected System.Web.UI.HtmlControls.HtmlTableCell Td_UserTree;

		protected void Page_Load(object sender, EventArgs e)
		{
			this.Td_UserTree.InnerHtml=PdmClass.GetUserListTreeView();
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
			this.ImgBtn_refresh.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_refresh_Click);
		}
		#endregion

		/// <summary>
		/// Page_Load has already filled the cell in this request, so a refresh click builds the
		/// tree a second time and overwrites it.
		/// </summary>
		private void ImgBtn_refresh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Td_UserTree.InnerHtml=PdmClass.GetUserListTreeView();
		}
	}
}
