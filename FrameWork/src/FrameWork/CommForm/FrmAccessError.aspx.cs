/*
 * Shows an access-error page built from the query string: the error text and the failing page path
 * are HTML-encoded into their placeholders, and a contact line links to the administrator mail
 * address taken from configuration.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace FrameWork.CommForm
{
    public class AccessError : System.Web.UI.Page
    {
        protected HtmlGenericControl pErrorInf;
        protected HtmlGenericControl pErrorPage;
        protected HtmlGenericControl pEMail;

        protected void Page_Load(object sender, System.EventArgs e)//访问权限错误
        {
            // Encoding keeps query text from being read as markup; a missing parameter leaves the
            // placeholder empty.
            this.pErrorInf.InnerHtml = (this.Request.QueryString["pError"] == null ? "" : HttpUtility.HtmlEncode(this.Request.QueryString["pError"].ToString()));
            this.pErrorPage.InnerHtml = (this.Request.QueryString["pPath"] == null ? "" : "发生错误页面:" + HttpUtility.HtmlEncode(this.Request.QueryString["pPath"].ToString()));
            // The link target is read from the AdminEMail app setting.
            this.pEMail.InnerHtml = "把错误信息可以发送邮件至<A href=mailto: " + ConfigurationSettings.AppSettings["AdminEMail"] + ">support@registration.example</A>与管理员联系。";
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
