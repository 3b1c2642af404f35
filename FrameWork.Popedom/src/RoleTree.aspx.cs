using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace FrameWork.Popedom
{
	/// <summary>
	/// Summary description for RoleTree.
	/// </summary>
	public partial class RoleTree : BaseTreePageClass.BaseTreePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// The tree HTML is rebuilt on every request, postbacks included, so it never depends
			// on view state.
			Td_RoleTree.InnerHtml = PdmClass.GetRoleListTreeView();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgBtn_refresh.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_refresh_Click);

		}
		#endregion

		/// <summary>
		/// Rebuilds the tree HTML from the current role data.
		/// </summary>
		private void ImgBtn_refresh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Td_RoleTree.InnerHtml = PdmClass.GetRoleListTreeView();
		}
	}
}
