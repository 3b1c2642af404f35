/*
 * Adds or edits a personal document directory, with the mode taken from pDisplayType: "0" or "1"
 * adds a child under pDirID, and "2" loads pDirID for editing. In add mode GetDirID proposes the
 * next directory ID from the largest sibling, and the creator and time are prefilled. In edit mode
 * every field comes from GetUserDirInfo. Btn_Save sends the form to AddUserDirInfo or
 * ModUserDirInfo and, on success, returns to QueryUserFile for pDirID.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using StructuralClass;

namespace FileManage
{
	public class UserDirsEdit : BasePageClass.BasePage
	{
		MiddleClass.DBFunction.DBFunctionClass DBFunClass = new MiddleClass.DBFunction.DBFunctionClass();
		MiddleClass.FileManage.FileManageClass FileMClass = new MiddleClass.FileManage.FileManageClass();
		StructuralClass.FileManage.UserDirInf dUserInf = new StructuralClass.FileManage.UserDirInf();

		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_DirID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_DisplayType;
		protected System.Web.UI.WebControls.TextBox Tb_DirID;
		protected System.Web.UI.WebControls.TextBox Tb_ParentName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.TextBox Tb_DirName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.TextBox Tb_Remark;
		protected System.Web.UI.WebControls.TextBox Tb_Creater;
		protected System.Web.UI.WebControls.TextBox Tb_CreateDate;
		protected System.Web.UI.WebControls.TextBox Tb_Modifyer;
		protected System.Web.UI.WebControls.TextBox Tb_ModifyDate;
		protected System.Web.UI.WebControls.Button Btn_Save;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// Both values default to "0", which means add mode at the top level.
				Hd_DirID.Value= Request.QueryString["pDirID"]==null?"0":Request.QueryString["pDirID"].ToString();
				Hd_DisplayType.Value = Request.QueryString["pDisplayType"]==null?"0":Request.QueryString["pDisplayType"].ToString();

				if(Hd_DisplayType.Value =="1" || Hd_DisplayType.Value =="0")
				{
					Tb_DirID.Text = GetDirID(Hd_DirID.Value);
					if(Hd_DirID.Value!="0")
					{
						Tb_ParentName.Text=DBFunClass.GetQueryValue("select DirName from File_UserDir where DirID='"+Hd_DirID.Value.Replace("'","''")+"'");
					}
					else
					{
						// pDirID "0" stands for the top level, so there is no parent name to look
						// up.
						Tb_ParentName.Text="无父目录";
					}
					
					Tb_Creater.Text = Session["UserName"].ToString();
					Tb_CreateDate.Text = DateTime.Now.ToString();
				}
				else if(Hd_DisplayType.Value == "2") 
				{
					 dUserInf = FileMClass.GetUserDirInfo(Hd_DirID.Value);

					Tb_DirID.Text = dUserInf.pDirID;
					Tb_ParentName.Text = dUserInf.pParentName;
					Tb_DirName.Text = dUserInf.pDirName;
					Tb_Remark.Text = dUserInf.pRemark;
					Tb_Creater.Text = dUserInf.pCreater;
					Tb_CreateDate.Text =dUserInf.pCreateDate;
					Tb_Modifyer.Text =dUserInf.pModifyer;
					Tb_ModifyDate.Text =dUserInf.pModifyDate;
				}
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

		public string GetDirID(string sParentID)
		{
			// Takes the largest existing DirID among the parent's children; when there is none,
			// the fallback below applies.
			string Code=DBFunClass.GetQueryValue("select Max(DirID) as Code From File_UserDir Where ParentID='"+(sParentID ?? "").Replace("'","''")+"'");
			if(Code==null || Code =="")
			{
				// With no sibling, the base is "10" at the top level or the parent ID plus "00",
				// so the first child becomes 11 or the parent ID plus 01. For example, parent 11
				// gives 1100 and then 1101, and an existing maximum of 1103 gives 1104.
				if(sParentID=="0")
				{
					Code="10";
				}
				else
				{
					Code = sParentID+"00";
				}
			}

			int MaxCode=Convert.ToInt32(Code);
			MaxCode+=1;

			string MaxCode1 = MaxCode.ToString();
			// Pads to at least two characters, which only changes a single-digit result.
			MaxCode1=MaxCode1.PadRight(2,'0');

			return MaxCode1;
		}

		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			dUserInf.pDirID = Tb_DirID.Text;

			// In add mode Hd_DirID is the parent; in edit mode it is the directory being edited
			// and also the key for ModUserDirInfo.
			dUserInf.pParentID = Hd_DirID.Value;
			dUserInf.pDirName = Tb_DirName.Text;
			dUserInf.pRemark = Tb_Remark.Text;
			dUserInf.pCreater = Tb_Creater.Text;
			dUserInf.pCreateDate = Tb_CreateDate.Text;
			
			
			if(Hd_DisplayType.Value =="1" || Hd_DisplayType.Value=="0")
			{
				dUserInf.pUserID= Session["UserID"].ToString();
				int i = FileMClass.AddUserDirInfo(dUserInf);

				if(i==1)
				{
					FunClass.OpenPage(this.Page,"QueryUserFile.aspx?pID="+Hd_DirID.Value);
				}
				else if(i==2)
				{
					FunClass.ShowMessage(this.Page,"生成的文档库目录编号已经存在,请修改在保存!");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"增加文档库目录失败!");
				}
			}
			else if(Hd_DisplayType.Value =="2")
			{
				// Only edits stamp the modifier and time; the creator fields keep the values
				// loaded into the form.
				dUserInf.pModifyer = Session["UserName"].ToString();
				dUserInf.pModifyDate = DateTime.Now.ToString();
				if(FileMClass.ModUserDirInfo(dUserInf,Hd_DirID.Value)==1)
				{
					FunClass.OpenPage(this.Page,"QueryUserFile.aspx?pID="+Hd_DirID.Value);
				}
				else
				{
					FunClass.ShowMessage(this.Page,"修改文档库目录失败!");
				}
			}			

		}
	}
}
