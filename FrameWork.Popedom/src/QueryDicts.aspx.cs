/*
 * Lists Base_Dictionary entries in a paged grid, filtered by a chosen column, match type and text,
 * and optionally narrowed to one dictionary name taken from the query string. BuildSQL produces
 * the WHERE body used both by the record count and by the page fetch, so the pager totals and the
 * rows shown depend on the same filter. The count is recomputed on first load and on search, while
 * page changes only refetch rows. Add and modify open DictsEdit.aspx, and delete calls PdmClass
 * and then rebinds the grid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace FrameWork.Popedom
{
	/// <summary>
	/// 数据字典处理
	/// </summary>
	public class QueryDicts : BasePageClass.BasePage
	{
		/// <summary>
		/// Holds the dictionary name that scopes every query; when it is empty, BuildSQL adds no
		/// DictName condition.
		/// </summary>
		protected System.Web.UI.WebControls.Label Lab_IDValue;
		protected System.Web.UI.WebControls.DropDownList Dd_QueryIf;
		protected System.Web.UI.WebControls.DropDownList Db_QueryType;
		protected System.Web.UI.WebControls.TextBox Tb_Query;
		protected System.Web.UI.WebControls.Button Btn_Quy;
		protected System.Web.UI.WebControls.Button Btn_Add;
		protected System.Web.UI.WebControls.Button Btn_Del;
		protected System.Web.UI.WebControls.Button Btn_Mod;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Dict;
		protected NormeZa.Web.Pagination.GcPagination Gpn_Dict;

		protected void Page_Load(object sender, EventArgs e)
		{
			PdmClass.PageLoadPopedom(this.Page.Controls,"../Popedom/QueryDicts.aspx",this.Session["UserID"].ToString());
			if(!IsPostBack)
			{
				// A missing pID becomes "0". Without pType, pID is treated as a DictClass ID and
				// looked up to a name. With pType, pID itself is shown as the name, HTML-encoded.
				string IDValue=(Request.QueryString["pID"]==null)?"0":Request.QueryString["pID"].ToString();
				if(Request.QueryString["pType"]==null)
				{
					this.Lab_IDValue.Text=PdmClass.GetCodeToName("DictName","select * from Base_DictClass where DictID='"+SqlText(IDValue)+"'");
					// GetCodeToName signals a failed lookup with the text ErrorInf; clearing the
					// label makes every later filter skip DictName.
					if(this.Lab_IDValue.Text=="ErrorInf")
					{
						this.Lab_IDValue.Text="";
					}
				}
				else
				{
					this.Lab_IDValue.Text=HttpUtility.HtmlEncode(IDValue);
				}
				this.Btn_Del.Attributes.Add("onclick","return confirm('你确定要删除所选择的字典数据吗?');");
				// The count and DataSetBind share BuildSQL, so RecordCount matches the rows the
				// grid pages through, and the info text shows this count.
				this.Gpn_Dict.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Base_Dictionary where "+this.BuildSQL())); 
				this.DataSetBind();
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
			this.Gpn_Dict.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_Dict_PageChanged);

		}
		#endregion
		/// <summary>
		/// Doubles single quotes so a value stays inside a quoted SQL literal: O'Neil becomes
		/// O''Neil. Null yields an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return (value==null)?"":value.Replace("'","''");
		}
		/// <summary>
		/// Returns a WHERE body without the WHERE keyword. Dd_QueryIf supplies the column name as
		/// given, and Tb_Query supplies the escaped value. A match type other than = or like leaves
		/// the result empty.
		/// </summary>
		private string BuildSQL()
		{
			string SQLString="";
			switch (this.Db_QueryType.SelectedValue)
			{
				case "=":				//精确匹配
					if(this.Lab_IDValue.Text=="")
					{
						SQLString=this.Dd_QueryIf.SelectedValue+"='"+SqlText(this.Tb_Query.Text)+"'";
					}
					else
					{
						SQLString=" DictName='"+SqlText(this.Lab_IDValue.Text)+"' and "+this.Dd_QueryIf.SelectedValue+"='"+SqlText(this.Tb_Query.Text)+"'";
					}
					break;
				// Example: with column DictCode, text ab and label Sex, this yields "
				// DictName='Sex' and DictCode like('%ab%')".
				case "like":			//模糊匹配
					if(this.Lab_IDValue.Text=="")
					{
						SQLString=this.Dd_QueryIf.SelectedValue+" like('%"+SqlText(this.Tb_Query.Text)+"%')";
					}
					else
					{
						SQLString=" DictName='"+SqlText(this.Lab_IDValue.Text)+"' and "+this.Dd_QueryIf.SelectedValue+" like('%"+SqlText(this.Tb_Query.Text)+"%')";
					}
					break;
			}
			return (SQLString);
		}
		private void DataSetBind()
		{
			// Fetches one page of Base_Dictionary rows ordered by ID ascending, using the pager's
			// size and current index. It then writes total records, total pages and the current
			// page into the pager text, reading the last stored RecordCount.
			PdmClass.GetPagination(this.Gcg_Dict,"Base_Dictionary",this.Gpn_Dict.PageSize,this.Gpn_Dict.CurrentPageIndex,"ID","Asc","*",this.BuildSQL()," order by ID");
			this.Gpn_Dict.CustomInfoText="记录总数：<font color=\"blue\"><b>"+this.Gpn_Dict.RecordCount.ToString()+"</b></font>";
			this.Gpn_Dict.CustomInfoText+=" 总页数：<font color=\"blue\"><b>"+this.Gpn_Dict.PageCount.ToString()+"</b></font>";
			this.Gpn_Dict.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+this.Gpn_Dict.CurrentPageIndex.ToString()+"</b></font>";
		}
		/// <summary>
		/// Paging keeps the existing RecordCount and only refetches rows for the new index.
		/// </summary>
		private void Gpn_Dict_PageChanged(object src,NormeZa.Web.Pagination.PageChangedEventArgs e)
		{
			this.Gpn_Dict.CurrentPageIndex=e.NewPageIndex;
			this.DataSetBind();
		}
		/// <summary>
		/// Search recounts with the current filter before rebinding, because a new filter can
		/// change the total.
		/// </summary>
		protected void Btn_Quy_Click(object sender, EventArgs e)
		{
			this.Gpn_Dict.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Base_Dictionary where "+this.BuildSQL())); 
			this.DataSetBind();
		}
		protected void Btn_Add_Click(object sender, EventArgs e)
		{
			// Add does nothing unless a dictionary name is shown. It passes pCode=0 and
			// pDisplayType=1, whereas modify passes the selected code and pDisplayType=2.
			if(this.Lab_IDValue.Text!="")
			{
				FunClass.OpenPage(this.Page,"DictsEdit.aspx?pCode=0&pDictName="+this.Lab_IDValue.Text+"&pDisplayType=1");
			}
		}

		protected void Btn_Del_Click(object sender, EventArgs e)
		{
			// The selected row comes back as '|'-joined parts, or an empty string when nothing is
			// chosen. As the modify URL shows, part 0 is the dictionary name and part 1 the code.
			string valueString=FunClass.GetRadioLYDBGrid(this.Gcg_Dict,"1|2|4");
			if(valueString.Trim()=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要删除的数据字典数据!");
				return;
			}
			string[] TempString=valueString.Split('|');
			// DelDictInfo takes the code first and the name second, the reverse of the split
			// order.
			int R=PdmClass.DelDictInfo(TempString[1].ToString(),TempString[0].ToString());
			// A result of 1 shows success, 0 shows failure and 2 shows the entry cannot be
			// deleted; any other value shows no message. The grid is rebound in every case.
			if(R==1)
			{
				FunClass.ShowMessage(this.Page,"删除数据字典数据成功!");
			}
			else if(R==0)
			{
				FunClass.ShowMessage(this.Page,"删除数据字典数据失败!");
			}
			else if(R==2)
			{
				FunClass.ShowMessage(this.Page,"不能删除的此数据字典数据!");
			}
			this.DataSetBind();
		}

		protected void Btn_Mod_Click(object sender, EventArgs e)
		{
			string valueString=FunClass.GetRadioLYDBGrid(this.Gcg_Dict,"1|2|4");
			if(valueString.Trim()=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要修改的数据字典数据!");
				return;
			}
			string[] TempString=valueString.Split('|');
			// When part 2 equals 2, the entry is marked as not modifiable, so the editor is not
			// opened.
			if(TempString[2].ToString()=="2")
			{
				FunClass.ShowMessage(this.Page,"不能修改的此数据字典数据!");
				return;
			}
			FunClass.OpenPage(this.Page,"DictsEdit.aspx?pCode="+TempString[1].ToString()+"&pDictName="+TempString[0].ToString()+"&pDisplayType=2");
		}
	}
}
