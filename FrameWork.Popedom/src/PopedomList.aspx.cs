/*
 * Lists permission forms from Pdm_PopedomList, or shows one form together with its buttons,
 * depending on pDisplayType. pID is stored in Lab_IDValue, which keeps it across postbacks. In the
 * list mode ("0" or "9") pID is a module name, or "0" for all modules. It filters a paged grid
 * whose total count must be set on Gpn_Popedom before PopedomDataSetBind writes the pager text. In
 * the other mode pID is a form name: BtnBuildSQL selects its rows from vPdm_ActionList and the
 * form's details fill the text boxes. Add and edit actions open FormsEdit.aspx or ButtonsEdit.aspx
 * with a pDisplayType, and ButtonsEdit returns here with pDisplayType=1.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using GcPopedom;

namespace FrameWork.Popedom
{
	public class PopedomList : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.Label Lab_IDValue;
		private GcPopedom.PdmClassStructuralClass.PopedomListInf dPdmListInf = new GcPopedom.PdmClassStructuralClass.PopedomListInf();
		protected System.Web.UI.WebControls.DropDownList Dd_QueryIf;
		protected System.Web.UI.WebControls.DropDownList Db_QueryType;
		protected System.Web.UI.WebControls.TextBox Tb_Query;
		protected System.Web.UI.WebControls.Button Btn_Quy;
		protected System.Web.UI.WebControls.Button Btn_AddPdm;
		protected System.Web.UI.WebControls.Button Btn_DelPdm;
		protected System.Web.UI.WebControls.Button Btn_ModPdm;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Popedom;
		protected NormeZa.Web.Pagination.GcPagination Gpn_Popedom;
		protected System.Web.UI.WebControls.Panel Pnl_PdmList;
		protected System.Web.UI.WebControls.Button Btn_DelPdm1;
		protected System.Web.UI.WebControls.Button Btn_ModPdm1;
		protected System.Web.UI.WebControls.TextBox Tb_FormName;
		protected System.Web.UI.WebControls.TextBox Tb_FormCaption;
		protected System.Web.UI.WebControls.TextBox Tb_ModulName;
		protected System.Web.UI.WebControls.TextBox Tb_Remarks;
		protected System.Web.UI.WebControls.Button Btn_AddBtn;
		protected System.Web.UI.WebControls.Button Btn_delBtn;
		protected System.Web.UI.WebControls.Button Btn_ModBtn;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Btn;
		protected System.Web.UI.WebControls.Label Lab_Script;
		protected System.Web.UI.WebControls.Panel Pnl_BtnList;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included, and passes the page's controls, its path
			// and the session user id; if Session["UserID"] is absent, the ToString call throws.
			PdmClass.PageLoadPopedom(Page.Controls,"../Popedom/PopedomList.aspx",this.Session["UserID"].ToString());
			if(!IsPostBack)
			{
				Lab_IDValue.Text=Request.QueryString["pID"]==null?"0":Request.QueryString["pID"].ToString();
				string pDisplayType= Request.QueryString["pDisplayType"]==null?"0":Request.QueryString["pDisplayType"].ToString();
				if(pDisplayType=="0" || pDisplayType=="9")
				{
					Pnl_PdmList.Visible=true;
					Pnl_BtnList.Visible=false;
					// The record count is computed with the same filter as the grid, so the
					// pager's page count matches the rows bound next.
					Gpn_Popedom.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_PopedomList where "+BuildSQL(Lab_IDValue.Text) ));
					PopedomDataSetBind();
				}
				else
				{
					Pnl_PdmList.Visible=false;
					Pnl_BtnList.Visible=true;
					ButtonDataSetBind();
					// In button mode Lab_IDValue holds a form name, and that name drives both the
					// button grid and this detail lookup.
					dPdmListInf=PdmClass.GetPopedomListInfo(Lab_IDValue.Text);
					Tb_FormName.Text=dPdmListInf.pFormName;
					Tb_FormCaption.Text=dPdmListInf.pFormCaption;
					Tb_ModulName.Text=dPdmListInf.pModulName;
					Tb_Remarks.Text=dPdmListInf.pRemarks;
				}
				// Attributes of a WebControl are kept in view state, so the confirm prompts are
				// added only on the first load.
				Btn_DelPdm.Attributes.Add("onclick","return confirm('你确定要删除所选择的屏幕信息吗?');");
				Btn_DelPdm1.Attributes.Add("onclick","return confirm('你确定要删除所选择的屏幕信息吗?');");
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Gpn_Popedom.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_Popedom_PageChanged);
		}
		#endregion

		#region 基本自定义过程
		//构造屏幕sql语句
		private string BuildSQL(string pIDValue)
		{
			// Returns "" when Db_QueryType is neither "=" nor "like".
			string  Strsql="";
			// "0" means no module filter; for example, field FormName, type "like" and text ab
			// give FormName like('%ab%').
			if(pIDValue=="0")
			{
				switch(Db_QueryType.SelectedValue)
				{
					case "=":
						Strsql=Dd_QueryIf.SelectedValue+"='"+Tb_Query.Text.Replace("'","''")+"'";
						break;
					case "like":
						Strsql=Dd_QueryIf.SelectedValue+" like('%"+Tb_Query.Text.Replace("'","''")+"%')";
						break;
				}
			}
			else
			{
				// With module M1 and type "=" the result is " ModulName='M1' and FormName='ab'";
				// the field name comes from Dd_QueryIf unescaped, and the values have their quotes
				// doubled.
				switch(Db_QueryType.SelectedValue)
				{
					case "=":
						Strsql=" ModulName='"+pIDValue.Replace("'","''")+"' and "+Dd_QueryIf.SelectedValue+"='"+Tb_Query.Text.Replace("'","''")+"'";
						break;
					case "like":
						Strsql=" ModulName='"+pIDValue.Replace("'","''")+"' and "+Dd_QueryIf.SelectedValue+" like('%"+Tb_Query.Text.Replace("'","''")+"%')";
						break;
				}
			}
			return Strsql;
		}
		//屏幕绑定语句
		private void PopedomDataSetBind()
		{
			// Fetches the current page of Pdm_PopedomList into Gcg_Popedom, using the pager's size
			// and index, the BuildSQL filter and FormName ascending order.
			PdmClass.GetPagination(Gcg_Popedom,"Pdm_PopedomList",Gpn_Popedom.PageSize,Gpn_Popedom.CurrentPageIndex,"FormName","Asc","*",BuildSQL(Lab_IDValue.Text)," order by FormName");
			// The info text is built from RecordCount, PageCount and CurrentPageIndex, so callers
			// set RecordCount beforehand (Page_Load and Btn_Quy_Click do).
			Gpn_Popedom.CustomInfoText="记录总数：<font color=\"blue\"><b>"+Gpn_Popedom.RecordCount.ToString()+"</b></font>";
			Gpn_Popedom.CustomInfoText=Gpn_Popedom.CustomInfoText+" 总页数：<font color=\"blue\"><b>"+Gpn_Popedom.PageCount.ToString()+"</b></font>";
			Gpn_Popedom.CustomInfoText=Gpn_Popedom.CustomInfoText+" 当前页：<font color=\"red\"><b>"+Gpn_Popedom.CurrentPageIndex.ToString()+"</b></font>";
		}
		//构造综合查询码
		private string BtnBuildSQL(string pIDValue)
		{
			string Strsql="";
			// "1=1" keeps a valid where clause when all forms' buttons are listed.
			if(pIDValue=="0")
			{
				//查询全部
				Strsql="select * from vPdm_ActionList where 1=1 ";
			}
			else
			{
				Strsql="select * from vPdm_ActionList where FormName='"+pIDValue.Replace("'","''")+"'";
			}
			return Strsql;
		}
		//按钮绑定语句
		private void ButtonDataSetBind()
		{
			Gcg_Btn.DataSource = PdmClass.GetQueryDataSet(BtnBuildSQL(Lab_IDValue.Text));
			Gcg_Btn.DataBind();
		}
		#endregion
	
		#region 屏幕事件
		//屏幕分页事件
		private void Gpn_Popedom_PageChanged(object src, NormeZa.Web.Pagination.PageChangedEventArgs e) 
		{
			// The new index must be stored before rebinding, because PopedomDataSetBind reads it
			// from the pager.
			this.Gpn_Popedom.CurrentPageIndex = e.NewPageIndex;
			PopedomDataSetBind();
		}
		//查询事件
		protected void Btn_Quy_Click(object sender, System.EventArgs e)
		{
			// A new search changes the filter, so the total is recounted before the grid is
			// rebound.
			Gpn_Popedom.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Pdm_PopedomList where "+BuildSQL(Lab_IDValue.Text) ));
			PopedomDataSetBind();
		}
		//增加屏幕按钮事件
		protected void Btn_AddPdm_Click(object sender, System.EventArgs e)
		{
			// pFormName=0 marks a new form, and the current module is passed along for it.
			string pFormPage="FormsEdit.aspx?pFormName=0"+"&pModulName="+Lab_IDValue.Text+"&pDisplayType=1";
			FunClass.OpenPage(this.Page,pFormPage);
		}
		//删除屏幕按钮事件
		protected void Btn_DelPdm_Click(object sender, System.EventArgs e)
		{
			string pStr=FunClass.GetRadioLYDBGrid(Gcg_Popedom,"1");
			// A blank result means no row was selected in the grid.
			if(pStr.Trim()=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要删除的屏幕信息!");
				return;
			}
			// DelForms returns 1 for deleted, 0 for failed and 2 when the form still has buttons;
			// other values show no message, and the grid is rebound in every case.
			int pRefNum=PdmClass.DelForms(pStr);
			if(pRefNum==1)
			{
				FunClass.ShowMessage(this.Page,"删除屏幕信息成功!");
			}
			else if(pRefNum==0)
			{
				FunClass.ShowMessage(this.Page,"删除屏幕信息失败!");
			}
			else if(pRefNum==2)
			{
				FunClass.ShowMessage(this.Page,"此屏幕信息下有按钮,不能删除屏幕信息!");
			}
			PopedomDataSetBind();
		}
		//编辑屏幕事件
		protected void Btn_ModPdm_Click(object sender, System.EventArgs e)
		{
			string pStr=FunClass.GetRadioLYDBGrid(Gcg_Popedom,"1");
			if(pStr.Trim()=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要修改的屏幕信息!");
				return;
			}
			string pFormPage="FormsEdit.aspx?pFormName="+pStr+"&pDisplayType=2";
			FunClass.OpenPage(this.Page,pFormPage);
		}
		//删除屏幕事件
		protected void Btn_DelPdm1_Click(object sender, System.EventArgs e)
		{
			// Works like Btn_DelPdm_Click but takes the form name from the detail box shown in
			// button mode instead of a grid selection.
			string pStr=Tb_FormName.Text;
			if(pStr=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要删除的屏幕信息!");
				return;
			}
			int pRefNum=PdmClass.DelForms(pStr);
			if(pRefNum==1)
			{
				FunClass.ShowMessage(this.Page,"删除屏幕信息成功!");
			}
			else if(pRefNum==0)
			{
				FunClass.ShowMessage(this.Page,"删除屏幕信息失败!");
			}
			else if(pRefNum==2)
			{
				FunClass.ShowMessage(this.Page,"此屏幕信息下有按钮,不能删除屏幕信息!");
			}
			PopedomDataSetBind();
		}
		//编辑屏幕事件
		protected void Btn_ModPdm1_Click(object sender, System.EventArgs e)
		{
			string pStr=Tb_FormName.Text;
			if(pStr=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要修改的屏幕信息!");
				return;
			}
			string pFormPage="FormsEdit.aspx?pFormName="+pStr+"&pDisplayType=2";
			FunClass.OpenPage(this.Page,pFormPage);
		}

		#endregion
	
		#region 按钮事件
		//增加屏幕按钮事件
		protected void Btn_AddBtn_Click(object sender, System.EventArgs e)
		{
			// pActionCode=0 and pDisplayType=1 put ButtonsEdit in add mode for the form shown in
			// Tb_FormName.
			string pFormPage="ButtonsEdit.aspx?pActionCode=0"+"&pDisplayType=1"+"&pFormName="+Tb_FormName.Text;
			FunClass.OpenPage(this.Page,pFormPage);
		}
		//删除屏幕按钮事件
		protected void Btn_delBtn_Click(object sender, System.EventArgs e)
		{
			// The selection comes back as form name and action code joined by '|'; index 0 is the
			// form and index 1 the action code, as in Btn_ModBtn_Click.
			string pStr=FunClass.GetRadioLYDBGrid(Gcg_Btn,"1|3");
			if(pStr.Trim()=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要删除的屏幕按钮信息!");
				return;
			}
			string[] pArrayList=pStr.Split('|');
			int pRefNum=PdmClass.DelButtons(pArrayList[0].ToString(),pArrayList[1].ToString());
			if(pRefNum==1)
			{
				FunClass.ShowMessage(this.Page,"删除屏幕按钮信息成功!");
			}
			else if(pRefNum==0)
			{
				FunClass.ShowMessage(this.Page,"删除屏幕按钮信息失败!");
			}
			ButtonDataSetBind();
			// After rebinding, the client-side function showtab is called with 1, 2, 2.
			Lab_Script.Text="<script>showtab(1,2,2);</script>";
		}
		//编辑屏幕按钮事件
		protected void Btn_ModBtn_Click(object sender, System.EventArgs e)
		{
			string pStr=FunClass.GetRadioLYDBGrid(Gcg_Btn,"1|3");
			if(pStr.Trim()=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要修改的屏幕按钮信息!");
				return;
			}
			string[] pArrayList=pStr.Split('|');
			// pDisplayType=2 opens ButtonsEdit in edit mode for the selected form and action code.
			string pFormPage="ButtonsEdit.aspx?pActionCode="+pArrayList[1].ToString()+"&pFormName="+pArrayList[0].ToString()+"&pDisplayType=2";
			FunClass.OpenPage(this.Page,pFormPage);
		}

		#endregion

	}
}
