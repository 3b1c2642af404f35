/*
 * Returns the current user's directory tree as XML. On a first, non-postback request it writes the
 * text that BuildUserDirTreeList builds from the session UserID straight into the response.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MiddleClass.DBFunction;
using MiddleClass.FileManage;

/// <summary>
/// UserTreeManage 的摘要说明。
/// </summary>
public class FileManage_UserTreeManage : BasePageClass.BasePage
{
    FileManageClass FileMClass = new FileManageClass();

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

	protected void Page_Load(object sender, System.EventArgs e)
    {
        // The content type is set on every request, before any write, so clients read the body as
        // XML.
        System.Web.HttpContext.Current.Response.ContentType = "text/xml";
        if (!IsPostBack)
        {
            this.Page.Response.Write(FileMClass.BuildUserDirTreeList(this.Session["UserID"].ToString()));
        }
    }
}
