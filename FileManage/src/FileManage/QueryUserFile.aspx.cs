/*
 * Lists the current user's own files, either all of them or those under one directory, with a
 * space-usage bar, folder buttons, file deletion and sharing. The directory comes from the pID
 * query value into Hd_IDValue, where "0" means all files. Every later bind, folder action and
 * redirect reads that hidden field. Folder and upload cells appear only when the role's file
 * configuration allows user uploads. Quota and usage are read once, on the first load.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using StructuralClass;

namespace FileManage
{
	public class QueryUserFile : BasePageClass.BasePage
	{
		MiddleClass.DBFunction.DBFunctionClass DBFunClass = new MiddleClass.DBFunction.DBFunctionClass();
		MiddleClass.FileManage.FileManageClass FileMClass = new MiddleClass.FileManage.FileManageClass();

		protected System.Web.UI.WebControls.Label Lab_Flag;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_IDValue;
		protected System.Web.UI.HtmlControls.HtmlTableCell Td_Flag;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_NewFolder;
		protected System.Web.UI.HtmlControls.HtmlTableCell newfolder;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_DelFolder;
		protected System.Web.UI.HtmlControls.HtmlTableCell delfolder;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_ModFolder;
		protected System.Web.UI.HtmlControls.HtmlTableCell modfolder;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Chkuploadfile;
		protected System.Web.UI.HtmlControls.HtmlTableCell chkuploadfile;
		protected System.Web.UI.HtmlControls.HtmlTableCell uploadfile;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdNewFolder;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdDelFolder;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdModFolder;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdChkuploadfile;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdUploadFile;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_UserFiles;
		protected System.Web.UI.HtmlControls.HtmlTableCell Id_Progress;
		protected System.Web.UI.HtmlControls.HtmlTableCell Id_Space;
		protected NormeZa.Web.Pagination.GcPagination Gpn_UserFiles;
		protected System.Web.UI.WebControls.Label Lab_OK;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				string SpaceMax;
				// UserSpace is in megabytes. Multiplying by 1048576 (1024*1024) gives bytes, so it
				// can be compared with the summed FileSize.
				SpaceMax=DBFunClass.GetQueryValue("select UserSpace*1048576 from File_Config where RoleCode='"+Session["RoleCode"].ToString()+"'");
				if(SpaceMax=="") SpaceMax="0";		//角色没有文档配置时空间为0

				// Sums the user's file sizes; null sizes count as 0, and having no files gives 0.
				string Space = DBFunClass.GetQueryValue("select isnull(sum(isnull(FileSize,0)),0) FileSize from File_UserFiles where CreateID='"+Session["UserID"].ToString()+"'");
				// Percentage used, as a whole number from integer division, which becomes the bar
				// image width in pixels. For example, 52428800 used of 104857600 gives 50. A zero
				// quota skips the division and gives 0.
				string Pg = (SpaceMax=="0"?0:Convert.ToInt64(Space)*100/Convert.ToInt64(SpaceMax)).ToString();
				
				// Free space in megabytes. With the numbers above, (104857600 - 52428800) /
				// 1048576 = 50.
				double fM = (Convert.ToDouble(SpaceMax)-Convert.ToInt64(Space))/(1024*1024);

			   Id_Progress.InnerHtml="<img src=FileImage/Bar/BAR1.GIF height=8 width="+Pg+">";
			   Id_Space.InnerHtml="&nbsp;&nbsp;&nbsp;剩余空间:"+fM.ToString("#.##")+"M"; 

				Hd_IDValue.Value=Request.QueryString["pID"]==null?"0":Request.QueryString["pID"].ToString();

				SetButtonState();
				// Shows the directory's Remark beside a home icon. Single quotes are doubled so
				// the value stays inside the SQL string literal.
				Td_Flag.InnerHtml ="<img src='FileImage/home.gif'>" +DBFunClass.GetQueryValue("select Remark from File_UserDir where DirID = '"+Hd_IDValue.Value.Replace("'","''")+"'");
				if(Hd_IDValue.Value.ToLower()=="0")
				{
					Gpn_UserFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_UserFiles where CreateID='"+Session["UserID"].ToString()+"'"));
				}
				else
				{
					// The LIKE prefix also matches subdirectories, because a child's DirID starts
					// with its parent's DirID (see UserDirsEdit.GetDirID).
					Gpn_UserFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_UserFiles where DirID like '"+Hd_IDValue.Value.Replace("'","''")+"%' and CreateID='"+Session["UserID"].ToString()+"'"));
				}
				UserFileSetBind();
				
				ImgBtn_DelFolder.Attributes.Add("onclick","return confirm('你确定要删除所选择的员工文档目录吗?');");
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
			this.ImgBtn_NewFolder.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_NewFolder_Click);
			this.ImgBtn_DelFolder.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_DelFolder_Click);
			this.ImgBtn_ModFolder.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_ModFolder_Click);
			this.ImgBtn_Chkuploadfile.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Chkuploadfile_Click);
			this.Gcg_UserFiles.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.Gcg_UserFiles_ItemDataBound);
			this.Gpn_UserFiles.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_UserFiles_PageChanged);

		}
		#endregion

		/// <summary>
		/// 设置按钮操作状态
		/// </summary>
		private void SetButtonState()
		{
			string Total = DBFunClass.GetQueryValue("select isnull(UpLoadUser,'false') as Total from File_Config where RoleCode = '"+Session["RoleCode"].ToString()+"'");
			// Any value other than "true", including an empty result when the role has no config
			// row, hides the folder and upload cells.
			if(Total.ToLower()=="true")
			{
				newfolder.Visible=true;
				delfolder.Visible=true;
				modfolder.Visible=true;
				
				tdNewFolder.Visible=true;
				tdDelFolder.Visible=true;
				tdModFolder.Visible=true;
				
				  
				uploadfile.Visible=true;
				tdUploadFile.Visible=true;
			}
			else
			{
				newfolder.Visible=false;
				delfolder.Visible=false;
				modfolder.Visible=false;
				
				tdNewFolder.Visible=false;
				tdDelFolder.Visible=false;
				tdModFolder.Visible=false;
				
				  
				uploadfile.Visible=false;
				tdUploadFile.Visible=false;
			}
		}
		public void CMD_Click(Object sender,CommandEventArgs e)
		{
			string SysID = e.CommandArgument.ToString();
			// The physical path is the session's FileSaveDir plus EntpseFileDB\UserFile\ and the
			// row's FileID. It is passed with the SysID to DelUserFilesInfo.
			string FileName = Session["FileSaveDir"].ToString() + "\\EntpseFileDB\\UserFile\\"+DBFunClass.GetQueryValue("select FileID from File_UserFiles where SysID='"+SysID.Replace("'","''")+"'");

			if(FileMClass.DelUserFilesInfo(SysID,FileName)==1)
			{
				// On success the page is reopened for the same directory, which reloads the
				// counts, quota bar and list.
				FunClass.OpenPage(this.Page,"QueryUserFile.aspx?pID="+Hd_IDValue.Value);
			}
			else
			{
				FunClass.ShowMessage(this.Page,"删除文档资料失败!");
			}
		}


		private void UserFileSetBind()
		{
			if(Hd_IDValue.Value.ToLower()=="0")
			{
				// Directory "0" pages all the user's files. Otherwise the same DirID prefix as the
				// count query is used, and files are shown newest SysID first.
				DBFunClass.GetPagination(Gcg_UserFiles,"File_UserFiles", Gpn_UserFiles.PageSize,Gpn_UserFiles.CurrentPageIndex,"SysID","Desc","*","CreateID='"+Session["UserID"].ToString()+"'"," order by SysID Desc");			
			}
			else
			{
				DBFunClass.GetPagination(Gcg_UserFiles,"File_UserFiles", Gpn_UserFiles.PageSize,Gpn_UserFiles.CurrentPageIndex,"SysID","Desc","*"," DirID like '"+Hd_IDValue.Value.Replace("'","''")+"%' and CreateID='"+Session["UserID"].ToString()+"'"," order by SysID Desc");			
			}
			Gpn_UserFiles.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_UserFiles.RecordCount.ToString()+ "</b></font>";
			Gpn_UserFiles.CustomInfoText += " 总页数：<font color=\"blue\"><b>" + Gpn_UserFiles.PageCount.ToString() + "</b></font>";
			Gpn_UserFiles.CustomInfoText += " 当前页：<font color=\"red\"><b>" + Gpn_UserFiles.CurrentPageIndex.ToString() + "</b></font>";

		}

		private void Gpn_UserFiles_PageChanged(Object src,NormeZa.Web.Pagination.PageChangedEventArgs e)
		{
			Gpn_UserFiles.CurrentPageIndex = e.NewPageIndex;
			UserFileSetBind();
		}

		private void ImgBtn_NewFolder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Each level adds two digits to a DirID, so an ID of 10 characters is five levels deep
			// and no child may be created under it.
			if(Hd_IDValue.Value.Length<10)
			{				
				FunClass.OpenPage(this.Page,"UserDirsEdit.aspx?pDirID="+Hd_IDValue.Value+"&pDisplayType=1");
			}
			else
			{
				FunClass.ShowMessage(this.Page,"文档库目录层数不能操作5层!");
			}
		}

		private void ImgBtn_DelFolder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Result codes: 1 means deleted, 0 means failed, and 2 means the directory still holds
			// files or subdirectories. Any other value shows no message.
			int Result = FileMClass.DelUserDirInfo(Hd_IDValue.Value);

			if(Result == 1)
			{
				FunClass.ShowMessage(this.Page,"删除文档库目录成功!");
			}
			else if(Result == 0)
			{
				FunClass.ShowMessage(this.Page,"删除文档库目录失败!");
			}
			else if(Result == 2)
			{
				FunClass.ShowMessage(this.Page,"此文档库目录下有文档或有子目录,不能删除此文档库目录!");
			}

			UserFileSetBind();
		}

		private void ImgBtn_ModFolder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Mode 2 opens the editor on this directory itself, while the new-folder button uses
			// mode 1 with it as the parent.
			FunClass.OpenPage(this.Page,"UserDirsEdit.aspx?pDirID="+Hd_IDValue.Value+"&pDisplayType=2");
		}

		private void Gcg_UserFiles_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Each data row's delete button asks for confirmation before posting back.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				((ImageButton)e.Item.FindControl("ImgBtn_DelFile")).Attributes.Add("onclick","return confirm('确认删除这份文档吗?');");
			}
		}

		private void ImgBtn_Chkuploadfile_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Collects the checked rows' values from grid column 1, joined with commas, and opens
			// the share window with that list as pID.
			string Str=FunClass.GetCheckLYDBGrid(Gcg_UserFiles,1,",");

			if(Str.Trim() != "")
			{
				FunClass.ShowOpenForm(this.Page,"ShareUserFileWin","UserSetShareFiles.aspx?pID="+Str,"500","700","0","0");
			}
			else
			{
				FunClass.ShowMessage(this.Page,"没有选择要共享的文档!");
			}
		}

		protected void ImgBtn_NewFolder_Click1(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	}
}
