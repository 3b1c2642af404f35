/*
 * Uploads a file into a user's personal directory and records it. The size is capped by both the
 * role's per-file limit and the user's remaining space. Page_Load reads the role's FileSize and
 * UserSpace from File_Config, plus the megabytes the user already stores. When GetIsReg reports
 * "true" it uses the smaller of the cap and the remaining space; otherwise the limit is 100.
 * Btn_Upload_Click saves the file, fills a UserFilesInf record and passes it to AddUserFilesInfo.
 * A result of 1 emits a confirmSelect script with the file ID.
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
	/// UserFilesUpLoad 的摘要说明。
	/// </summary>
	public class UserFilesUpLoad : ChoosePageClass.ChoosePage
	{
		protected System.Web.UI.WebControls.Label Lab_Flag;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_DirID;
		protected System.Web.UI.WebControls.Label Lab_MaxSize;
		protected NormeZa.Web.UpLoad.GcUpload Gud_UpLoadFiles;
		protected System.Web.UI.WebControls.TextBox Tb_FileName;
		protected System.Web.UI.WebControls.TextBox Tb_Remark;
		protected System.Web.UI.WebControls.Button Btn_Upload;
		protected System.Web.UI.WebControls.Label Lab_OK;
	
		DBFunctionClass DBFunClass=new DBFunctionClass();
		FileManageClass FileMClass = new FileManageClass() ;
		/// <summary>
		/// Record filled only after a successful save and passed to AddUserFilesInfo.
		/// </summary>
		UserFilesInf    dUserFiles = new UserFilesInf() ;
		CryptClass CtClass= new CryptClass();

		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
            Gud_UpLoadFiles.ToPath = this.Session["FileSaveDir"].ToString();
            Hd_DirID.Value  = (Request.QueryString["pDirID"]==null)?"0":Request.QueryString["pDirID"].ToString();
            String MaxSize = DBFunClass.GetQueryValue("select FileSize from File_Config where RoleCode='"+SqlText(Session["RoleCode"].ToString())+"'");
            String sUserSpace=DBFunClass.GetQueryValue("select UserSpace from File_Config where RoleCode='"+SqlText(Session["RoleCode"].ToString())+"'");
            // Sums the byte sizes of every file the user created and divides by 1048576
            // (1024*1024) to get megabytes. With no files the result is 0.
            String sUserAllSpace=DBFunClass.GetQueryValue("select isnull((sum(isnull(FileSize,0))/1048576),0) FileSize from File_UserFiles where CreateID='"+SqlText(Session["UserID"].ToString())+"'");
            // Remaining space in megabytes: UserSpace 50 with 48.5 used leaves 1.5.
            double iKLastSpace=Convert.ToDouble(sUserSpace)-Convert.ToDouble(sUserAllSpace);
            if(GetIsReg()=="true")
            {
                // The cap is used only when the remaining space is strictly greater than it; an
                // equal or smaller remainder becomes the limit.
                if(iKLastSpace>Convert.ToDouble(MaxSize)){
                    Lab_MaxSize.Text="上传文件在"+MaxSize+"M内";
                    Gud_UpLoadFiles.Maxsize   = Convert.ToInt16(MaxSize)*1024;
                }else{
                    // Example: 1.5 remaining shows 1.5M, then 1.5*1024 = 1536 becomes Maxsize.
                    // With exactly 0 left, "#.##" prints no digits at all.
                    Lab_MaxSize.Text="上传文件在"+iKLastSpace.ToString("#.##")+"M内";
                    iKLastSpace = iKLastSpace*1024;
                    // Format "0" rounds to a whole-number string that Convert.ToInt32 can parse. A
                    // negative remainder gives a negative limit.
                    MaxSize     = iKLastSpace.ToString("0");
                    Gud_UpLoadFiles.Maxsize   = Convert.ToInt32(MaxSize);
                }
            }else{
                Lab_Flag.Text="员工文档上传(未注册用户文件最大只能传100K)";
                Lab_MaxSize.Text="上传文件在100K内";
                // Unregistered installs get the fixed 100 limit, shown as 100K, whatever the role
                // or space left.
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
            // Same check as the enterprise upload page: split the value on '&' and decrypt both
            // parts with swapped key arguments. The result is "true" only when the two decrypted
            // texts match.
            IsReg = PdmClass.GetQueryValue("select ID+'&'+IDValue,'&' as RegInf from Pdm_SysData");
			if(IsReg!="")
			{
				if(IsReg.IndexOf("&")>-1)
				{
					String ID=IsReg.Split('&')[0];
                    String RegID = IsReg.Split('&')[1];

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
			return IsReg;
		}

		protected void Btn_Upload_Click(object sender, System.EventArgs e)
		{
			// Sets the stored name to the long date-time string plus the session SysID before
			// Save. Save returns the file ID.
			Gud_UpLoadFiles.FileName = this.FunClass.GetStrDateTime(ComFunction.DateType.DateLongStr)+this.Session["SysID"].ToString();
			string FileID   = Gud_UpLoadFiles.Save();
			string FileName = Gud_UpLoadFiles.BeginFileName;
			string FileSize = Gud_UpLoadFiles.BeginFileSize;
			if(Gud_UpLoadFiles.IsSaveSucceed == NormeZa.Web.UpLoad.Boolean.Succeed)
			{
				dUserFiles.pDirID      = Hd_DirID.Value;
				dUserFiles.pFileID     = FileID; 
				// The icon is picked by the stored file's extension, so .xls gives
				// FileType/xls.gif.
				dUserFiles.pFileImage  = "<img src=FileType/"+FileID.Substring(FileID.LastIndexOf(".")+1)+".gif"+">";
				// An empty name box uses the original name without its extension: plan.xls becomes
				// plan.
				if(Tb_FileName.Text.Trim()=="")
					dUserFiles.pFileName   = FileName.Replace("."+FileName.Substring(FileName.LastIndexOf(".")+1),"");
				else
					dUserFiles.pFileName   = Tb_FileName.Text;
				dUserFiles.pFileSize   = FileSize;
				dUserFiles.pCreateID   = Session["UserID"].ToString();
				dUserFiles.pCreater    = Session["UserName"].ToString();
				dUserFiles.pCreateDate = DateTime.Now.ToString();
				dUserFiles.pRemarks    = Tb_Remark.Text;

				// Only a result of exactly 1 is treated as success.
				int iResult = FileMClass.AddUserFilesInfo(dUserFiles);
				if(iResult==1)
				{
					Lab_OK.Text = "<script>confirmSelect('"+FileID+"');</script>";
				}
				else
				{
					FunClass.ShowMessage(this.Page,"上传员工文档资料失败,可以继续上传!");
				}
			}
		}

	}
}
