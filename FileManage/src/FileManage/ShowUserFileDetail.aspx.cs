/*
 * Shows one user file's details, its read and download history and its move history, and logs a
 * read on each first load. Page_Load finds the file by the pSysID query value and fills labels
 * from the UserFilesInf record. It also counts type '11' and '12' rows in File_UserOperLog and
 * builds two HTML tables from a two-statement query. UploadComm checks whether the current user
 * created the file, which decides if the move and send-link controls are visible. FunFileOperLog
 * logs type '11' on load and '12' on either download action, and those handlers read Lab_URL back
 * on postback.
 */
namespace FileManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MiddleClass.FileManage;
	using MiddleClass.DBFunction;
	using StructuralClass.FileManage;

	/// <summary>
	/// ShowUserFileDetail 的摘要说明。
	/// </summary>
	public class ShowUserFileDetail : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.Label Lab_Title;
		protected System.Web.UI.WebControls.Label Lab_Creater;
		protected System.Web.UI.WebControls.Label Lab_CreateDate;
		protected System.Web.UI.WebControls.TextBox Tb_DirName;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_MoveDir;
		protected System.Web.UI.WebControls.Label Lab_Modifier;
		protected System.Web.UI.WebControls.Label Lab_ModifyDate;
		protected System.Web.UI.WebControls.TextBox Tb_DirID;
		protected System.Web.UI.WebControls.Label Lab_Num;
		protected System.Web.UI.WebControls.Label Lab_DownloadNum;
		protected System.Web.UI.HtmlControls.HtmlTableCell Td_SendEail;
		protected System.Web.UI.HtmlControls.HtmlTableCell Td_SendURL;
		protected System.Web.UI.WebControls.TextBox Tb_Remarks;
		protected System.Web.UI.WebControls.Label Lab_FileName;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Download;
		protected System.Web.UI.WebControls.Label Lab_URL;
		protected System.Web.UI.WebControls.Label Lab_SysID;
		protected System.Web.UI.WebControls.Label Lab_OK;
		protected System.Web.UI.WebControls.LinkButton Lb_Download;
	
		FileManageClass FileMClass= new FileManageClass();
		/// <summary>
		/// Operation log record that every FunFileOperLog call refills and reuses.
		/// </summary>
		UserOperLog dUserOpLog       = new UserOperLog();//文档操作日志结构

		DBFunctionClass DBFunClass = new DBFunctionClass();
		protected System.Web.UI.HtmlControls.HtmlTableCell Td_OperLog;
		protected System.Web.UI.HtmlControls.HtmlTableCell Td_MoveLog;

		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// HTML-encodes the value and also turns single quotes into &amp;#39;, so the result can
		/// sit inside single-quoted attributes such as the mailto href. Null becomes empty.
		/// </summary>
		private static string HtmlText(string value)
		{
			return HttpUtility.HtmlEncode(value == null ? "" : value).Replace("'", "&#39;");
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
                string sLogHtml = "";
				// A missing pSysID gives "". The encoded text stored here is what the later
				// lookups, queries and log entries use.
				Lab_SysID.Text  =(Request.QueryString["pSysID"]==null)?"":HtmlText(Request.QueryString["pSysID"].ToString());
				UserFilesInf    dUserFiles= FileMClass.GetUserFilesInfo(Lab_SysID.Text) ;

				Lab_Title.Text       = HtmlText(dUserFiles.pFileName);
				Lab_Creater.Text     = HtmlText(dUserFiles.pCreater);
				Lab_CreateDate.Text  = dUserFiles.pCreateDate;
				Tb_DirName.Text      = FileMClass.GetUserDirName(dUserFiles.pDirID);
				Lab_Modifier.Text    = HtmlText(dUserFiles.pModifyer);
				Lab_ModifyDate.Text  = dUserFiles.pModifyDate;
				Tb_Remarks.Text      = dUserFiles.pRemarks;
				// Type '11' rows are reads and '12' rows are downloads, matching the ReadType
				// mapping below and the values passed to FunFileOperLog.
				Lab_Num.Text         = DBFunClass.GetQueryValue("select count(1) from File_UserOperLog where Type='11' and FileID='"+SqlText(Lab_SysID.Text)+"'");
				Lab_DownloadNum.Text = DBFunClass.GetQueryValue("select count(1) from File_UserOperLog where Type='12' and FileID='"+SqlText(Lab_SysID.Text)+"'");
				// pFileSize must parse as a double. ShowSizeCs formats it for display after the
				// name.
				Lab_FileName.Text    = HtmlText(dUserFiles.pFileName)+"("+FunClass.ShowSizeCs(Convert.ToDouble(dUserFiles.pFileSize))+")";
				Tb_DirID.Text        = dUserFiles.pDirID;

				// The stored icon is an <img src=...> fragment. Stripping the prefix and the >
				// leaves the bare path, so <img src=FileType/pdf.gif> becomes FileType/pdf.gif.
				string sFileImage= dUserFiles.pFileImage;
					sFileImage=sFileImage.Replace("<img src=","");
					sFileImage=sFileImage.Replace(">","");
				ImgBtn_Download.ImageUrl=sFileImage;

				// The download link joins the session's FileSaveURL, the fixed UserFile folder and
				// the stored file ID.
				Lab_URL.Text         = Session["FileSaveURL"]+"/EntpseFileDB/UserFile/"+dUserFiles.pFileID;

				// Both statements go in one batch. The DataSet gets the operation log as table 0
				// and the move log as table 1, each ordered by OperDate. ReadType maps '11' to the
				// read label and any other type to the download label.
				String strView  = "select *,case when Type='11' then '阅读' else '下载' end as ReadType from File_UserOperLog where FileID='"+SqlText(Lab_SysID.Text)+"' order by OperDate";		
				// The inner joins leave out a move row whose start or end directory has no
				// File_UserDir row.
				strView         = strView+";select md.*, bdt.DirName as BDirName, edt.DirName as EDirName from File_UserMoveDir md inner join  File_UserDir bdt ON md.BDirID = bdt.DirID inner join File_UserDir edt ON md.EDirID = edt.DirID " +
					                " where FileID='"+SqlText(Lab_SysID.Text)+"' order by OperDate";
				DataSet dsLog       = new DataSet();
				dsLog               = DBFunClass.GetQueryDataSet(strView);
				sLogHtml = "";
				// Each log row becomes one table row; an empty log yields an empty table.
				DataRowCollection operRows = dsLog.Tables[0].Rows;
				for (int i=0;i<operRows.Count;i++)
				{
					sLogHtml=sLogHtml+"<tr><td height='20'>◎["+HtmlText(operRows[i]["OperName"].ToString())+"]于"+HtmlText(operRows[i]["OperDate"].ToString())+"进行了:<font color=red>"+HtmlText(operRows[i]["ReadType"].ToString())+"</font>操作</td></tr>";
				}
				Td_OperLog.InnerHtml   = "<table width='99%'>"+sLogHtml+"</table>";
				sLogHtml = "";
				DataRowCollection moveRows = dsLog.Tables[1].Rows;
				for (int i=0;i<moveRows.Count;i++)
				{
					sLogHtml=sLogHtml+"<tr><td height='20'>◎["+HtmlText(moveRows[i]["OperName"].ToString())+"]于"+HtmlText(moveRows[i]["OperDate"].ToString())+"把此文件:从[<font color=red>"+HtmlText(moveRows[i]["BDirName"].ToString())+"</font>]移动到["+
						"<font color=red>"+HtmlText(moveRows[i]["EDirName"].ToString())+"</font>]</td></tr>";
				}
				Td_MoveLog.InnerHtml   = "<table width='99%'>"+sLogHtml+"</table>";
				//发送电子邮件
				String sSendEailBody = "文件名称:" + dUserFiles.pFileName + "\n" + dUserFiles.pRemarks + "   \n下载地址:" + Lab_URL.Text + "  \n";
				// Builds a mailto link whose subject holds the file name and whose body holds the
				// name, the remarks and the download URL.
				Td_SendEail.InnerHtml="<a href='mailto:xxx@xxx.xxx?subject=文件【" + HtmlText(dUserFiles.pFileName)+ "】下载&body=" + HtmlText(sSendEailBody) + "'>发送给网友</a>";

				// UploadComm returns "true" or "false", which Convert.ToBoolean parses. Each call
				// runs its query, so the query runs twice here.
				ImgBtn_MoveDir.Visible = Convert.ToBoolean(UploadComm());
				Td_SendURL.Visible    = Convert.ToBoolean(UploadComm());

				// The read is logged only on the first load, not on postbacks.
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
			this.ImgBtn_MoveDir.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_MoveDir_Click);
			this.ImgBtn_Download.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Download_Click);
		}
		#endregion
		/// <summary>
		/// 判断上传文档权限
		/// </summary>
		/// <returns></returns>
		public string UploadComm()
		{
			string isOwner;
			// Counts the files with this SysID that the current user created.
			String strComm  = "Select isnull(count(1),0) Num from File_UserFiles where CreateID = '"+SqlText(Session["UserID"].ToString())+"' and SysID='"+SqlText(Lab_SysID.Text)+"'";
			isOwner         =DBFunClass.GetQueryValue(strComm);
			// Any result other than "0", including an empty string, yields "true".
			if (isOwner=="0")
			{
				isOwner="false";
			}else{
				isOwner="true";
			}
			return isOwner;
		}


		#region 添加文件的操作记录 
		/// <summary>
		/// Fills the shared dUserOpLog record with the given type, the current file ID, the user
		/// name and a date-time string, then inserts it.
		/// </summary>
		private void FunFileOperLog(string sType)
		{
			dUserOpLog.pType       = sType;
			dUserOpLog.pFileID     = this.Lab_SysID.Text;
			dUserOpLog.pOperName   = Session["UserName"].ToString();
			dUserOpLog.pOperDate   = FunClass.GetStrDateTime(ComFunction.DateType.DateTimeStr);
			FileMClass.AddUserOperLog(dUserOpLog);
		}
		#endregion

		private void ImgBtn_Download_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			FunFileOperLog("12");
			// Logs a download, then emits a script that asks the browser to open the URL through
			// OpenFile.
			Lab_OK.Text= "<script language=javascript>OpenFile('"+Lab_URL.Text+"');</script>";
		}

		private void ImgBtn_MoveDir_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Both IDs are JavaScript-string-encoded because they go inside single-quoted script
			// arguments.
			Lab_OK.Text = "<script language=javascript>MoveTree('"+HttpUtility.JavaScriptStringEncode(Tb_DirID.Text)+"','"+HttpUtility.JavaScriptStringEncode(Lab_SysID.Text)+"');</script>";
		}

		protected void Lb_Download_Click(object sender, System.EventArgs e)
		{
			FunFileOperLog("12");
            // Logging must come first, because Response.Redirect ends the response.
            this.Page.Response.Redirect(Lab_URL.Text);
		}
	}
}
