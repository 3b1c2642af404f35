/*
 * Edits the name and remarks of one document file. Page_Load loads the record named by pSysID
 * (default "0") into the form and keeps the key in a hidden field. Btn_Save_Click builds a
 * DocFilesInf from that key, the edited fields and the current user and time, and passes it to
 * ModDocFilesInfo. When that returns 1, it emits a script that calls confirmSelect with the new
 * file name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using MiddleClass.DBFunction;
using MiddleClass.FileManage;
using StructuralClass.FileManage;

namespace FileManage
{
    public partial class DocFilesEdit : ChoosePageClass.ChoosePage
    {
        protected Label Lab_Flag;
        protected HtmlInputHidden Hd_SysID;
        protected TextBox Tb_FileName;
        protected TextBox Tb_Remark;
        protected Button Btn_Save;
        protected Label Lab_OK;

        DBFunctionClass DBFunClass = new DBFunctionClass();
        FileManageClass FileMClass = new FileManageClass();
        /// <summary>
        /// Made new on each request; on save only the fields set in Btn_Save_Click carry values.
        /// </summary>
        StructuralClass.FileManage.DocFilesInf dDocFiles = new DocFilesInf();
        protected void Page_Load(object sender, EventArgs e)
        {          
            if (!Page.IsPostBack)
            {
                this.Hd_SysID.Value = Request.QueryString["pSysID"] == null ? "0" : Request.QueryString["pSysID"].ToString();
                dDocFiles = FileMClass.GetDocFilesInfo(this.Hd_SysID.Value);
                this.Tb_FileName.Text = dDocFiles.pFileName;
                this.Tb_Remark.Text = dDocFiles.pRemarks;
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

        protected void Btn_Save_Click(object sender, EventArgs e)
        {
            dDocFiles.pSysID = this.Hd_SysID.Value;
            dDocFiles.pFileName = Tb_FileName.Text;
            dDocFiles.pRemarks = Tb_Remark.Text;
            dDocFiles.pModifyer = this.Session["UserName"].ToString();
            dDocFiles.pModifyDate = System.DateTime.Now.ToString();

            // The hidden SysID is both the key stored in the object and the key argument.
            if (FileMClass.ModDocFilesInfo(dDocFiles, this.Hd_SysID.Value) == 1)
            {
                // JavaScriptStringEncode escapes quotes and backslashes so the name stays inside
                // the single-quoted script argument.
                Lab_OK.Text = "<script>confirmSelect('" + HttpUtility.JavaScriptStringEncode(Tb_FileName.Text) + "');</script>";
            }
            else
            {
                FunClass.ShowMessage(this.Page, "修改文档资料失败!");
            }
        }
    }
}
