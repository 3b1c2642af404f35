/*
 * Shows the current user's tree, whose HTML comes from GetUserTreeView for the session's UserID.
 * Page_Load rebuilds it on every request, postbacks included, and the refresh button's handler
 * rebuilds it again after that.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MiddleClass.FileManage;

namespace FileManage
{
    public partial class UserTree : BaseTreePageClass.BaseTreePage
    {
        protected ImageButton ImgBtn_refresh;
        protected HtmlTableCell Td_UserTree;

        FileManageClass FileMClass = new FileManageClass();

        protected void Page_Load(object sender, EventArgs e)
        {
            // There is no IsPostBack check, so Session UserID must be set on every request to this
            // page.
            Td_UserTree.InnerHtml = FileMClass.GetUserTreeView(this.Session["UserID"].ToString());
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

        private void ImgBtn_refresh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Td_UserTree.InnerHtml = FileMClass.GetUserTreeView(this.Session["UserID"].ToString());
        }
    }
}
