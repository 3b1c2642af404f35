/*
 * Pops up a pageable grid of Pdm_RoleList rows so one role can be picked. The first request counts
 * the rows and binds page one, and pager clicks rebind. The OK button writes a script that calls
 * confirmSelect with "code,name".
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChoosePageClass;
using GcPopedom;
using NormeZa.Web.ChooseDbGrid;
using NormeZa.Web.Pagination;

namespace FrameWork.Popedom
{
	/// <summary>
	/// ChooseRole 的摘要说明。
	/// </summary>
	public class ChooseRole : ChoosePage, System.Web.SessionState.IRequiresSessionState
	{
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Role;
		protected NormeZa.Web.Pagination.GcPagination Gpn_Role;
		protected System.Web.UI.WebControls.Button Btn_OK;
		protected System.Web.UI.WebControls.Label Lab_OK;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// RecordCount is set before DataSetBind because the info text built there reads it
				// and the page count.
				Gpn_Role.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_RoleList"));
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Gpn_Role.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_Role_PageChanged);
		}
		#endregion

		private void DataSetBind()
		{
			// Fills the grid with one page of Pdm_RoleList ordered by RoleCode, using the pager's
			// size and index; the empty condition argument leaves every role in the paging.
			PdmClass.GetPagination(Gcg_Role,"Pdm_RoleList",Gpn_Role.PageSize,Gpn_Role.CurrentPageIndex,"RoleCode","Asc","*","" ," order by RoleCode");
			Gpn_Role.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_Role.RecordCount.ToString() + "</b></font>";
			Gpn_Role.CustomInfoText = Gpn_Role.CustomInfoText + " 总页数：<font color=\"blue\"><b>" + Gpn_Role.PageCount.ToString() + "</b></font>";
			Gpn_Role.CustomInfoText = Gpn_Role.CustomInfoText + " 当前页：<font color=\"red\"><b>" + Gpn_Role.CurrentPageIndex.ToString() + "</b></font>";
		}
		
		private void Gpn_Role_PageChanged(object src, PageChangedEventArgs e) 
		{
			Gpn_Role.CurrentPageIndex = e.NewPageIndex;
			DataSetBind();
		}

		protected void Btn_OK_Click(object sender, System.EventArgs e)
		{
			string pRoleCode,pRoleName;
			string [] pAry;
			string pRadioResult = "";
			pRoleCode = "";
			pRoleName = "";
			// Reads columns 1 and 2 of the checked row as one '|'-joined string, e.g. "R01|Admin",
			// which is then split back into code and name.
			pRadioResult = FunClass.GetRadioLYDBGrid(this.Gcg_Role,"1|2");
			if(pRadioResult.Trim() != "")
			{
				pAry = pRadioResult.Split('|');
				pRoleCode = pAry[0].ToString();
				pRoleName = pAry[1].ToString();
			}
			// With no selection the result is a lone comma, so the client still receives two empty
			// fields; otherwise "R01|Admin" becomes "R01,Admin".
			if(pRoleCode.Trim() == "")
			{
				pRadioResult = ",";
			}
			else
			{
				pRadioResult = pRoleCode + "," + pRoleName;
			}
			Lab_OK.Text = "<script>confirmSelect('" + pRadioResult + "');</script>";
		}

		protected new System.Web.Profile.DefaultProfile Profile
		{
			get{ return (System.Web.Profile.DefaultProfile)this.Context.Profile;}
		}
		protected new ASP.global_asax ApplicationInstance
		{
			get{ return (ASP.global_asax)this.Context.ApplicationInstance;}
		}
	}
}
