/*
 * Lets a user pick one screen from Pdm_PopedomList and hands the choice back to the opener page
 * through an emitted script. A module dropdown and a field/operator/text query narrow the rows,
 * and a paged grid shows them. Page_Load and Btn_Quy_Click both count the matching rows first and
 * then call FormDataBind. Those calls and the paging handler all take their filter from BuildSQL,
 * so the count and the grid see the same condition.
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

namespace FrameWork.Popedom
{
	/// <summary>
	/// ChooseForm 的摘要说明。
	/// </summary>
    public partial class ChooseForm : ChoosePageClass.ChoosePage
	{
		/// <summary>
		/// BuildSQL reads the column to search from this dropdown and the comparison, = or like,
		/// from Db_QueryType.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList Dd_QueryIf;
		protected System.Web.UI.WebControls.DropDownList Db_QueryType;
		protected System.Web.UI.WebControls.Button Btn_Quy;
		
		//取得代码参照信息
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
			    //初始化模块的数据
                Dd_Modul.DataTextField = "ModulName";
                Dd_Modul.DataValueField = "ModulName";
                // Grouping by ModulName yields one row per module, so each name appears once in
                // the dropdown.
                Dd_Modul.DataSource = PdmClass.GetQueryDataSet("select ModulName from Pdm_PopedomList group by ModulName ");
				Dd_Modul.DataBind();
				//取得屏幕数目
				Gpn_Form.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_PopedomList where "+BuildSQL()));
				// RecordCount must be set before this call, since FormDataBind writes it into the
				// pager's info text.
				FormDataBind();
			}
		}

		//datagrid数据绑定事件
		private void FormDataBind()
		{
			// Fetches only the current page of Pdm_PopedomList rows, keyed and ordered by ID
			// ascending, with BuildSQL as the filter.
			PdmClass.GetPagination(Gcg_Form,"Pdm_PopedomList",Gpn_Form.PageSize,Gpn_Form.CurrentPageIndex,"ID","Asc","*",BuildSQL()," order by ID");
			Gpn_Form.CustomInfoText = "记录总数：<font color=\"blue\"><b>"+Gpn_Form.RecordCount.ToString()+"</b></font>";
			Gpn_Form.CustomInfoText += " 总页数：<font color=\"blue\"><b>"+Gpn_Form.PageCount.ToString()+"</b></font>";
			Gpn_Form.CustomInfoText += " 当前页：<font color=\"red\"><b>"+Gpn_Form.CurrentPageIndex.ToString()+"</b></font>";
		}

		//构建SQL语句
		private string BuildSQL()
		{
			string sTestSQL = "";
			// Example: field FormName, operator like and text O'K give FormName like('%O''K%').
			// Doubling the quote keeps the typed text inside the literal. Both callers place the
			// result after where.
			switch(Db_QueryType.SelectedValue)
			{
				case "=":
					sTestSQL = Dd_QueryIf.SelectedValue + "='" + Tb_Query.Text.Replace("'","''") + "'";
					break;
				case "like":					
					sTestSQL = Dd_QueryIf.SelectedValue + " like('%" + Tb_Query.Text.Replace("'","''") + "%')";
					break;
			}
			//模块不为空
			if(Dd_Modul.SelectedValue != "")
				sTestSQL += " and ModulName='" + Dd_Modul.SelectedValue.Replace("'","''") + "'";
			return sTestSQL;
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
			this.Gpn_Form.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_Form_PageChanged);

		}
		#endregion

		// 定义翻页响应事件
		private void Gpn_Form_PageChanged(Object src, NormeZa.Web.Pagination.PageChangedEventArgs e) 
		{
			// The row count from the last query is kept; only the page index changes before the
			// rebind.
			Gpn_Form.CurrentPageIndex = e.NewPageIndex;			
			FormDataBind();
		}
		//查询
		protected void Btn_Quy_Click(object sender, System.EventArgs e)
		{
			//取得屏幕数目
			Gpn_Form.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_PopedomList where "+BuildSQL()));
			FormDataBind();
		}
		//确定选择
		protected void Btn_OK_Click(object sender, System.EventArgs e)
		{
			//控制处理
			string pFormName = "";
			string pFormCaption = "";
			//判断是否有值返回
			string sTemp = FunClass.GetRadioLYDBGrid(Gcg_Form,"1|2");
			if(sTemp.Trim() != "")
			{
				string[] sTemparr = sTemp.Split('|');
				pFormName = sTemparr[0].ToString();
				pFormCaption = sTemparr[1].ToString();
			}
			// Example: name Main.aspx and caption Home give Main.aspx,Home. If either part is
			// blank, the reply is a lone comma.
			string pReturn = "";
			if(pFormName.Trim() == "" || pFormCaption.Trim() == "")
				pReturn = ",";
			else
				pReturn = pFormName + "," + pFormCaption;
			//返回为书空
			Lab_OK.Text = "<script>confirmSelect('" + pReturn + "');</script>";
		}
	}
}
