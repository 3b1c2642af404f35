/*
 * Changes a password: once the page validators pass, the old password is verified through the
 * permission service, and only then is the new one written, with a message for each outcome. The
 * IsClose query value is copied into a text box on every load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GcPopedom.PopedomClass;
using ComFunction;

namespace FrameWork.CommForm
{
    public class FrmChangePW : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox Tb_IsClose;
        protected System.Web.UI.WebControls.CompareValidator Cv_BJ;
        protected System.Web.UI.WebControls.TextBox Tb_UserID;
        protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_UserID;
        protected System.Web.UI.WebControls.TextBox Tb_BPW;
        protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_BPW;
        protected System.Web.UI.WebControls.TextBox Tb_NPW;
        protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_NPW;
        protected System.Web.UI.WebControls.TextBox Tb_JPW;
        protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_JPW;
        protected System.Web.UI.WebControls.Button Btn_OK;

        FunctionClass FunClass= new FunctionClass();
        PopedomService PdmClass = new PopedomService();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // A missing parameter becomes "0"; otherwise the raw text is kept.
            this.Tb_IsClose.Text = (this.Request.QueryString["IsClose"] == null ? "0" : this.Request.QueryString["IsClose"].ToString());
        }

        protected void Btn_OK_Click(object sender, System.EventArgs e)
        {
            // Stops when any validator on the page fails, such as an empty required field.
            if (!this.Page.IsValid)
                return;
            // IsUserPassSystem returns 0 when account and old password match, 1 for no such
            // account or a wrong password, and 2 for a database error.
            switch (this.PdmClass.IsUserPassSystem(this.Tb_UserID.Text, this.Tb_BPW.Text))
            {
                case 0:
                    {
                        // ChangePW takes the new password first, then the user ID; 0 is success, 1
                        // an error, and any other result leaves the page silent.
                        int result = this.PdmClass.ChangePW(this.Tb_NPW.Text, this.Tb_UserID.Text);
                        if (result == 0)
                        {
                            this.FunClass.ShowMessage(this.Page, "密码修改成功!");
                            return;
                        }
                        if (result == 1)
                        {
                            this.FunClass.ShowMessage(this.Page, "密码修改出错!");
                            return;
                        }
                        break;
                    }
                case 1:
                    this.FunClass.ShowMessage(this.Page, "输入的用户帐号不存在或口令输入错误,请重新输入!");
                    // Every entry is cleared so the user starts over.
                    this.Tb_UserID.Text = "";
                    this.Tb_BPW.Text = "";
                    this.Tb_JPW.Text = "";
                    this.Tb_NPW.Text = "";
                    return;
                case 2:
                    this.FunClass.ShowMessage(this.Page, "数据库连接出错!");
                    return;
            }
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
