/*
 * Lets only sessions whose role code is js01 open the data dictionary main page and stops every
 * other request with an exception.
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
    public partial class DictMain : BasePageClass.BasePage, System.Web.SessionState.IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or blank role, or any role other than js01 ignoring letter case, throws
            // before anything renders.
            if(this.Session["RoleCode"]==null || this.Session["RoleCode"].ToString().Trim()=="" || this.Session["RoleCode"].ToString().ToLower()!="js01")
            {
                throw new ApplicationException("数据字典,只有管理员角色的人员才能操作!");
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }
    }
}
