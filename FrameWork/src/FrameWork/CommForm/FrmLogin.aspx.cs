/*
 * Logs a user in. A click first rejects IDs already listed in the application-wide online table,
 * then checks the account and password through the permission service. On success it fills the
 * session with the user's identity, department, position, role, registration status and file
 * storage settings. Registration status comes from GetIsReg, which decrypts the stored
 * registration row and sends a notice mail when it does not match. The IsClose value parsed on
 * load is finally passed to a client script call.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GcPopedom.PopedomClass;
using GcPopedom.PdmClassStructuralClass;
using ComFunction;
using Crypt;
using ComputerList;

namespace FrameWork.CommForm//登录页面.
{
    public class FrmLogin : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Lab_OK;
        protected System.Web.UI.WebControls.Label Lab_IsClose;
        protected System.Web.UI.WebControls.TextBox Tb_UserID;
        protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_UserID;
        protected System.Web.UI.WebControls.TextBox Tb_PassWord;
        protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_Pw;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_OK;
        
        PopedomService PdmClass = new PopedomService();
        ComFunction.FunctionClass FunClass = new FunctionClass();
        ComputerList.ComputerClass CompList = new ComputerClass();
        Crypt.CryptClass CtClass = new CryptClass();

        
        /// <summary>
        /// Passed to UserPassSystem during a login attempt; its fields are copied into the session
        /// on success.
        /// </summary>
        UserINF dUserInfo = new UserINF();//用户对象
        
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string isClose = Request.QueryString["IsClose"];
            int closeFlag;
            // Only an integer reaches the label, so the later script call gets a number:
            // "?IsClose=1" gives "1", while a missing or non-numeric value such as "abc" gives
            // "0".
            Lab_IsClose.Text = (isClose != null && int.TryParse(isClose, out closeFlag)) ? closeFlag.ToString() : "0";
        }

        //判断登录用户时否在线
        public bool AmIOnline(string pUserID, DataTable pDataTable)
        {
            // A null ID or table means nobody can be found, so the user counts as offline.
            if (pUserID == null)
                return false;
            if (pDataTable == null)
                return false;
            bool result;
            result = false;
            // The table is shared across requests through application state; locking it serializes
            // this scan with any other code that locks the same table.
            lock (pDataTable)
            {
                DataRowCollection dr = pDataTable.Rows;//在线用户列表中的一行
                for (int i = 0; i < dr.Count; i++)
                {
                    // Both sides are lower-cased, so "Admin" matches a row holding "admin"; the
                    // first match ends the scan.
                    string userID = dr[i]["UserID"].ToString().ToLower();
                    if (userID == pUserID.ToLower())
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        public string GetIsReg()//是否注册
        {
            string result = "false";
            result = this.PdmClass.GetQueryValue("select ID+'&'+IDValue,'&' as RegInf from Pdm_SysData");
            if (result != "")//如查询的注册结果不为空，则把其中的注册证明和校验码放入变量RegInf和VerifyCode
            {
                if (result.IndexOf("&") > -1)
                {
                    // Only the first two pieces after splitting on '&' are used, the first as the
                    // registration proof and the second as the check code.
                    string[] strRegInf=result.Split('&');
                      string RegInfo = strRegInf[0];
                      string VerifyCode = strRegInf[1];//校验码

                          // The two pieces are decrypted with the key pair in opposite orders; the
                          // About page stores the registration code as IDValue only after
                          // confirming that it decrypts, in this same order, to the disk
                          // verification code.
                          RegInfo = this.CtClass.DecryptString(RegInfo, "CRYPT_KEY_1", "CRYPT_KEY_2");//解密
                          VerifyCode = this.CtClass.DecryptString(VerifyCode, "CRYPT_KEY_2", "CRYPT_KEY_1");
                        // Registered only when both pieces decrypt to the same text.
                        if (RegInfo == VerifyCode)
                        {
                            result = "true";
                        }
                        else
                        {
                            result = "false";
                        }
                }
                else
                {
                    result = "false";
                }
            }
            else
            {
                result = "false";
            }
            // Every failing path, including an empty query result, sends a notice mail before
            // returning.
            if (result == "false")
            {
                this.FunClass.SendMail(this.Page, "support@registration.example", "电子文档库软件没有注册", "电子文档库软件没有注册" + System.DateTime.Now.ToString());
            }
            return result;
        }
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.ImgBtn_OK.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_OK_Click);
           
        }
        private void ImgBtn_OK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The online check comes before any database lookup, so an ID that is already online
            // is refused even with the right password.
            if (AmIOnline(Tb_UserID.Text.ToLower(), (DataTable)Application["UserOnLine"]))
            {
                this.FunClass.ShowMessage(this.Page, "您所使用的登录ID已经在线了！您不能重复登录！");
                return;
            }
            
            // Judging by the messages, UserIDIsExists returns 0 when the account exists, 1 when it
            // is missing or disabled, and 2 on a database error; any other value does nothing.
            switch (PdmClass.UserIDIsExists(Tb_UserID.Text))
            {
                case 0:
                    {
                        // On 0, dUserInfo's fields are copied to the session; 1 means a wrong
                        // password, 2 a database error.
                        switch (PdmClass.UserPassSystem(Tb_UserID.Text, Tb_PassWord.Text, dUserInfo))
                        {
                            case 0:
                                {
                                    Session["IsLogin"] = "true";
                                    Session["UserID"] = dUserInfo.pUserID;
                                    Session["SysID"] = dUserInfo.pSysID;
                                    Session["UserName"] = dUserInfo.pUserName;
                                    Session["DepartNo"] = dUserInfo.pDepartNo;
                                    Session["DepartName"] = dUserInfo.pDepartName;
                                    Session["PositionNo"] = dUserInfo.pPositionNo;
                                    Session["PositionName"] = dUserInfo.pPositionName;
                                    Session["RoleCode"] = dUserInfo.pRoleCode;
                                    Session["RoleName"] = dUserInfo.pRoleName;
                                    // Stored as the string "true" or "false", which the About page
                                    // reads to choose which table to show.
                                    Session["IsReg"] = GetIsReg();

                                    string FileSaveDir = System.Configuration.ConfigurationSettings.AppSettings["FileSaveDir"];
                                    // A blank FileSaveDir falls back to the application's physical
                                    // root.
                                    if (FileSaveDir.Trim() == "")
                                        FileSaveDir = System.Web.HttpContext.Current.Request.PhysicalApplicationPath;
                                    Session["FileSaveDir"] = FileSaveDir;
                                    string FileSaveURL = System.Configuration.ConfigurationSettings.AppSettings["FileSaveURL"];
                                    // A blank FileSaveURL falls back to "/" plus ProgramName, e.g.
                                    // ProgramName "Docs" gives "/Docs".
                                    if (FileSaveURL.Trim() == "")
                                        FileSaveURL = "/" + System.Configuration.ConfigurationSettings.AppSettings["ProgramName"];
                                    Session["FileSaveURL"] = FileSaveURL;
                                    // The emitted script passes the numeric IsClose value from
                                    // Page_Load to the client function.
                                    Lab_OK.Text = "<script>OpenNewAndColseParent(" + Lab_IsClose.Text + ");</script>";
                                    break;
                                }
                            case 1:
                                {
                                    this.FunClass.ShowMessage(this.Page, "输入的用户密码不正确,请重新输入!");
                                    this.Tb_PassWord.Text = "";
                                    break;
                                }
                            case 2:
                                {
                                    this.FunClass.ShowMessage(this.Page, "数据库连接出错!");
                                    break;
                                }
                        }
                        break;
                    }
                case 1:
                    {
                        this.FunClass.ShowMessage(this.Page, "输入的用户帐号不存在或帐号已经被禁止,请重新输入其它帐号!");
                        this.Tb_UserID.Text = "";
                        this.Tb_PassWord.Text = "";
                        break;
                    }
                case 2:
                    {
                        this.FunClass.ShowMessage(this.Page, "数据库连接出错!");
                        break;
                    }
            }
        }
 
    }
}
