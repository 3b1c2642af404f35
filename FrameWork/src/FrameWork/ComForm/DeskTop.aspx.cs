/*
 * A page with no server-side behaviour of its own: loading does nothing and the init hook only
 * runs an empty setup method.
 */
namespace FrameWork.ComForm
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class DeskTop : System.Web.UI.Page
    {

        protected void Page_Load(object sender, System.EventArgs e)
        {
            
        }

        protected override void OnInit(EventArgs e)
        {
            // Setup runs before base.OnInit raises Init, so any handlers it attaches are in place
            // for that event.
            this.InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
        }

    }
}
