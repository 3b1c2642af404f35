/*
 * Shows one document file's details, its read and download counts, its operation and move history,
 * and links to open or send it. Page_Load loads the file by pSysID, fills the labels and builds
 * the history tables from one batched query. It shows the move controls only to auditors of the
 * owning document base, then logs a view of type '11'. The download handlers log type '12' before
 * opening or redirecting to the URL built from the session's FileSaveURL and the file ID.
 */
using System;
using System.Data;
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
    public partial class ShowDocFileDetail : BasePageClass.BasePage
    {
        protected Label Lab_Title;
        protected Label Lab_Creater;
        protected Label Lab_CreateDate;
        protected TextBox Tb_DocName;
        protected TextBox Tb_DirName;
        protected ImageButton ImgBtn_MoveDir;
        protected Label Lab_Modifier;
        protected Label Lab_ModifyDate;
        protected TextBox Tb_DirID;
        protected Label Lab_Num;
        protected Label Lab_DownloadNum;
        protected HtmlTableCell Td_SendEail;
        protected HtmlTableCell Td_SendURL;
        protected TextBox Tb_Remarks;
        protected Label Lab_FileName;
        protected ImageButton ImgBtn_Download;
        protected Label Lab_URL;
        protected Label Lab_SysID;
        protected Label Lab_OK;
        protected Label Lab_DocID;
        protected LinkButton Lb_Download;
        protected HtmlTableCell Td_OperLog;
        protected HtmlTableCell Td_MoveLog;

        FileManageClass FileMClass = new FileManageClass();
        StructuralClass.FileManage.DocOperLog dDocOpLog = new DocOperLog();
        DBFunctionClass DBFunClass = new DBFunctionClass();

        protected void Page_Load(object sender, EventArgs e)

        {

            if (!Page.IsPostBack)
            {
                string sLogHtml="";
                string sSendEMail="";
                // Held HTML-encoded in a label, where the handlers read it as the file key on
                // postbacks.
                this.Lab_SysID.Text = Request.QueryString["pSysID"] == null ? "" : HttpUtility.HtmlEncode(Request.QueryString["pSysID"].ToString());               
                StructuralClass.FileManage.DocFilesInf dDocFiles;
                dDocFiles = FileMClass.GetDocFilesInfo(this.Lab_SysID.Text);
                this.Lab_Title.Text = dDocFiles.pFileName; 
                this.Lab_Creater.Text = dDocFiles.pCreater;
                this.Lab_CreateDate.Text = dDocFiles.pCreateDate;
                // The document-base title is looked up by the file's DocID.
                this.Tb_DocName.Text = DBFunClass.GetQueryValue("select Title from File_DocDataBase where DocID='" + dDocFiles.pDocID + "'");
                this.Lab_DocID.Text = dDocFiles.pDocID;
                this.Tb_DirName.Text = FileMClass.GetDocDirName(dDocFiles.pDirID);
                this.Lab_Modifier.Text = dDocFiles.pModifyer;
                this.Lab_ModifyDate.Text = dDocFiles.pModifyDate;
                this.Tb_Remarks.Text = dDocFiles.pRemarks;                
               
                // Type '11' rows are counted as reads and type '12' rows as downloads, the same
                // codes this page writes through FunFileOperLog.
                this.Lab_Num.Text = DBFunClass.GetQueryValue("select count(1) from File_DocOperLog where Type='11' and FileID='" + SqlQuote(this.Lab_SysID.Text) + "'");
                this.Lab_DownloadNum.Text = DBFunClass.GetQueryValue("select count(1) from File_DocOperLog where Type='12' and FileID='" + SqlQuote(this.Lab_SysID.Text) + "'");
                this.Lab_FileName.Text = dDocFiles.pFileName + "(" + FunClass.ShowSizeCs(Convert.ToDouble(dDocFiles.pFileSize)).ToString() + ")";
                this.Tb_DirID.Text = dDocFiles.pDirID;

                // Strips the tag text to leave only the source, e.g. "<img src=images/doc.gif>"
                // becomes "images/doc.gif".
                string sPicURL=dDocFiles.pFileImage;
                sPicURL=sPicURL.Replace("<img src=","");
                sPicURL=sPicURL.Replace(">","");
                ImgBtn_Download.ImageUrl=sPicURL;

                this.Lab_URL.Text = this.Session["FileSaveURL"] + "/EntpseFileDB/EntpseFile/" + dDocFiles.pFileID;
              
               

                // Two statements in one call return two tables. Tables[0] holds the operation log,
                // with ReadType labelled as a read for type '11' and as a download otherwise.
                // Tables[1] holds the moves with their source and target directory names.
                string sSQL = "select *,case when Type='11' then '阅读' else '下载' end as ReadType from File_DocOperLog where FileID='" + SqlQuote(this.Lab_SysID.Text) + "' order by OperDate";
                // The inner joins drop any move whose source or target directory has no row in
                // File_DocDir.
                sSQL = sSQL + ";select md.*, bdt.DirName as BDirName, edt.DirName as EDirName from File_DocMoveDir md inner join  File_DocDir bdt ON md.BDirID = bdt.DirID inner join File_DocDir edt ON md.EDirID = edt.DirID  where FileID='" + SqlQuote(this.Lab_SysID.Text) + "' order by OperDate";

                DataSet dOpLogDS = new DataSet();
                dOpLogDS = DBFunClass.GetQueryDataSet(sSQL);

                // Each log row becomes one table row naming the operator, the time and the action;
                // with no rows the table is empty.
                sLogHtml = "";
                DataRowCollection dRow = dOpLogDS.Tables[0].Rows;
                for (int i = 0; i <= dRow.Count - 1; i++)
                {
                    sLogHtml = sLogHtml + "<tr><td height='20'>◎[" + dRow[i]["OperName"].ToString() + "]于" + dRow[i]["OperDate"].ToString() + "进行了:<font color=red>" + dRow[i]["ReadType"].ToString() + "</font>操作</td></tr>";
                }
                this.Td_OperLog.InnerHtml = "<table width='99%'>" + sLogHtml + "</table>";

                sLogHtml = "";
                dRow = dOpLogDS.Tables[1].Rows;
                for (int i = 0; i <= dRow.Count - 1; i++)
                {
                    sLogHtml = sLogHtml + "<tr><td height='20'>◎[" + dRow[i]["OperName"].ToString() + "]于" + dRow[i]["OperDate"].ToString() + "把此文件:从[<font color=red>" + dRow[i]["BDirName"].ToString() + "</font>]移动到[<font color=red>" + dRow[i]["EDirName"].ToString() + "</font>]</td></tr>";
                }
                this.Td_MoveLog.InnerHtml = "<table width='99%'>" + sLogHtml + "</table>";

                // The body joins the file name, the remarks and the download URL with line breaks.
                sSendEMail = "文件名称:" + dDocFiles.pFileName + "\n" + dDocFiles.pRemarks + "   \n下载地址:" + this.Lab_URL.Text + "  \n";
                this.Td_SendEail.InnerHtml = "<a href='mailto:xxx@xxx.xxx?subject=文件【" + dDocFiles.pFileName + "】下载&body=" + sSendEMail + "'>发送给网友</a>";

                // Tb_DirID must be set before these calls because UploadComm reads it, and each
                // call runs its own query.
                this.ImgBtn_MoveDir.Visible = Convert.ToBoolean(UploadComm());
                this.Td_SendURL.Visible = Convert.ToBoolean(UploadComm());

                // Runs only on the first request, so postbacks from the buttons add no further
                // view records.
                FunFileOperLog("11");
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
            ImgBtn_MoveDir.Click += new System.Web.UI.ImageClickEventHandler(ImgBtn_MoveTree_Click);
            ImgBtn_Download.Click += new System.Web.UI.ImageClickEventHandler(ImgBtn_Download_Click);
        }
		
        #endregion

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; null gives an empty string.
        /// </summary>
        private static string SqlQuote(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns "true" when the current user ID appears in the comma-separated Auditer list of
        /// the document base that owns the file's directory, and "false" otherwise, as text that
        /// Convert.ToBoolean parses.
        /// </summary>
        public string UploadComm()
        {
            string flag, sSQLStr;
            sSQLStr = "select count(1) as Total from File_DocDir dr,File_DocDataBase db  where dr.DocID=db.DocID and dr.DirID='" + this.Tb_DirID.Text + "' and ','+db.Auditer+',' like '%," + this.Session["UserID"].ToString() + ",%'";
            flag = DBFunClass.GetQueryValue(sSQLStr);

            if (flag == "0")
                flag = "false";
            else
                flag = "true";
            return flag;
        }

        /// <summary>
        /// Writes one log row of the given type for the current file, user name and current time,
        /// reusing the page's dDocOpLog.
        /// </summary>
        private void FunFileOperLog(string sType)
        { 
            dDocOpLog.pType=sType;
            dDocOpLog.pFileID = this.Lab_SysID.Text;
            dDocOpLog.pOperName = this.Session["UserName"].ToString();
            dDocOpLog.pOperDate = FunClass.GetStrDateTime(ComFunction.DateType.FullDate);   
            FileMClass.AddDocOperLog(dDocOpLog);
        }

        private void ImgBtn_MoveTree_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Emits a call to the client MoveTree function with the directory, file and
            // document-base IDs, each escaped for a single-quoted string.
            Lab_OK.Text = "<script language=javascript>MoveTree('" + HttpUtility.JavaScriptStringEncode(this.Tb_DirID.Text) + "','" + HttpUtility.JavaScriptStringEncode(this.Lab_SysID.Text) + "','" + HttpUtility.JavaScriptStringEncode(this.Lab_DocID.Text) + "');</script>";

        }

        private void ImgBtn_Download_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The download is logged before the script opens the URL.
            FunFileOperLog("12");          
            this.Lab_OK.Text = "<script language=javascript>OpenFile('" + Lab_URL.Text + "');</script>";
        }
        protected void Lb_Download_Click(object sender, EventArgs e)
        {
            // Logged first because Response.Redirect ends the request.
            FunFileOperLog("12");
            Page.Response.Redirect(Lab_URL.Text);
        }
        protected void ImgBtn_MoveDir_Click(object sender, ImageClickEventArgs e)
        {

        }
    }
}
