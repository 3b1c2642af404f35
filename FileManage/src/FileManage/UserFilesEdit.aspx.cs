/*
 * Edits the name and remarks of one user file. The first request loads the record for the pSysID
 * query value into the text boxes. Saving sends the edited values, with the modifier's name and
 * the current time, to ModUserFilesInfo. On success the page writes a script that hands the new
 * name to confirmSelect; otherwise it shows a failure message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MiddleClass.DBFunction;
using StructuralClass.FileManage;
using MiddleClass.FileManage;

namespace FileManage
{
    public class UserFilesEdit : ChoosePageClass.ChoosePage
    {
        DBFunctionClass DBFunClass = new DBFunctionClass();
        FileManageClass FileMClass = new FileManageClass();
        /// <summary>
        /// A page object lives for one request, so on the save postback this is a new instance that
        /// holds only the fields Btn_Save_Click assigns.
        /// </summary>
        UserFilesInf dUserFiles = new UserFilesInf();

        protected System.Web.UI.WebControls.Label Lab_Flag;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_SysID;
        protected System.Web.UI.WebControls.TextBox Tb_FileName;
        protected System.Web.UI.WebControls.TextBox Tb_Remark;
        protected System.Web.UI.WebControls.Button Btn_Save;
        protected System.Web.UI.WebControls.Label Lab_OK;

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
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // A missing pSysID becomes "0"; the hidden field keeps the ID for the save
                // postback.
                this.Hd_SysID.Value = Request.QueryString["pSysID"] == null ? "0" : Request.QueryString["pSysID"].ToString();
                this.dUserFiles = FileMClass.GetUserFilesInfo(this.Hd_SysID.Value);
                this.Tb_FileName.Text = this.dUserFiles.pFileName;
                this.Tb_Remark.Text = this.dUserFiles.pRemarks;
            }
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
        }
        #endregion

        #region 代码
        //修改
        protected void Btn_Save_Click(object sender, EventArgs e)
        {
            this.dUserFiles.pSysID = this.Hd_SysID.Value;
            this.dUserFiles.pFileName = this.Tb_FileName.Text;
            this.dUserFiles.pRemarks = this.Tb_Remark.Text;
            this.dUserFiles.pModifyer = this.Session["UserName"].ToString();
            // Stored as text in the server's current culture format.
            this.dUserFiles.pModifyDate = System.DateTime.Now.ToString();

            if (FileMClass.ModUserFilesInfo(this.dUserFiles, Hd_SysID.Value) == 1)
            {
                // The name is JavaScript-encoded, so quotes or backslashes in it are escaped and
                // do not end the script's string literal.
                Lab_OK.Text = "<script>confirmSelect('" + HttpUtility.JavaScriptStringEncode(this.Tb_FileName.Text) + "');</script>";
                return;
            }
            else
            {
                FunClass.ShowMessage(this.Page, "修改文档资料失败!");
                return;
            }
        }
        #endregion
    }
}
