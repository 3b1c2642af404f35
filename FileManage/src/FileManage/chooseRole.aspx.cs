/*
 * Shows a paged list of roles and sends the chosen one back through a script. The total count is
 * read only on the first load. DataSetBind fills the grid for the current page through
 * PdmClass.GetPagination and writes the count and page info. Each page change sets the new index
 * and rebinds. Btn_OK_Click joins the checked role codes, appends "|" and the role name, and emits
 * confirmSelect.
 */
namespace FileManage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MiddleClass.DBFunction;

	/// <summary>
	/// ChooseRole 的摘要说明。
	/// </summary>
	public class ChooseRole : ChoosePageClass.ChoosePage
	{
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Role;
		protected NormeZa.Web.Pagination.GcPagination Gpn_Role;
		protected System.Web.UI.WebControls.Button Btn_OK;
		protected System.Web.UI.WebControls.Label Lab_OK;
		DBFunctionClass DBFunClass = new DBFunctionClass() ;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				//在此处放置用户代码以初始化页面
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Gpn_Role.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_Role_PageChanged);

		}
		#endregion

		/// <summary>
		/// 角色资料绑定
		/// </summary>
		private void DataSetBind()
		{
			// Requests one page of Pdm_RoleList with every column and no filter, keyed and sorted
			// ascending by RoleCode.
			PdmClass.GetPagination(Gcg_Role, "Pdm_RoleList", Gpn_Role.PageSize, Gpn_Role.CurrentPageIndex, "RoleCode", "Asc", "*", "", " order by RoleCode");
			Gpn_Role.CustomInfoText    = "记录总数：<font color=\"blue\"><b>"+Gpn_Role.RecordCount.ToString()+"</b></font>";
			Gpn_Role.CustomInfoText   += " 总页数：<font color=\"blue\"><b>"+Gpn_Role.PageCount.ToString()+"</b></font>";
			Gpn_Role.CustomInfoText   += " 当前页：<font color=\"red\"><b>"+Gpn_Role.CurrentPageIndex.ToString()+"</b></font>";
		}

		private void Gpn_Role_PageChanged(object src, NormeZa.Web.Pagination.PageChangedEventArgs e)
		{
			// The index must be set before rebinding, because DataSetBind reads CurrentPageIndex.
			Gpn_Role.CurrentPageIndex = e.NewPageIndex;
			DataSetBind();
		}

		protected void Btn_OK_Click(object sender, System.EventArgs e)
		{
            // Collects grid column 1 of the checked rows, joined by commas: R01 and R02 give
            // "R01,R02".
            string SysID=FunClass.GetCheckLYDBGrid(Gcg_Role,1,",");
            // The whole joined string goes to GetRoleName, giving "codes|name", such as
            // "R01|Admin".
            SysID = SysID + "|" + DBFunClass.GetRoleName(SysID);
            Lab_OK.Text = "<script>confirmSelect('"+SysID+ "');</script>";
		}
	}
}
