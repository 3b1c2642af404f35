/*
 * Adds or edits one role's permission record for a single form, held as a string of '0'/'1' flags.
 * In add mode (pDisplayType "0", "1" or missing) only the role code and name are filled in. In
 * mode "2" the stored record is loaded, SetPdmCheckBox turns its flags into checkbox states, and
 * the role's users are listed. Saving turns the checkboxes back into a flag string for AddRolePdm
 * or ModRolePdm.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BasePageClass;
using GcPopedom.PdmClassStructuralClass;


namespace FrameWork.Popedom
{
	public class RolesPdmEdit : BasePage, System.Web.SessionState.IRequiresSessionState
	{
		protected System.Web.UI.WebControls.Label Lab_RoleCode;
		protected System.Web.UI.WebControls.Label Lab_FormName;
		protected System.Web.UI.WebControls.Label Lab_DisplayType;
		protected System.Web.UI.WebControls.TextBox Tb_RoleCode;
		protected System.Web.UI.WebControls.TextBox Tb_RoleName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_ActionCode;
		protected System.Web.UI.WebControls.TextBox Tb_FormName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormName;
		protected System.Web.UI.WebControls.TextBox Tb_FormCaption;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormCaption;
		protected System.Web.UI.WebControls.CheckBoxList Cbl_Popedom;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_UserRole;

		private RolePdmInf dRolePdmList = new RolePdmInf();

		protected new System.Web.Profile.DefaultProfile Profile
		{
			get{ return (System.Web.Profile.DefaultProfile)this.Context.Profile;}
		}
		protected new ASP.global_asax ApplicationInstance
		{
			get{ return (ASP.global_asax)this.Context.ApplicationInstance;}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (this.Page.IsPostBack == false)
			{
				Lab_RoleCode.Text = (Request.QueryString["pRoleCode"] == null ? "0" :Request.QueryString["pRoleCode"].ToString());
				Lab_FormName.Text = (Request.QueryString["pFormName"] == null ? "0" :Request.QueryString["pFormName"].ToString());
				Lab_DisplayType.Text = (Request.QueryString["pDisplayType"] == null ? "0" :Request.QueryString["pDisplayType"].ToString());
				if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
				{
					Tb_RoleCode.Text = Lab_RoleCode.Text;
					// Takes the RoleName column from the matching Pdm_RoleList row; single quotes
					// in the code are doubled so the value stays inside the SQL literal.
					Tb_RoleName.Text = PdmClass.GetCodeToName("RoleName","select * from Pdm_RoleList where RoleCode='" + Tb_RoleCode.Text.Replace("'","''") + "'");
				}
				else if(Lab_DisplayType.Text == "2")
				{
					dRolePdmList = PdmClass.GetRolePdmInfo(Lab_RoleCode.Text,Lab_FormName.Text);
					Tb_RoleCode.Text = dRolePdmList.pRoleCode;
					Tb_RoleName.Text = dRolePdmList.pRoleName;
					Tb_FormName.Text = dRolePdmList.pFormName;
					Tb_FormCaption.Text = dRolePdmList.pFormCaption;
					PdmClass.SetPdmCheckBox(Tb_FormName.Text,dRolePdmList.pProperty,Cbl_Popedom);

					ButtonDataSetBind();
				}
				// These use an HTML attribute rather than the ReadOnly property, so the browser
				// blocks typing while values placed by client script are still posted and read at
				// save time.
				Tb_FormName.Attributes.Add("readonly","true");
				Tb_FormCaption.Attributes.Add("readonly","true");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		private void ButtonDataSetBind()
		{
			// Lists the users linked to this role by joining Pdm_UserID with Pdm_UserRoles on
			// UserID.
			Gcg_UserRole.DataSource = PdmClass.GetQueryDataSet("select pu.* from Pdm_UserID pu,Pdm_UserRoles pur where pu.UserID=pur.UserID and pur.RoleCode='" + Lab_RoleCode.Text.Replace("'","''") + "'");
			Gcg_UserRole.DataBind();
		}

		private string GetFormProperty()
		{
			string pResult = "";
			int i;
			// Builds one character per checkbox in list order, e.g. five boxes with the first,
			// third and fifth ticked give "10101".
			for(i=0;i<Cbl_Popedom.Items.Count;i++)
			{
				if(Cbl_Popedom.Items[i].Selected)
				{
					pResult = pResult + "1";
				}
				else
				{
					pResult = pResult + "0";
				}
			}
			//41位字符,用来表现权限
			i = pResult.Length;
			// Pads with '0' up to 41 characters, so "10101" gains 36 zeros; a list with more than
			// 41 items keeps its longer string.
			for(;i<41;i++)
			{
				pResult = pResult + "0";
			}
			return pResult;
		}

		public void SetPopedom_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the checkbox list for the current form from a 41-character string of '0'
			// flags, the same length GetFormProperty produces.
			PdmClass.SetPdmCheckBox(Tb_FormName.Text,"00000000000000000000000000000000000000000",Cbl_Popedom);
		}

		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			int pResult = 0;
			dRolePdmList.pRoleCode = Tb_RoleCode.Text;
			dRolePdmList.pRoleName = Tb_RoleName.Text;
			dRolePdmList.pFormName = Tb_FormName.Text;
			dRolePdmList.pFormCaption = Tb_FormCaption.Text;
			dRolePdmList.pProperty = GetFormProperty();
			if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
			{
				pResult = PdmClass.AddRolePdm(dRolePdmList);
				if(pResult == 1)
				{
					FunClass.OpenPage(this.Page,"QueryRolePopedom.aspx?pID=" + Tb_RoleCode.Text + "&pDisplayType=1");
				}
				else if(pResult == 2)
				{
					FunClass.ShowMessage(this.Page,"输入的角色权限已经存在,请修改在保存!");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"增加角色权限信息失败!");
				}
			}
			else if(Lab_DisplayType.Text == "2")
			{
				// Both the original form name and role code from the labels identify the record
				// being updated.
				pResult = PdmClass.ModRolePdm(dRolePdmList,Lab_FormName.Text,Lab_RoleCode.Text);
				if(pResult == 1)
				{
					FunClass.OpenPage(this.Page,"QueryRolePopedom.aspx?pID=" + Tb_RoleCode.Text + "&pDisplayType=1");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"修改角色权限信息失败!");
				}
			}
		}
	}
}
