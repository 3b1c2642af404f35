/*
 * Lets a user pick a top-level menu (Depth='1') from Pdm_MenuTree in a paged grid and passes the
 * pick back to the opener through an emitted confirmSelect script. Page_Load counts the top-level
 * rows once and binds the first page. The paging handler only moves the page index and rebinds,
 * and Btn_OK_Click builds the four-part reply.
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
	/// ChooseMenu 的摘要说明。
	/// </summary>
    public partial class ChooseMenu : ChoosePageClass.ChoosePage
	{
		//取得代码参照信息
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{				
				//取得屏幕数目
				Gpn_Menu.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_MenuTree where Depth='1'"));
				DataSetBind();
			}
		}

		//datagrid数据绑定事件
		private void DataSetBind()
		{
			// Uses the same Depth='1' condition as the count in Page_Load, so the total in the
			// info text matches the rows being paged; MenuID orders them.
			PdmClass.GetPagination(Gcg_Menu,"Pdm_MenuTree",Gpn_Menu.PageSize,Gpn_Menu.CurrentPageIndex,"MenuID","Asc","*","Depth='1'"," order by MenuID");
			Gpn_Menu.CustomInfoText = "记录总数：<font color=\"blue\"><b>"+Gpn_Menu.RecordCount.ToString()+"</b></font>";
			Gpn_Menu.CustomInfoText += " 总页数：<font color=\"blue\"><b>"+Gpn_Menu.PageCount.ToString()+"</b></font>";
			Gpn_Menu.CustomInfoText += " 当前页：<font color=\"red\"><b>"+Gpn_Menu.CurrentPageIndex.ToString()+"</b></font>";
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
			this.Gpn_Menu.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_Menu_PageChanged);

		}
		#endregion

		//确定选择
		protected void Btn_OK_Click(object sender, System.EventArgs e)
		{
			//控制处理
			//判断是否有值返回
			string sTemp = FunClass.GetRadioLYDBGrid(Gcg_Menu,"1|2");
			string pMenuID = "";
			string pMenuName = "";
			if(sTemp.Trim() != "")
			{
				string[] sTemparr = sTemp.Split('|');
				pMenuID = sTemparr[0].ToString();
				pMenuName = sTemparr[1].ToString();
			}
			string pReturn = "";
			// With no row picked, the reply is the fixed four-part root entry. Otherwise it is the
			// id, the name, 2 and the value GetMenuID returns for that id, all joined by commas.
			if(pMenuID.Trim() == "")
				pReturn = "0,最高节点,1,000";
			else
				pReturn = pMenuID+","+pMenuName+",2,"+PdmClass.GetMenuID(pMenuID);
			//返回为书空
			Lab_OK.Text = "<script>confirmSelect('" + pReturn + "');</script>";
		}

		// 定义翻页响应事件
		private void Gpn_Menu_PageChanged(Object src, NormeZa.Web.Pagination.PageChangedEventArgs e) 
		{
			Gpn_Menu.CurrentPageIndex = e.NewPageIndex;			
			DataSetBind();
		}
	}
}
