/*
 * Adds or edits one row of the role list. The query string's pDisplayType picks the mode. "2"
 * loads the role named by pRoleCode and locks the code, while "0", "1" or a missing value leave
 * the form blank for a new role. Saving calls AddRoleList or ModRoleList and returns to
 * QueryRolePopedom.aspx on success.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BasePageClass;
using GcPopedom.PdmClassStructuralClass;


namespace FrameWork.Popedom
{
	public class RolesEdit : BasePage, System.Web.SessionState.IRequiresSessionState
	{
		protected System.Web.UI.WebControls.Label Lab_RoleCode;
		protected System.Web.UI.WebControls.Label Lab_DisplayType;
		protected System.Web.UI.WebControls.TextBox Tb_RoleCode;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormName;
		protected System.Web.UI.WebControls.TextBox Tb_RoleName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormCaption;
		protected System.Web.UI.WebControls.TextBox Tb_Remarks;
		protected System.Web.UI.WebControls.Button Btn_Save;
		
		/// <summary>
		/// A fresh instance is created on every request, so on save it only holds what
		/// Btn_Save_Click copies in from the text boxes.
		/// </summary>
		private RoleListInf dRoleList = new RoleListInf();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (this.Page.IsPostBack == false)
			{
				// Missing parameters default to "0". Label text persists in view state, which is
				// how Btn_Save_Click still sees these values on postback.
				Lab_RoleCode.Text = (Request.QueryString["pRoleCode"] == null ? "0" :Request.QueryString["pRoleCode"].ToString());
				Lab_DisplayType.Text = (Request.QueryString["pDisplayType"] == null ? "0" :Request.QueryString["pDisplayType"].ToString());
				if(Lab_DisplayType.Text == "2")
				{
					dRoleList = PdmClass.GetRoleListInfo(Lab_RoleCode.Text);
					Tb_RoleCode.Text = dRoleList.pRoleCode;
					Tb_RoleName.Text = dRoleList.pRoleName;
					Tb_Remarks.Text = dRoleList.pRemarks;
					Tb_RoleCode.ReadOnly = true;
				}
			}
		}

		protected new System.Web.Profile.DefaultProfile Profile
		{
			get{ return (System.Web.Profile.DefaultProfile)this.Context.Profile;}
		}
		protected new ASP.global_asax ApplicationInstance
		{
			get{ return (ASP.global_asax)this.Context.ApplicationInstance;}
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			int pResult = 0;
			dRoleList.pRoleCode = Tb_RoleCode.Text;
			dRoleList.pRoleName = Tb_RoleName.Text;
			dRoleList.pRemarks = Tb_Remarks.Text;
			// On the add path, 1 means saved, 2 means the role code already exists, and anything
			// else is a failure.
			if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
			{
				pResult = PdmClass.AddRoleList(dRoleList);
				if(pResult == 1)
				{
					FunClass.OpenPage(this.Page,"QueryRolePopedom.aspx?pID=0&pDisplayType=0");
				}
				else if(pResult == 2)
				{
					FunClass.ShowMessage(this.Page,"输入的角色编码已经存在,请修改在保存!");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"增加角色信息失败!");
				}
			}
			else if(Lab_DisplayType.Text == "2")
			{
				// The original code kept in Lab_RoleCode identifies the row to update, separately
				// from the code in the box.
				pResult = PdmClass.ModRoleList(dRoleList,Lab_RoleCode.Text);
				if(pResult == 1)
				{
					FunClass.OpenPage(this.Page,"QueryRolePopedom.aspx?pID=0&pDisplayType=0");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"修改角色信息失败!");
				}
			}
		}
	}
}
