/*
 * Handles product registration. On first load it shows either the registration form or the
 * registration details, depending on the session's IsReg flag, and every load refills the
 * verification code from the disk ID. Registering checks that the entered code decrypts to that
 * verification code, then inserts the pair into Pdm_SysData, the table GetIsReg on the login page
 * reads. Applying mails the company name and verification code.
 */
using System;
using GcPopedom.PopedomClass;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ComFunction;
using Crypt;
using ComputerList;

public class FrameWork_CommForm_About : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.TextBox Tb_VerifyCode;
    protected System.Web.UI.WebControls.TextBox Tb_CompName;
    protected System.Web.UI.WebControls.TextBox Tb_RegCode;
    protected System.Web.UI.WebControls.Button Btn_Reg;
    protected System.Web.UI.WebControls.Button Btn_ApplyReg;
    protected System.Web.UI.HtmlControls.HtmlTable Tab_Reg;
    protected System.Web.UI.HtmlControls.HtmlTable Tab_RegInf;
    protected System.Web.UI.HtmlControls.HtmlForm FrmAbout;

    ComputerClass CompList = new ComputerClass();
    CryptClass CtClass = new CryptClass();
    FunctionClass FunClass = new FunctionClass();
    PopedomService PdmClass = new PopedomService();

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // Requires IsReg in the session, which the login page sets; any value other than
            // "false" counts as registered.
            if (Session["IsReg"].ToString().Trim().ToLower() == "false")//未注册
            {
                this.Tab_Reg.Visible = true;
                this.Tab_RegInf.Visible = false;
            }
            else//已经注册
            {
                this.Tab_Reg.Visible = false;
                this.Tab_RegInf.Visible = true;
            }
        }
        // Runs on postbacks too, so the box holds the current disk ID rather than a posted value.
        Tb_VerifyCode.Text = CompList.GetDiskID();
    }

    protected void Btn_Reg_Click(object sender, System.EventArgs e)//注册按钮
    {
        string CorrectVerifyCode = this.CtClass.DecryptString(this.Tb_RegCode.Text, "CRYPT_KEY_2", "CRYPT_KEY_1");
        if (Tb_VerifyCode.Text == CorrectVerifyCode)//如校验码与注册码相符，则可以注册
        {
            // The first column holds the verification code encrypted with the key pair in the
            // order opposite to the decryption above; single quotes are doubled before the values
            // are spliced into SQL.
            string sql = "insert into Pdm_SysData(ID,IDValue) values('" + this.CtClass.EncryptString(this.Tb_VerifyCode.Text, "CRYPT_KEY_1", "CRYPT_KEY_2").Replace("'", "''") + "','" + this.Tb_RegCode.Text.Replace("'", "''") + "')";
            try
            {
                // Exactly one inserted row counts as success.
                if (this.PdmClass.ExecSQL(sql) == 1)
                {
                    this.FunClass.ShowMessage(this.Page, "注册成功!");
                    Tab_Reg.Visible = false;
                    Tab_RegInf.Visible = true;
                }
                else
                {
                    this.FunClass.ShowMessage(this.Page, "注册失败!");
                }
            }
            catch (Exception ss)
            {
                FunClass.ShowMessage(this.Page, "注册出错：" + ss.Message);
            }
        }
        else
        {
            this.FunClass.ShowMessage(this.Page, "注册码填写错误，请重新填写!");
            this.Tb_RegCode.Text = "";
        }
    }

    protected void Btn_ApplyReg_Click(object sender, System.EventArgs e)//申请注册按钮
    {
        this.FunClass.SendMail(this.Page, "support@registration.example", "申请注册码", "公司名称：" + Tb_CompName.Text + ",校验码：" + Tb_VerifyCode.Text);
    }
}
