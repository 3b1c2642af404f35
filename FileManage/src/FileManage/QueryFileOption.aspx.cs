/*
 * Maintains per-role file upload settings, with an add form at the top and a paged, editable grid
 * of File_Config rows below. Each add, update or delete goes through FileManageClass and counts as
 * successful only when it returns 1. The record count is reread after adds and deletes, and
 * DataSetBind redraws the current page. Only one role code may open the page, checked on the first
 * load. The pager's RecordCount must be set before binding so its info text is right.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using StructuralClass;

namespace FileManage
{
	public class QueryFileOption : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.DropDownList Dd_Role;
		protected System.Web.UI.WebControls.TextBox Tb_UserSpace;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox Tb_FileSize;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator2;
		protected System.Web.UI.WebControls.CheckBox Cb_UpLoadComm;
		protected System.Web.UI.WebControls.CheckBox Cb_UpLoadUser;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Config;
		protected NormeZa.Web.Pagination.GcPagination Gpn_Config;
	
		MiddleClass.DBFunction.DBFunctionClass DBFunClass = new MiddleClass.DBFunction.DBFunctionClass();

		/// <summary>
		/// Filled from the form or the edit row on each request, then handed to AddFileConfigInfo
		/// or ModFileConfigInfo.
		/// </summary>
		StructuralClass.FileManage.FileConfigInf dFileConfig = new StructuralClass.FileManage.FileConfigInf();
		MiddleClass.FileManage.FileManageClass FileMClass = new MiddleClass.FileManage.FileManageClass();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				// Access is limited to the single role code compared here, ignoring case; a
				// missing or blank role also throws. The check runs only on the first load, not on
				// postbacks.
				if(Session["RoleCode"]==null || Session["RoleCode"].ToString().Trim()=="" || Session["RoleCode"].ToString().ToLower()!="js01")
				{
					throw (new ApplicationException("企业文档配置,只有管理员角色的人员才能操作!"));
				}

				DBFunClass.BindDropDownList(Dd_Role,"RoleName","RoleCode","select * from Pdm_RoleList ");
				// The result of the client-side VerifyInput decides whether the save postback is
				// sent at all.
				Btn_Save.Attributes.Add("onclick","return VerifyInput();");

				Gpn_Config.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_Config"));
				DataSetBind();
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


		private void DataSetBind()
		{
			// Pages File_Config by RoleCode ascending, using the pager's page size and current
			// index, and fills the grid. The info text then shows total records, page count and
			// current page.
			DBFunClass.GetViewPagination(Gcg_Config,"select * from File_Config ", Gpn_Config.PageSize,Gpn_Config.CurrentPageIndex,"RoleCode","Asc","*",""," order by RoleCode");			
			Gpn_Config.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_Config.RecordCount.ToString()+ "</b></font>";
			Gpn_Config.CustomInfoText += " 总页数：<font color=\"blue\"><b>" + Gpn_Config.PageCount.ToString() + "</b></font>";
			Gpn_Config.CustomInfoText += " 当前页：<font color=\"red\"><b>" + Gpn_Config.CurrentPageIndex.ToString() + "</b></font>";

		}

		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			dFileConfig.pRoleCode = Dd_Role.SelectedValue;
			dFileConfig.pRoleName = Dd_Role.SelectedItem.Text;
			// When the session's IsReg flag is "false", the fixed values 100 and 2 replace
			// whatever was typed for user space and file size.
			if(this.Session["IsReg"].ToString().Trim().ToLower()=="false")
			{
				dFileConfig.pUserSpace ="100";
				dFileConfig.pFileSize="2";
			}
			else
			{
				dFileConfig.pUserSpace = Tb_UserSpace.Text;
				dFileConfig.pFileSize = Tb_FileSize.Text;
			}
			// Checkbox states are stored as the strings "true" and "false".
			if(Cb_UpLoadComm.Checked)
			{
				dFileConfig.pUpLoadComm = "true";
			}
			else
			{
				dFileConfig.pUpLoadComm = "false";
			}
			
			if(Cb_UpLoadUser.Checked)
			{
				dFileConfig.pUpLoadUser = "true";
			}
			else
			{
				dFileConfig.pUpLoadUser = "false";
			}



			if(FileMClass.AddFileConfigInfo(dFileConfig)==1)
			{
				FunClass.ShowMessage(this.Page,"增加文档配置成功!");
				// Clears the form after a successful add so the next entry starts empty.
				Dd_Role.SelectedValue ="";
				Tb_FileSize.Text = "";
				Tb_UserSpace.Text="";
				Cb_UpLoadComm.Checked = false;
				Cb_UpLoadUser.Checked = false;
				Gpn_Config.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_Config"));
				DataSetBind();
			}
			else
			{
				FunClass.ShowMessage(this.Page,"增加文档配置失败!");
			}
		}

		protected void Update(Object  sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Only an item in edit mode carries the edit controls looked up below.
			if(e.Item.ItemType == ListItemType.EditItem)
			{


				dFileConfig.pRoleCode = ((DropDownList)e.Item.FindControl("Dd_RoleEdit")).SelectedValue;
				dFileConfig.pRoleName = ((DropDownList)e.Item.FindControl("Dd_RoleEdit")).SelectedItem.Text;

				if(this.Session["IsReg"].ToString().Trim().ToLower()=="false")
				{
					dFileConfig.pUserSpace ="100";
					dFileConfig.pFileSize="2";
				}
				else
				{
					dFileConfig.pUserSpace = ((TextBox)e.Item.FindControl("Tb_UserSpace")).Text;
					dFileConfig.pFileSize = ((TextBox)e.Item.FindControl("Tb_FileSize")).Text;
				}


				if(((CheckBox)e.Item.FindControl("Chk_UpLoadComm")).Checked)
				{
					dFileConfig.pUpLoadComm = "true";
				}
				else
				{
					dFileConfig.pUpLoadComm = "false";
				}
				
				if(((CheckBox)e.Item.FindControl("Chk_UpLoadUser")).Checked)
				{
					dFileConfig.pUpLoadUser = "true";
				}
				else
				{
					dFileConfig.pUpLoadUser = "false";
				}

				// The role chosen in the edit row is both the new value and the key that picks the
				// row to update.
				if(FileMClass.ModFileConfigInfo(dFileConfig,((DropDownList)e.Item.FindControl("Dd_RoleEdit")).SelectedValue)==1)
				{
					FunClass.ShowMessage(this.Page,"更新文件上传配置成功!");					
					DataSetBind();
				}
				else
				{
					FunClass.ShowMessage(this.Page,"更新文件上传配置失败!");
				}

				// Leaves edit mode whatever the outcome, then redraws the grid.
				Gcg_Config.EditItemIndex = -1;
				DataSetBind();
			}
		}

		protected void Edit(Object  sender, DataGridCommandEventArgs e)
		{
			// Putting the clicked row into edit mode and rebinding renders its edit template,
			// which Gcg_Config_ItemDataBound then fills.
			Gcg_Config.EditItemIndex = e.Item.ItemIndex;
			DataSetBind();
		}
		protected void Cancel(Object  sender, DataGridCommandEventArgs e)
		{
			Gcg_Config.EditItemIndex = -1;
			DataSetBind();
		}
		protected void Delete(Object  sender, DataGridCommandEventArgs e)
		{
			// The key for deletion is read from the text of the row's eighth cell (index 7).
			if(FileMClass.DelFileConfigInfo(Gcg_Config.Items[e.Item.ItemIndex].Cells[7].Text.ToString())==1)
			{
				FunClass.ShowMessage(this.Page,"删除文件上传配置成功!");
			}
			else
			{
				FunClass.ShowMessage(this.Page,"删除文件上传配置失败!");
			}
			Gpn_Config.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_Config"));
			DataSetBind();
		}

		protected void Gcg_Config_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Data rows get a browser confirm on the link in cell 6, so cancelling it stops the
			// delete postback.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				((LinkButton)e.Item.Cells[6].Controls[0]).Attributes.Add("onclick","return confirm('确认删除这条文件管理配置吗?');");
			}
			if(e.Item.ItemType == ListItemType.EditItem)
			{
				DropDownList Dd_Role1 = (DropDownList)e.Item.FindControl("Dd_RoleEdit");
				DBFunClass.BindDropDownList(Dd_Role1,"RoleName","RoleCode","select * from Pdm_RoleList");
				// The edit row's role list is rebound and preset to the row's current RoleCode.
				Dd_Role1.SelectedValue = Convert.ToString(System.Web.UI.DataBinder.Eval(e.Item.DataItem,"RoleCode"));
			}
		}

		protected void Gpn_Config_PageChanged(Object src,NormeZa.Web.Pagination.PageChangedEventArgs e)
		{
			// Stores the new index before rebinding so DataSetBind fetches that page.
			Gpn_Config.CurrentPageIndex = e.NewPageIndex;
			DataSetBind();
		}
	}
}
