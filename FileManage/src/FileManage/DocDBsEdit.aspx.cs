/*
 * Adds or edits one document-base record. The display type from the query string picks the mode:
 * "0" or "1" fills a new record with the next ID, the creator and the time, and "2" loads an
 * existing record by its ID. Auditor and reading-department IDs travel in hidden fields, while
 * read-only text boxes show their names. On save the form values go into a DocDBInf and then to
 * AddDocDBInfo or ModDocDBInfo, chosen by the same mode, and on success the browser moves to
 * QueryCommFile.aspx for that ID.
 */
using System;
using System.Linq;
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
    public partial class DocDBsEdit : BasePageClass.BasePage
    {
        protected Label Lab_DocID;
        protected Label Lab_DisplayType;
        protected HtmlInputHidden Hd_Auditer;
        protected HtmlInputHidden Hd_ReadDept;
        protected TextBox Tb_DocID;
        protected DropDownList Dd_DocType;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox Tb_Title;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox Tb_Auditer;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox Tb_ReadDept;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox Tb_Remark;
        protected TextBox Tb_Creater;
        protected TextBox Tb_CreateDate;
        protected TextBox Tb_Modifyer;
        protected TextBox Tb_ModifyDate;
        protected Button Btn_Save;

        DBFunctionClass DBFunClass = new DBFunctionClass();
        /// <summary>
        /// A new DocDBInf is made on each request, so on save only the fields the click handler
        /// sets carry values.
        /// </summary>
        StructuralClass.FileManage.DocDBInf dDocInf = new DocDBInf();
        FileManageClass FileMClass = new FileManageClass();
           
        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (!this.Page.IsPostBack)
            {
                // Both values are kept in labels so the save postback still knows the record key
                // and the mode; missing parameters become "0".
                this.Lab_DocID.Text = Request.QueryString["pDocID"] == null ? "0" : Request.QueryString["pDocID"].ToString();
                this.Lab_DisplayType.Text = Request.QueryString["pDisplayType"] == null ? "0" : Request.QueryString["pDisplayType"].ToString();
                if (this.Lab_DisplayType.Text == "1" || this.Lab_DisplayType.Text == "0")
                {                 
                    // Takes the highest DocID plus one, zero-padded to three characters: a maximum
                    // of 7 gives right('0008',3) = '008', and an empty table gives '001'.
                    this.Tb_DocID.Text = DBFunClass.GetQueryValue("select right('000'+cast(isnull(max(DocID),0)+1 AS varchar(3)),3)DocID from File_DocDataBase");
                    // Requires Session UserName to be set. The creator and time are fixed here and
                    // posted back with the form.
                    this.Tb_Creater.Text = this.Session["UserName"].ToString();                 
                    this.Tb_CreateDate.Text = System.DateTime.Now.ToString();                    
                }
                else if (this.Lab_DisplayType.Text == "2")
                {                    
                    // Mode "2" looks the record up by Lab_DocID. IDs go to the hidden fields, and
                    // their display names are looked up separately for the text boxes.
                    dDocInf = FileMClass.GetDocDBInfo(this.Lab_DocID.Text);
                    this.Tb_DocID.Text = dDocInf.pDocID;
                    this.Dd_DocType.SelectedValue = dDocInf.pDocType;
                    this.Tb_Title.Text = dDocInf.pTitle;                    
                    this.Hd_Auditer.Value = dDocInf.pAuditer;
                    this.Hd_ReadDept.Value = dDocInf.pReadDept;

                    this.Tb_Auditer.Text = DBFunClass.GetUserName(dDocInf.pAuditer);
                    this.Tb_ReadDept.Text = DBFunClass.GetDeptName(dDocInf.pReadDept);                    
                    this.Tb_Remark.Text = dDocInf.pRemark;
                    this.Tb_Creater.Text = dDocInf.pCreater;
                    this.Tb_CreateDate.Text = dDocInf.pCreateDate;
                    this.Tb_Modifyer.Text = dDocInf.pModifyer ;
                    this.Tb_ModifyDate.Text = dDocInf.pModifyDate;                    
                }
                // The read-only attribute is applied in every mode; the save reads the hidden
                // fields, not these text boxes.
                Tb_Auditer.Attributes.Add("readonly", "true");
                Tb_ReadDept.Attributes.Add("readonly", "true");
            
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
            // Creator and create date come from the form fields, so both modes store what
            // Page_Load filled in.
            this.dDocInf.pDocID = this.Tb_DocID.Text;
            this.dDocInf.pDocType = Dd_DocType.SelectedValue;
            this.dDocInf.pTitle = this.Tb_Title.Text;          
            this.dDocInf.pAuditer = Hd_Auditer.Value;
            this.dDocInf.pReadDept = Hd_ReadDept.Value;
            this.dDocInf.pRemark = this.Tb_Remark.Text;
            this.dDocInf.pCreater = this.Tb_Creater.Text;
            this.dDocInf.pCreateDate = this.Tb_CreateDate.Text;

            // Same mode test as Page_Load; a display type other than "0", "1" or "2" saves
            // nothing.
            if (this.Lab_DisplayType.Text == "1" || this.Lab_DisplayType.Text == "0")
            {
                int intOk = FileMClass.AddDocDBInfo(dDocInf);
                // A return of 1 is success and 2 means the generated ID already exists, as the
                // message says; other values show a general failure.
                if (intOk == 1)
                {                    
                    FunClass.OpenPage(this.Page, "QueryCommFile.aspx?pType=0&pID=" + Tb_DocID.Text); 
                }
                else if (intOk == 2)
                {
                    FunClass.ShowMessage(this.Page, "生成的文档库编号已经存在,请修改在保存!");
                }
                else
                {
                    FunClass.ShowMessage(this.Page, "增加文档库失败!"); 
                }
            }
            else if (this.Lab_DisplayType.Text == "2")
            {
                // Only the edit path sets the modifier name and time, and it also requires Session
                // UserName.
                this.dDocInf.pModifyer = this.Session["UserName"].ToString();
                this.dDocInf.pModifyDate = System.DateTime.Now.ToString();
                // The original ID in Lab_DocID is passed as the key, while dDocInf carries
                // Tb_DocID's value, and the redirect uses Tb_DocID.
                if (FileMClass.ModDocDBInfo(dDocInf, Lab_DocID.Text) == 1)
                {
                    FunClass.OpenPage(this.Page, "QueryCommFile.aspx?pType=0&pID=" + Tb_DocID.Text);             
                }
                else
                {
                    FunClass.ShowMessage(this.Page,"修改文档库失败!");           
                }
            }
        }
    }
}
