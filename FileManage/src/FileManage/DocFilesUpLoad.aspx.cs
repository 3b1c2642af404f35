/*
 * Handles uploading a file into an enterprise document directory and recording it there. Page_Load
 * points the GcUpload control at the session's save folder and stores the target directory from
 * the pDirID query value in a hidden field. When GetIsReg reports "true", it sets the size limit
 * from File_Config for the user's role; otherwise the limit is 100. Btn_Upload_Click saves the
 * file, looks up the directory's document and its DocType, fills a DocFilesInf record and passes
 * it to AddDocFilesInfo. A result of 1 emits a confirmSelect script carrying the stored file ID.
 */
namespace FileManage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using NormeZa.Web.UpLoad;
	using MiddleClass.DBFunction;
	using MiddleClass.FileManage;
	using Crypt;
	using StructuralClass.FileManage;

	/// <summary>
	/// DocFilesUpLoad 的摘要说明。
	/// </summary>
	public class DocFilesUpLoad : ChoosePageClass.ChoosePage
	{
		protected System.Web.UI.WebControls.Label Lab_Flag;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_DirID;
		protected System.Web.UI.WebControls.Label Lab_MaxSize;
		protected NormeZa.Web.UpLoad.GcUpload Gud_UpLoadFiles;
		protected System.Web.UI.WebControls.TextBox Tb_FileName;
		protected System.Web.UI.WebControls.TextBox Tb_Remark;
		protected System.Web.UI.WebControls.Button Btn_Upload;
		protected System.Web.UI.WebControls.Label Lab_OK;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
	
		DBFunctionClass DBFunClass=new DBFunctionClass();
		FileManageClass FileMClass = new FileManageClass() ;
		/// <summary>
		/// Record that carries the new file's details into AddDocFilesInfo; it is filled only after
		/// a successful save.
		/// </summary>
		DocFilesInf    dDocFiles = new DocFilesInf() ;
		/// <summary>
		/// Used by GetIsReg to decrypt both halves of the registration value.
		/// </summary>
		CryptClass CtClass= new CryptClass();

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, and turns null
		/// into an empty string. Example: O'Brien becomes O''Brien.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
            Gud_UpLoadFiles.ToPath = this.Session["FileSaveDir"].ToString();
            // A missing pDirID falls back to "0". The hidden field carries the directory into
            // Btn_Upload_Click.
            Hd_DirID.Value  = (Request.QueryString["pDirID"]==null)?"0":Request.QueryString["pDirID"].ToString();
            // GetIsReg returns text, so only the exact string "true" selects the role-based limit.
            if (GetIsReg() == "true" )
			{
				String MaxSize = DBFunClass.GetQueryValue("select FileSize from File_Config where RoleCode='"+SqlText(Session["RoleCode"].ToString())+"'");
				Lab_MaxSize.Text="上传文件在"+MaxSize+"M内";
				// The label shows File_Config.FileSize in megabytes, and it is multiplied by 1024
				// for Maxsize: 5 gives 5120. The value must parse as an Int16, so an empty or
				// non-numeric result throws.
				Gud_UpLoadFiles.Maxsize   = Convert.ToInt16(MaxSize)*1024;
			}
			else
			{
				Lab_Flag.Text="企业文档上传(未注册用户文件最大只能传100K)";
				Lab_MaxSize.Text="上传文件在100K内";
				// Unregistered installs get the fixed 100 limit, shown as 100K, whatever the role.
				Gud_UpLoadFiles.Maxsize   = 100;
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

		//注册码
		public string GetIsReg()
		{
			string IsReg = "false";
            // The code treats the single value read from Pdm_SysData as two encrypted parts joined
            // by '&'.
            IsReg = PdmClass.GetQueryValue("select ID+'&'+IDValue,'&' as RegInf from Pdm_SysData");
			if(IsReg!="")
			{
				// A value without '&' cannot be split into two parts and counts as unregistered.
				if(IsReg.IndexOf("&")>-1)
				{
					String ID=IsReg.Split('&')[0];
                    String RegID = IsReg.Split('&')[1];

					// The two parts are decrypted with the key arguments in swapped order.
					// Registration holds only when both decrypt to the same text.
					ID         = CtClass.DecryptString(ID ,"REG_KEY_A","REG_KEY_B");				
					RegID      = CtClass.DecryptString(RegID ,"REG_KEY_B","REG_KEY_A");	
		
					if(ID==RegID)
					{
						IsReg = "true";
					}
					else
					{
						IsReg = "false";
					}
				}
				else
					IsReg = "false";

			}
			else
				IsReg = "false";
			// Returns the strings "true" or "false" rather than a bool, so callers compare text.
			return IsReg;
		}

		protected void Btn_Upload_Click(object sender, System.EventArgs e)
		{
			// Sets the stored name to the long date-time string plus the session SysID before
			// Save. Save returns the file ID used below.
			Gud_UpLoadFiles.FileName = this.FunClass.GetStrDateTime(ComFunction.DateType.DateLongStr)+this.Session["SysID"].ToString();
			string FileID   = Gud_UpLoadFiles.Save();
			string FileName = Gud_UpLoadFiles.BeginFileName;
			string FileSize = Gud_UpLoadFiles.BeginFileSize;
			// Nothing is recorded and no message is shown unless the control reports Succeed.
			if(Gud_UpLoadFiles.IsSaveSucceed == NormeZa.Web.UpLoad.Boolean.Succeed)
			{
				// Looks up the document the target directory belongs to. pState below is read
				// using this DocID.
				dDocFiles.pDocID     = DBFunClass.GetQueryValue("select DocID from File_DocDir where DirID='"+SqlText(Hd_DirID.Value)+"'");
				dDocFiles.pDirID     = Hd_DirID.Value;
				dDocFiles.pFileID    = FileID; 
				// The icon path is picked by the stored file's extension: an ID ending in .pdf
				// gives FileType/pdf.gif.
				dDocFiles.pFileImage = "<img src=FileType/"+FileID.Substring(FileID.LastIndexOf(".")+1)+".gif"+">";
				// With no name typed, the original name without its extension is used, so
				// report.doc becomes report. A name without a dot stays unchanged.
				if(Tb_FileName.Text.Trim()=="")
					dDocFiles.pFileName  = FileName.Replace("."+FileName.Substring(FileName.LastIndexOf(".")+1),"");
				else
					dDocFiles.pFileName  = Tb_FileName.Text;
				dDocFiles.pFileSize  = FileSize;
				dDocFiles.pState     = DBFunClass.GetQueryValue("select DocType from File_DocDataBase where DocID='"+SqlText(dDocFiles.pDocID)+"'");
				dDocFiles.pCreateID  = Session["UserID"].ToString();
				dDocFiles.pCreater   = Session["UserName"].ToString();
				dDocFiles.pCreateDate= DateTime.Now.ToString();
				dDocFiles.pRemarks   = Tb_Remark.Text;

				// Only a result of exactly 1 counts as success.
				int iResult = FileMClass.AddDocFilesInfo(dDocFiles);
				if(iResult==1)
				{
					// The script is written into the label so that the browser calls confirmSelect
					// with the new file ID when the page renders.
					Lab_OK.Text = "<script>confirmSelect('"+FileID+"');</script>";
				}
				else
				{
					FunClass.ShowMessage(this.Page,"上传企业文档资料失败,可以继续上传!");
				}
			}
		}
	}
}
