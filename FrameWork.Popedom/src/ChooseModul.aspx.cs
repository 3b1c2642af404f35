/*
 * Shows the distinct module names of Pdm_PopedomList in a paged grid and returns the one picked to
 * the opener through an emitted confirmSelect script. Page_Load counts with count(distinct
 * ModulName), so the total matches the grouped rows the grid pages through. The paging handler
 * reuses that count and only changes the page index.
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
	/// ChooseModul 的摘要说明。
	/// </summary>
    public partial class ChooseModul : ChoosePageClass.ChoosePage
	{
		protected NormeZa.Web.Pagination.GcPagination Gpn_Modul;

		//取得代码参照信息
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{				
				//取得模块数目
				Gpn_Modul.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue("select count(distinct ModulName) as Total from Pdm_PopedomList"));
				DataSetBind();
			}
		}

		//datagrid数据绑定事件
		private void DataSetBind()
		{
			// Selects only ModulName, with no filter, and groups by it, giving one row per module
			// name.
			PdmClass.GetPagination(Gcg_Modul,"Pdm_PopedomList",Gpn_Modul.PageSize,Gpn_Modul.CurrentPageIndex,"FormName","Asc","ModulName",""," group by ModulName");
			Gpn_Modul.CustomInfoText = "记录总数：<font color=\"blue\"><b>"+Gpn_Modul.RecordCount.ToString()+"</b></font>";
			Gpn_Modul.CustomInfoText += " 总页数：<font color=\"blue\"><b>"+Gpn_Modul.PageCount.ToString()+"</b></font>";
			Gpn_Modul.CustomInfoText += " 当前页：<font color=\"red\"><b>"+Gpn_Modul.CurrentPageIndex.ToString()+"</b></font>";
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
			this.Gpn_Modul.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_Modul_PageChanged);

		}
		#endregion


		//确定选择
		protected void Btn_OK_Click(object sender, System.EventArgs e)
		{
			//控制处理
			//判断是否有值返回
			string sTemp = FunClass.GetRadioLYDBGrid(Gcg_Modul,"1");
			
			//返回为书空
			Lab_OK.Text = "<script>confirmSelect('" + sTemp + "');</script>";
		}

		// 定义翻页响应事件
		private void Gpn_Modul_PageChanged(Object src, NormeZa.Web.Pagination.PageChangedEventArgs e) 
		{
			// Rebinds with the new index; the distinct count set on the first load still drives
			// the info text.
			Gpn_Modul.CurrentPageIndex = e.NewPageIndex;			
			DataSetBind();
		}
	}
}
