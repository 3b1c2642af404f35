/*
 * Guards the main page: when the session does not mark the user as logged in, the login page is
 * opened through FunClass.OpenPage, carrying the IsClose query value along URL-encoded.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GcPopedom.PopedomClass;

// 程序功能：主页.
namespace FrameWork.ComForm
{
    public class index : BasePageClass.BasePage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string IsClose = Request.QueryString["IsClose"] == null ? "0" : Request.QueryString["IsClose"].ToString();
            // A missing flag counts as "false"; trimming and lower-casing let a stored "True "
            // pass as logged in.
            string IsLogin = this.Session["IsLogin"] == null ? "false" : this.Session["IsLogin"].ToString().Trim().ToLower();
            if (IsLogin != "true")
                this.FunClass.OpenPage(this.Page, "FrmLogin.aspx?IsClose=" + HttpUtility.UrlEncode(IsClose));
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
        }
    }
}
