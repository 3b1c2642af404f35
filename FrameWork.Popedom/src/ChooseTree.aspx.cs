/*
 * Pops up a searchable, pageable list of Pdm_MenuTree nodes for picking one node. BuildSQL turns
 * the chosen column, operator and search text into a WHERE condition. The row count and the page
 * query both use that condition, so the totals match the rows shown. Searching recounts and
 * rebinds, while paging only rebinds.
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
	/// ChooseTree 的摘要说明。
	/// </summary>
	public class ChooseTree : ChoosePage, System.Web.SessionState.IRequiresSessionState
	{
		protected System.Web.UI.WebControls.DropDownList Dd_QueryIf;
		protected System.Web.UI.WebControls.DropDownList Db_QueryType;
		protected System.Web.UI.WebControls.TextBox Tb_Query;
		protected System.Web.UI.WebControls.Button Btn_Quy;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Tree;
		protected NormeZa.Web.Pagination.GcPagination Gpn_Tree;
		protected System.Web.UI.WebControls.Button Btn_OK;
		protected System.Web.UI.WebControls.Label Lab_OK;
		protected System.Web.UI.HtmlControls.HtmlForm ChooseForm;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				Gpn_Tree.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_MenuTree where " + BuildSQL()));
				TreeDataBind();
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
			this.Gpn_Tree.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_Tree_PageChanged);
		}
		#endregion

		/// <summary>
		/// Only the "=" and "like" operators produce a condition, each limited to rows with depth
		/// above '1'. Search text a'b has its quote doubled to a''b so it stays inside the string
		/// literal, and "like" wraps it as like('%a''b%').
		/// </summary>
		private string BuildSQL()
		{
			string pSQL = "";
			switch(Db_QueryType.SelectedValue)
			{
				case "=":
					pSQL = " depth>'1' and " + QuoteColumn(Dd_QueryIf.SelectedValue) + "='" + Tb_Query.Text.Replace("'","''") + "'";
					break;
				case "like":
					pSQL = " depth>'1' and " + QuoteColumn(Dd_QueryIf.SelectedValue) + " like('%" + Tb_Query.Text.Replace("'","''") + "%')";
					break;
			}			
			return pSQL;
		}

		/// <summary>
		/// Wraps the column name from the drop-down in square brackets and doubles any ']' inside,
		/// so "x]y" becomes [x]]y] and is read as one identifier.
		/// </summary>
		private string QuoteColumn(string pColumn)
		{
			return "[" + pColumn.Replace("]","]]") + "]";
		}

		private void TreeDataBind()
		{
			// The same BuildSQL condition goes into the page query as into the count, so
			// RecordCount and the paged rows agree.
			PdmClass.GetPagination(Gcg_Tree,"Pdm_MenuTree",Gpn_Tree.PageSize,Gpn_Tree.CurrentPageIndex,"MenuID","Asc","*",BuildSQL()," order by MenuID");
			Gpn_Tree.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_Tree.RecordCount.ToString() + "</b></font>";
			Gpn_Tree.CustomInfoText = Gpn_Tree.CustomInfoText + " 总页数：<font color=\"blue\"><b>" + Gpn_Tree.PageCount.ToString() + "</b></font>";
			Gpn_Tree.CustomInfoText = Gpn_Tree.CustomInfoText + " 当前页：<font color=\"red\"><b>" + Gpn_Tree.CurrentPageIndex.ToString() + "</b></font>";
		}
		
		private void Gpn_Tree_PageChanged(object src, PageChangedEventArgs e) 
		{
			Gpn_Tree.CurrentPageIndex = e.NewPageIndex;
			TreeDataBind();
		}

		protected void Btn_Quy_Click(object sender, System.EventArgs e)
		{
			// The count is redone here because the search criteria may have changed since the
			// first load.
			Gpn_Tree.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_MenuTree where " + BuildSQL()));
			TreeDataBind();
		}

		protected void Btn_OK_Click(object sender, System.EventArgs e)
		{
			string pMenuID,pNodeName,pDepth;
			string [] pAry;
			string pRadioResult = "";
			pMenuID = "";
			pNodeName = "";
			pDepth = "";
			//选项的值
			pRadioResult = FunClass.GetRadioLYDBGrid(this.Gcg_Tree,"1|2|3");
			if(pRadioResult.Trim() != "")
			{
				pAry = pRadioResult.Split('|');
				pMenuID = pAry[0].ToString();
				pNodeName = pAry[1].ToString();
				pDepth = pAry[2].ToString();
			}
			// All three parts must be non-empty; otherwise the client gets ",,", three empty
			// fields.
			if(pMenuID.Trim() != "" && pNodeName != "" && pDepth != "")
			{
				// Note the order: depth comes before the name, so "12|Users|2" becomes
				// "12,2,Users".
				pRadioResult = pMenuID + "," + pDepth + "," + pNodeName;
			}
			else
			{
				pRadioResult = ",,";
			}
			// JavaScriptStringEncode escapes quotes and backslashes so the value stays inside the
			// single-quoted script argument.
			Lab_OK.Text = "<script>confirmSelect('" + HttpUtility.JavaScriptStringEncode(pRadioResult) + "');</script>";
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
