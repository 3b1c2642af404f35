/*
 * Adds or edits one role's access to a menu entry: role code and name, menu ID, URL, form name and
 * a visible flag. pDisplayType 0 or 1 means add for the role in pRoleCode, and 2 means edit the
 * entry keyed by pMenuID and pRoleCode. Missing query values become "0". Page_Load fills the boxes
 * on the first request. Btn_Save_Click gathers them into dRoleMenu, calls AddRoleMenuPdm or
 * ModRoleMenuPdm, and then goes back to QueryRolePopedom.aspx for that role.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using GcPopedom;

namespace FrameWork.Popedom
{
	/// <summary>
	/// RolesTreeEdit 的摘要说明。
	/// </summary>
    public partial class RolesTreeEdit : BasePageClass.BasePage
	{
		GcPopedom.PdmClassStructuralClass.RoleMenuPdmInf dRoleMenu = new GcPopedom.PdmClassStructuralClass.RoleMenuPdmInf();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				//判断应该填充的值
                Lab_RoleCode.Text = Request.QueryString["pRoleCode"] == null ? "0" : Request.QueryString["pRoleCode"].ToString();
				Lab_MenuID.Text  = Request.QueryString["pMenuID"] == null ? "0" : Request.QueryString["pMenuID"].ToString();
				Lab_DisplayType.Text  = Request.QueryString["pDisplayType"] == null ? "0" : Request.QueryString["pDisplayType"].ToString();
				if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
				{
					Tb_RoleCode.Text = Lab_RoleCode.Text;
					// Looks up the role name for the code; quotes in the code are doubled so they
					// stay inside the SQL literal.
					Tb_RoleName.Text = PdmClass.GetCodeToName("RoleName","select * from Pdm_RoleList where RoleCode='"+Tb_RoleCode.Text.Replace("'","''")+"'");
				}
				else if(Lab_DisplayType.Text == "2")
				{
					dRoleMenu = PdmClass.GetRoleMenuPdmInfo(Lab_MenuID.Text,Lab_RoleCode.Text);
					Tb_RoleCode.Text = dRoleMenu.pRoleCode;
					Tb_RoleName.Text = dRoleMenu.pRoleName;
					Tb_MenuID.Text = dRoleMenu.pMenuID;
					Tb_URL.Text = dRoleMenu.pURL;
					Tb_FormName.Text = dRoleMenu.pFormName;
					// The flag is stored as the text √ or ×, not as a boolean. Any value other
					// than √ leaves the box unchecked.
					if(dRoleMenu.pVisible == "√")
						Cb_Visible.Checked = true;
					else
						Cb_Visible.Checked = false;
				}
				//禁止随便更改下面的值
				Tb_MenuID.Attributes.Add("readonly","true");
				// These are set as an HTML attribute rather than the ReadOnly property. The
				// browser blocks typing, yet the posted text still reaches Btn_Save_Click.
				Tb_URL.Attributes.Add("readonly","true");
				Tb_FormName.Attributes.Add("readonly","true");
			}  
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion
		
		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			dRoleMenu.pRoleCode = Tb_RoleCode.Text;
			dRoleMenu.pRoleName = Tb_RoleName.Text;
			dRoleMenu.pMenuID = Tb_MenuID.Text;
			dRoleMenu.pURL = Tb_URL.Text;
			dRoleMenu.pFormName = Tb_FormName.Text;
			if(Cb_Visible.Checked)
				dRoleMenu.pVisible = "√";
			else
				dRoleMenu.pVisible = "×";

			//增加角色控制菜单树 和 修改
			if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
			{
				// 1 is success and 2 is treated as an existing entry for this role and menu;
				// anything else is reported as a failure.
				int iReturn = PdmClass.AddRoleMenuPdm(dRoleMenu);
				if(iReturn == 1)
				    FunClass.OpenPage(this.Page,"QueryRolePopedom.aspx?pID="+Tb_RoleCode.Text+"&pDisplayType=1");
				else if(iReturn == 2)
					FunClass.ShowMessage(this.Page,"输入的角色控制菜单树已经存在,请修改在保存!");
				else
					FunClass.ShowMessage(this.Page,"增加角色控制菜单树失败!");
			}
			else if(Lab_DisplayType.Text == "2")
			{
				// The original menu ID and role code held in the labels locate the row to update,
				// even if the boxes now differ.
				if(PdmClass.ModRoleMenuPdm(dRoleMenu,Lab_MenuID.Text,Lab_RoleCode.Text) == 1) //修改成功
					FunClass.OpenPage(this.Page,"QueryRolePopedom.aspx?pID="+Tb_RoleCode.Text+"&pDisplayType=1");
				else
					FunClass.ShowMessage(this.Page,"修改角色控制菜单树失败!");
			}
		}

	}
}
