/*
 * Renders the dictionary tree as HTML into a single table cell. Page_Load fills it from
 * PdmClass.GetDictListTreeView on every request, postbacks included, and the refresh button's
 * handler, wired in InitializeComponent, rebuilds it the same way.
 */
namespace FrameWork.Popedom
{
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Web.SessionState;
    using GcPopedom;
	
	public class DictTree : BaseTreePageClass.BaseTreePage
	{
		protected System.Web.UI.WebControls.ImageButton ImgBtn_refresh;
		protected System.Web.UI.HtmlControls.HtmlTableCell Td_DictTree;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            Td_DictTree.InnerHtml = PdmClass.GetDictListTreeView();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
            // On a refresh postback Page_Load has already filled the cell, so this builds the same
            // HTML a second time.
            Td_DictTree.InnerHtml =PdmClass.GetDictListTreeView();
        }
	}
}
