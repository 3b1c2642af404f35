/*
 * Lists Pdm_MenuTree rows in a paged grid ordered by MenuID and sends the user to MenusEdit.aspx
 * to add or edit. BuildSQL turns the chosen column, comparison and text into the WHERE condition.
 * That same condition is used by the count query that sets Gpn_Menu.RecordCount and by
 * DataSetBind, so the two agree. The count is refreshed on first load and on each search; page
 * changes only rebind with the stored count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GcPopedom;

namespace FrameWork.Popedom
{
	public class QueryMenus : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.DropDownList Dd_QueryIf;
		protected System.Web.UI.WebControls.DropDownList Db_QueryType;
		protected System.Web.UI.WebControls.TextBox Tb_Query;
		protected System.Web.UI.WebControls.Button Btn_Quy;
		protected System.Web.UI.WebControls.Button Btn_Add;
		protected System.Web.UI.WebControls.Button Btn_Del;
		protected System.Web.UI.WebControls.Button Btn_Mod;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Menu;
		protected NormeZa.Web.Pagination.GcPagination Gpn_Menu;
		#region 页面加载
		protected void Page_Load(object sender, System.EventArgs e)
		{
            // The permission check runs on every request with this page's path and the session
            // UserID; a session without UserID throws before binding.
            PdmClass.PageLoadPopedom(Page.Controls, "../Popedom/QueryMenus.aspx", Session["UserID"].ToString());
			if (!IsPostBack)
			{				
				Btn_Del.Attributes.Add("onclick","return confirm('你确定要删除所选择的菜单吗?');");
				Gpn_Menu.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_MenuTree where "+BuildSQL()));
                DataSetBind();
			}
		}
		#endregion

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
			Gpn_Menu.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(Gpn_Menu_PageChanged);
		}
		#endregion
        //组织查询条件 在页面看到的内容
		private string BuildSQL()
		{
			// Starts as a single space; only the = and like choices replace it.
			string strSQL=" ";
			switch (Db_QueryType.SelectedValue)
			{
				case "=":
                    strSQL = QuoteColumnName(Dd_QueryIf.SelectedValue) + "='" + Tb_Query.Text.Replace("'", "''") + "'";
					break;
				case "like":
                    // like wraps the text in % for a contains match, e.g. abc gives [col]
                    // like('%abc%'); quotes in the text are doubled first.
                    strSQL = QuoteColumnName(Dd_QueryIf.SelectedValue) + " like('%" + Tb_Query.Text.Replace("'", "''") + "%')";
                    break;
			}
			return strSQL;
		}
        //列名加方括号
        private static string QuoteColumnName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
        //数据绑定
		private void DataSetBind()
		{
			// Passes the pager's size and current index with the BuildSQL condition, so a changed
			// filter applies to every page fetched.
			PdmClass.GetPagination(Gcg_Menu, "Pdm_MenuTree",Gpn_Menu.PageSize, Gpn_Menu.CurrentPageIndex,"MenuID","Asc","*",BuildSQL()," order by MenuID");
			Gpn_Menu.CustomInfoText="记录总数：<font color=\"blue\"><b>"+Gpn_Menu.RecordCount.ToString()+"</b></font>";
			Gpn_Menu.CustomInfoText+=" 总页数：<font color=\"blue\"><b>"+Gpn_Menu.PageCount.ToString()+"</b></font>";
			Gpn_Menu.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+Gpn_Menu.CurrentPageIndex.ToString()+"</b></font>";
		}
        //查询菜单数据
		protected void Btn_Quy_Click(object sender, System.EventArgs e)
		{
			Gpn_Menu.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_MenuTree where "+BuildSQL()));
			DataSetBind();
		}

        //删除菜单
		protected void Btn_Del_Click(object sender, System.EventArgs e)
		{	string pIDValue;
			pIDValue=FunClass.GetRadioLYDBGrid(Gcg_Menu,"1");
			if (pIDValue.Trim()=="") 
			{
				FunClass.ShowMessage(Page,"没有选择要删除的菜单!");
				return;
			}
			// 1 means deleted, 0 failed, and 2 means the menu has children; any other value shows
			// no message, and the grid is rebound either way.
			int intRet= PdmClass.DelMenusInfo(pIDValue);
			if ( intRet == 1)
			{
                FunClass.ShowMessage(Page, "删除菜单成功!");
			}
			else if ( intRet == 0)
			{
                FunClass.ShowMessage(Page, "删除菜单失败!");
			}
            else if (intRet == 2)
            {
                FunClass.ShowMessage(Page, "此菜单下有子菜单,不能删除此菜单!");
            }			
			DataSetBind();
		}
        //增加菜单
		protected void Btn_Add_Click(object sender, System.EventArgs e)
		{
            // pMenuID 0 with mode 1 opens the editor blank for a new menu.
            FunClass.OpenPage(Page, "MenusEdit.aspx?pMenuID=0&pDisplayType=1");
		}
		//修改菜单
		protected void Btn_Mod_Click(object sender, System.EventArgs e)
		{	
			string pID;
			pID=FunClass.GetRadioLYDBGrid(Gcg_Menu,"1");
			if (pID.Trim()=="") 
			{
                FunClass.ShowMessage(Page,"没有选择要修改的菜单!");
				return;
			}
			// Mode 2 tells MenusEdit to load this ID and lock it.
			string url="MenusEdit.aspx?pMenuID="+pID+"&pDisplayType=2";
            FunClass.OpenPage(Page, url);
		}
		//翻页
		private void Gpn_Menu_PageChanged(Object src, NormeZa.Web.Pagination.PageChangedEventArgs e) 
		{
			// Only the index changes; RecordCount keeps the value from the last count query.
			Gpn_Menu.CurrentPageIndex = e.NewPageIndex;
            DataSetBind();
		}
	}
}
