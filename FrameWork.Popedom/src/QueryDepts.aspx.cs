/*
 * Lists departments in a paged grid and launches the add, edit and delete actions. The grid reads
 * a self-join of Base_Department that adds each row's parent name. It is filtered by the WHERE
 * text BuildSQL assembles from the query controls and, when pID is not 0, by a DeptID prefix.
 * Gpn_Dept.RecordCount must be set from a count over the same join and filter before DataSetBind;
 * this is done on first load and on each search, and paging reuses the stored count. Add and edit
 * open DeptsEdit.aspx with pDisplayType 1 or 2.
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
	public class QueryDepts : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.Label Lab_IDValue;
		protected System.Web.UI.WebControls.DropDownList Dd_QueryIf;
		protected System.Web.UI.WebControls.DropDownList Db_QueryType;
		protected System.Web.UI.WebControls.TextBox Tb_Query;
		protected System.Web.UI.WebControls.Button Btn_Quy;
		protected System.Web.UI.WebControls.Button Btn_Add;
		protected System.Web.UI.WebControls.Button Btn_Del;
		protected System.Web.UI.WebControls.Button Btn_Mod;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Dept;
		protected NormeZa.Web.Pagination.GcPagination Gpn_Dept;

		#region  页面加载
		protected void Page_Load(object sender, System.EventArgs e)
		{
            // Runs on every request, postbacks included, passing this page's path and the session
            // UserID; a session without UserID throws here before anything is bound.
            PdmClass.PageLoadPopedom(Page.Controls, "../Popedom/QueryDepts.aspx", Session["UserID"].ToString());
			if (!IsPostBack)
			{
                // Department ID whose subtree is listed; 0 means the whole table.
                Lab_IDValue.Text=(Request.QueryString["pID"]==null?"0":Request.QueryString["pID"].ToString());
				Btn_Del.Attributes.Add("onclick","return confirm('你确定要删除所选择的部门信息吗?');");
				Gpn_Dept.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from (select dt.*,isnull(pdt.DeptName,'无上级部门') as ParentName from Base_Department dt left join Base_Department pdt on dt.ParentID=pdt.DeptID )a where "+BuildSQL()));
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
		{   //翻页
			Gpn_Dept.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(Gpn_Dept_PageChanged);
		}
		#endregion
		//编辑查询语句
		private string BuildSQL()
		{
			string strSQL="";
			// Only the = and like choices produce a condition; for any other value strSQL stays
			// empty.
			switch (Db_QueryType.SelectedValue)
			{
				case "=":
                    if (Lab_IDValue.Text == "0")
                    {
                        // Quotes in the typed text are doubled so it stays one SQL string literal,
                        // e.g. O'Neil becomes 'O''Neil'.
                        strSQL = QuoteColumnName(Dd_QueryIf.SelectedValue) + "='" + Tb_Query.Text.Replace("'", "''") + "'";
                    }
                    else
                    {
                        // The prefix match on DeptID limits results to the chosen department and
                        // its children, e.g. pID 01 gives DeptID like'01%'.
                        strSQL = " DeptID like'" + Lab_IDValue.Text.Replace("'", "''") + "%' and " + QuoteColumnName(Dd_QueryIf.SelectedValue) + "='" + Tb_Query.Text.Replace("'", "''") + "'";
                    }
					break;
				case "like":
                    if (Lab_IDValue.Text == "0")
                    {
                        strSQL = QuoteColumnName(Dd_QueryIf.SelectedValue) + " like('%" + Tb_Query.Text.Replace("'", "''") + "%')";
                    }
                    else
                    {
                        strSQL = " DeptID like'" + Lab_IDValue.Text.Replace("'", "''") + "%' and " + QuoteColumnName(Dd_QueryIf.SelectedValue) + " like('%" + Tb_Query.Text.Replace("'", "''") + "%')";
                    }
					break;
			}
			return strSQL;
		}
		//列名加方括号
		private static string QuoteColumnName(string name)
		{
			// Brackets make the selected column name an identifier, with any ] doubled: a]b
			// becomes [a]]b].
			return "[" + name.Replace("]", "]]") + "]";
		}
		//数据绑定
		private void DataSetBind()
		{
			PdmClass.GetViewPagination(Gcg_Dept,"select dt.*,isnull(pdt.DeptName,'无上级部门') as ParentName from Base_Department dt left join Base_Department pdt on dt.ParentID=pdt.DeptID ",Gpn_Dept.PageSize, Gpn_Dept.CurrentPageIndex,"DeptID","Asc","*",BuildSQL()," order by DeptID");
			// These totals come from RecordCount as set by the last count query, so that count
			// must be current before binding.
			Gpn_Dept.CustomInfoText="记录总数：<font color=\"blue\"><b>"+Gpn_Dept.RecordCount.ToString()+"</b></font>";
			Gpn_Dept.CustomInfoText+=" 总页数：<font color=\"blue\"><b>"+Gpn_Dept.PageCount.ToString()+"</b></font>";
			Gpn_Dept.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+Gpn_Dept.CurrentPageIndex.ToString()+"</b></font>";
		}
		//翻页
		private void Gpn_Dept_PageChanged(Object src, NormeZa.Web.Pagination.PageChangedEventArgs e) 
		{
			Gpn_Dept.CurrentPageIndex = e.NewPageIndex;
			DataSetBind();
		}
		//数据查询
		protected void Btn_Quy_Click(object sender, System.EventArgs e)
		{
			//得到数据记录
			Gpn_Dept.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from (select dt.*,isnull(pdt.DeptName,'无上级部门') as ParentName from Base_Department dt left join Base_Department pdt on dt.ParentID=pdt.DeptID )a where "+BuildSQL()));
			DataSetBind();
		}
        //增加数据
		protected void Btn_Add_Click(object sender, System.EventArgs e)
		{
            if (Lab_IDValue.Text == "0")
            {
                // At the root, a DeptID 01 row count of 1 means the top-level enterprise record
                // already exists, so only child departments may be added.
                if (PdmClass.GetQueryValue("select count(1) as CountNum from Base_Department where DeptID='01'") == "1")
                {
                    FunClass.ShowMessage(Page, "企业信息已经设置了,请你增加企业部门信息!");
                    return;
                }
            }
            // Each level adds two characters to the ID, so a 10-character ID is the fifth level:
            // 0102 (length 4) may get children, while 0102030405 may not.
            if (Lab_IDValue.Text.Length < 10)//定义五层 2*5
            {
                FunClass.OpenPage(Page, "DeptsEdit.aspx?pDeptID=" + Lab_IDValue.Text + "&pDisplayType=1");
            }
            else
            {
                FunClass.ShowMessage(Page, "系统部门层数不能操作5层!");
            }			
		}
		//删除数据
		protected void Btn_Del_Click(object sender, System.EventArgs e)
		{	string pIDValue;
			pIDValue=FunClass.GetRadioLYDBGrid(Gcg_Dept,"1");
			if (pIDValue.Trim()=="") 
			{
				FunClass.ShowMessage(Page,"没有选择要删除的部门信息!");
				return;
			}
			// 1 is success, 2 means the department is in use or has children, and other values are
			// failures; the grid is rebound in every case.
			int intRet= PdmClass.DelDeptInfo(pIDValue);
			if ( intRet == 1)
			{
                FunClass.ShowMessage(Page, "删除部门信息成功!");
			}
            else if (intRet == 2)
            {
                FunClass.ShowMessage(Page, "此部门信息已经被使用或者有子部门,不能删除!");
            }
			else
			{
                FunClass.ShowMessage(Page, "删除部门信息失败!");
			}
			DataSetBind();
		}
        //修改数据
		protected void Btn_Mod_Click(object sender, System.EventArgs e)
		{	
			string pID;
			pID=FunClass.GetRadioLYDBGrid(Gcg_Dept,"1");
			if (pID.Trim()=="") 
			{
				FunClass.ShowMessage(Page,"没有选择要修改的部门信息!");
				return;
			}
			string url="DeptsEdit.aspx?pDeptID="+pID+"&pDisplayType=2";
            FunClass.OpenPage(Page, url);
		}		
	}
}
