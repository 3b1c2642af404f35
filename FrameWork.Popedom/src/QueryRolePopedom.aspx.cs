/*
 * Shows either a searchable role list or, for one role, its details plus two paged grids: its form
 * permissions and its menu-tree entries. pDisplayType picks the view on first load. Lab_IDValue
 * holds the role code from pID and scopes every query, and "0" means no role filter. Each paged
 * grid has a builder whose WHERE body feeds both a count over a joined subquery and
 * GetViewPagination, so the two joins must stay identical. Add and modify buttons open RolesEdit,
 * RolesPdmEdit or RolesTreeEdit with pDisplayType 1 or 2, and deletes call PdmClass and then
 * recount or rebind.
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
	/// 菜单树,组件权限值查询
	/// </summary>
	public class QueryRolePopedom : BasePageClass.BasePage
	{
		/// <summary>
		/// Holds the HTML-encoded role code from pID, or 0 when it is absent. All three query
		/// builders and the add buttons for permissions and menus read it.
		/// </summary>
		protected System.Web.UI.WebControls.Label Lab_IDValue;
		protected System.Web.UI.WebControls.DropDownList DdR_QueryIf;
		protected System.Web.UI.WebControls.DropDownList DbR_QueryType;
		protected System.Web.UI.WebControls.TextBox TbR_Query;
		protected System.Web.UI.WebControls.Button BtnR_Quy;
		protected System.Web.UI.WebControls.Button Btn_AddRole;
		protected System.Web.UI.WebControls.Button Btn_DelRole;
		protected System.Web.UI.WebControls.Button Btn_ModRole;
		/// <summary>
		/// Shows every matching role at once; it has no pager, so no record count is kept for it.
		/// </summary>
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_RoleList;
		/// <summary>
		/// Visible in the list view, which is used when pDisplayType is missing or 0.
		/// </summary>
		protected System.Web.UI.WebControls.Panel Pnl_RoleList;
		protected System.Web.UI.WebControls.Button Btn_DelRole1;
		protected System.Web.UI.WebControls.Button Btn_ModRole1;
		/// <summary>
		/// Besides showing the loaded role, this box is the role-code source for Btn_DelRole1 and
		/// Btn_ModRole1.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox Tb_RoleCode;
		protected System.Web.UI.WebControls.TextBox Tb_RoleName;
		protected System.Web.UI.WebControls.TextBox Tb_Remarks;
		protected System.Web.UI.WebControls.DropDownList DdP_QueryIf;
		protected System.Web.UI.WebControls.DropDownList DbP_QueryType;
		protected System.Web.UI.WebControls.TextBox TbP_Query;
		protected System.Web.UI.WebControls.Button BtnP_Quy;
		protected System.Web.UI.WebControls.Button Btn_AddPdm;
		protected System.Web.UI.WebControls.Button Btn_DelPdm;
		protected System.Web.UI.WebControls.Button Btn_ModPdm;
		/// <summary>
		/// Pages the role-permission join; Gpn_RolePdmList stores its count and current index.
		/// </summary>
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_RolePdmList;
		protected NormeZa.Web.Pagination.GcPagination Gpn_RolePdmList;
		protected System.Web.UI.WebControls.DropDownList DdM_QueryIf;
		protected System.Web.UI.WebControls.DropDownList DbM_QueryType;
		protected System.Web.UI.WebControls.TextBox TbM_Query;
		protected System.Web.UI.WebControls.Button BtnM_Quy;
		protected System.Web.UI.WebControls.Button Btn_AddMenu;
		protected System.Web.UI.WebControls.Button Btn_DelMenu;
		protected System.Web.UI.WebControls.Button Btn_ModMenu;
		/// <summary>
		/// Pages the role-menu join, not users; Gpn_UserTree stores its count and current index.
		/// </summary>
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_UserTree;
		protected NormeZa.Web.Pagination.GcPagination Gpn_UserTree;
		/// <summary>
		/// Receives a script tag calling showtab after a permission or menu search. It is rendered
		/// as markup, so the browser runs it when the page loads.
		/// </summary>
		protected System.Web.UI.WebControls.Label Lab_Script;
		/// <summary>
		/// Visible in the single-role view, which is used for any pDisplayType other than 0.
		/// </summary>
		protected System.Web.UI.WebControls.Panel Pnl_PdmList;

		/// <summary>
		/// A new instance is created on every request. It is filled only in the single-role view on
		/// first load, where its fields are copied into the three text boxes.
		/// </summary>
		private GcPopedom.PdmClassStructuralClass.RoleListInf dRoleList=new GcPopedom.PdmClassStructuralClass.RoleListInf();
		protected void Page_Load(object sender, EventArgs e)
		{
			// Runs on every request, postbacks included, before the first-load setup. Session
			// UserID must exist, or ToString throws a NullReferenceException.
			PdmClass.PageLoadPopedom(this.Page.Controls,"../Popedom/QueryRolePopedom.aspx",this.Session["UserID"].ToString());
			if(!this.IsPostBack)
			{
				this.Lab_IDValue.Text=(Request.QueryString["pID"]==null)?"0":HttpUtility.HtmlEncode(Request.QueryString["pID"].ToString());
				string DisplayType=(Request.QueryString["pDisplayType"]==null)?"0":Request.QueryString["pDisplayType"].ToString();
				// Only a missing or "0" pDisplayType selects the list view.
				if(DisplayType=="0")
				{
					this.Pnl_RoleList.Visible=true;
					this.Pnl_PdmList.Visible=false;
					this.RoleDataSetBind();
				}
				else
				{
					this.Pnl_RoleList.Visible=false;
					this.Pnl_PdmList.Visible=true;
					
					// Counts over the same role-permission join that PopedomDataSetBind pages
					// through, with the same WHERE body. It is set before binding so the info text
					// and the pager use this total.
					this.Gpn_RolePdmList.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from  "+
						"(select prp.*,prl.RoleName from Pdm_RolePopedom prp,Pdm_RoleList prl where prp.RoleCode=prl.RoleCode)a "+
						" where "+this.PopedomBuildSQL())); 
					
					// Same pattern for the role-menu join that MenuTreeDataSetBind pages through:
					// count first, then bind.
					this.Gpn_UserTree.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total "+
						" from (select pr.*,pmt.URL,pmt.FormName,prl.RoleName from Pdm_RoleMenu pr,Pdm_MenuTree pmt,Pdm_Rolelist prl where pr.MenuID=pmt.MenuID and "+
						"pr.RoleCode=prl.RoleCode )a " +
						" where "+this.MenuTreeBuildSQL()));  
					this.PopedomDataSetBind();
					this.MenuTreeDataSetBind();
					// Loads code, name and remarks for the role in Lab_IDValue into the detail
					// boxes.
					this.dRoleList = PdmClass.GetRoleListInfo(this.Lab_IDValue.Text);
					this.Tb_RoleCode.Text = this.dRoleList.pRoleCode;
					this.Tb_RoleName.Text = this.dRoleList.pRoleName;
					this.Tb_Remarks.Text = this.dRoleList.pRemarks;
				}
				// Each onclick returns the confirm result, so choosing cancel stops the browser
				// from posting back the delete.
				this.Btn_DelRole.Attributes.Add("onclick","return confirm('你确定要删除所选择的角色信息吗?');");
				this.Btn_DelRole1.Attributes.Add("onclick","return confirm('你确定要删除所选择的角色信息吗?');");
				this.Btn_DelPdm.Attributes.Add("onclick","return confirm('你确定要删除所选择的权限信息吗?');");
				this.Btn_DelMenu.Attributes.Add("onclick","return confirm('你确定要删除所选择的菜单树权限吗?');");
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
            this.Gpn_RolePdmList.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_RolePdmList_PageChanged);
            this.Gpn_UserTree.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_UserTree_PageChanged);

		}
		#endregion
		/// <summary>
		/// Doubles single quotes so the value stays inside a quoted SQL literal: O'Neil becomes
		/// O''Neil. Null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return (value==null)?"":value.Replace("'","''");
		}
		/// <summary>
		/// Unlike the paged grids, this builds a full select and binds all matching roles at once.
		/// A role code other than 0 adds a RoleCode equality in front of the search condition. If
		/// the match type is neither = nor like, SQLString stays empty when it is passed on.
		/// </summary>
		private void RoleDataSetBind()
		{
			string SQLString="";
			if(this.Lab_IDValue.Text=="0")
			{
				switch (this.DbR_QueryType.SelectedValue)
				{
					case "=":					//精确匹配
						// Example: column RoleName, = and text Admin give select * from
						// Pdm_RoleList where RoleName='Admin'.
						SQLString="select * from Pdm_RoleList where "+this.DdR_QueryIf.SelectedValue+"='"+SqlText(this.TbR_Query.Text)+"'";
						break;
					case "like":				//模糊匹配
						SQLString="select * from Pdm_RoleList where "+this.DdR_QueryIf.SelectedValue+" like('%"+SqlText(this.TbR_Query.Text)+"%')";
						break;
				}
			}
			else
			{
				switch (this.DbR_QueryType.SelectedValue)
				{
					case "=":					//精确匹配
						SQLString="select * from Pdm_RoleList where RoleCode='"+SqlText(this.Lab_IDValue.Text)+"' and "+this.DdR_QueryIf.SelectedValue+"='"+SqlText(this.TbR_Query.Text)+"'";
						break;
					case "like":				//模糊匹配
						SQLString="select * from Pdm_RoleList where RoleCode='"+SqlText(this.Lab_IDValue.Text)+"' and "+this.DdR_QueryIf.SelectedValue+" like('%"+SqlText(this.TbR_Query.Text)+"%')";
						break;
				}
			}
			this.Gcg_RoleList.DataSource=PdmClass.GetQueryDataSet(SQLString);
			this.Gcg_RoleList.DataBind();
		}
		/// <summary>
		/// Returns a WHERE body, without the keyword, for the role-permission join. The column
		/// named by DdP_QueryIf is inserted as given. With role r1, column FormName, like and text
		/// user, it returns " RoleCode='r1' and FormName like('%user%')".
		/// </summary>
		private string PopedomBuildSQL()
		{
			string SQLString="";
			if(this.Lab_IDValue.Text=="0")
			{
				switch (this.DbP_QueryType.SelectedValue)
				{
					case "=":					//精确匹配
						SQLString=this.DdP_QueryIf.SelectedValue+"='"+SqlText(TbP_Query.Text)+"'";
						break;
					case "like":				//模糊匹配
						SQLString=this.DdP_QueryIf.SelectedValue+" like('%"+SqlText(TbP_Query.Text)+"%')";
						break;
				}
			}
			else
			{
				switch (this.DbP_QueryType.SelectedValue)
				{
					case "=":					//精确匹配
						SQLString=" RoleCode='"+SqlText(this.Lab_IDValue.Text)+"' and "+this.DdP_QueryIf.SelectedValue+"='"+SqlText(TbP_Query.Text)+"'";
						break;
					case "like":				//模糊匹配
						SQLString=" RoleCode='"+SqlText(this.Lab_IDValue.Text)+"' and "+this.DdP_QueryIf.SelectedValue+" like('%"+SqlText(TbP_Query.Text)+"%')";
						break;
				}
			}
			return (SQLString);
		}
		/// <summary>
		/// Pages the role-permission join by ID ascending for the current size and index, then
		/// writes the totals into the pager text. It relies on RecordCount from the most recent
		/// count.
		/// </summary>
		private void PopedomDataSetBind()
		{
			PdmClass.GetViewPagination(this.Gcg_RolePdmList,"select prp.*,prl.RoleName from Pdm_RolePopedom prp,Pdm_RoleList prl where prp.RoleCode=prl.RoleCode",
				this.Gpn_RolePdmList.PageSize,this.Gpn_RolePdmList.CurrentPageIndex,"ID","Asc","*",this.PopedomBuildSQL()," order by ID");
			this.Gpn_RolePdmList.CustomInfoText="记录总数：<font color=\"blue\"><b>"+this.Gpn_RolePdmList.RecordCount.ToString()+"</b></font>";
			this.Gpn_RolePdmList.CustomInfoText+=" 总页数：<font color=\"blue\"><b>"+this.Gpn_RolePdmList.PageCount.ToString()+"</b></font>";
			this.Gpn_RolePdmList.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+this.Gpn_RolePdmList.CurrentPageIndex.ToString()+"</b></font>";
		}
		/// <summary>
		/// Same shape as PopedomBuildSQL but reads the menu search controls. Its result filters the
		/// role-menu join in both the count and the paging call.
		/// </summary>
		private string MenuTreeBuildSQL()
		{
			string SQLString="";
			if(this.Lab_IDValue.Text=="0")
			{
				switch (this.DbM_QueryType.SelectedValue)
				{
					case "=":					//精确匹配
						SQLString=this.DdM_QueryIf.SelectedValue+"='"+SqlText(TbM_Query.Text)+"'";
						break;
					case "like":				//模糊匹配
						SQLString=this.DdM_QueryIf.SelectedValue+" like('%"+SqlText(TbM_Query.Text)+"%')";
						break;
				}
			}
			else
			{
				switch (this.DbM_QueryType.SelectedValue)
				{
					case "=":					//精确匹配
						SQLString=" RoleCode='"+SqlText(this.Lab_IDValue.Text)+"' and "+this.DdM_QueryIf.SelectedValue+"='"+SqlText(TbM_Query.Text)+"'";
						break;
					case "like":				//模糊匹配
						SQLString=" RoleCode='"+SqlText(this.Lab_IDValue.Text)+"' and "+this.DdM_QueryIf.SelectedValue+" like('%"+SqlText(TbM_Query.Text)+"%')";
						break;
				}
			}
			return (SQLString);
		}
		/// <summary>
		/// Joins role-menu rows to the menu tree, for URL and FormName, and to the role list, for
		/// RoleName, then pages by ID ascending.
		/// </summary>
		private void MenuTreeDataSetBind()
		{
			PdmClass.GetViewPagination(this.Gcg_UserTree,
				"select pr.*,pmt.URL,pmt.FormName,prl.RoleName from Pdm_RoleMenu pr,Pdm_MenuTree pmt,Pdm_Rolelist prl where "+
				"pr.MenuID=pmt.MenuID and pr.RoleCode=prl.RoleCode ",
				this.Gpn_UserTree.PageSize,this.Gpn_UserTree.CurrentPageIndex,"ID","Asc","*",this.MenuTreeBuildSQL()," order by ID");
			this.Gpn_UserTree.CustomInfoText="记录总数：<font color=\"blue\"><b>"+this.Gpn_UserTree.RecordCount.ToString()+"</b></font>";
			this.Gpn_UserTree.CustomInfoText+=" 总页数：<font color=\"blue\"><b>"+this.Gpn_UserTree.PageCount.ToString()+"</b></font>";
			this.Gpn_UserTree.CustomInfoText+=" 当前页：<font color=\"red\"><b>"+this.Gpn_UserTree.CurrentPageIndex.ToString()+"</b></font>";
		}
		/// <summary>
		/// Rebinds the unpaged role list with the current search controls; no count is involved.
		/// </summary>
		protected void BtnR_Quy_Click(object sender, EventArgs e)
		{
			this.RoleDataSetBind();
		}
		/// <summary>
		/// Keeps the last count and only refetches rows for the requested page.
		/// </summary>
		private void Gpn_RolePdmList_PageChanged(object src,NormeZa.Web.Pagination.PageChangedEventArgs e)
		{
			this.Gpn_RolePdmList.CurrentPageIndex=e.NewPageIndex;
			this.PopedomDataSetBind();
		}
		/// <summary>
		/// Same as the permission pager: keep the count and refetch only the new page of menu rows.
		/// </summary>
		private void Gpn_UserTree_PageChanged(object src,NormeZa.Web.Pagination.PageChangedEventArgs e)
		{
			this.Gpn_UserTree.CurrentPageIndex=e.NewPageIndex;
			this.MenuTreeDataSetBind();
		}
		/// <summary>
		/// Recounts with the current permission filter and rebinds, then writes a showtab script so
		/// it runs once the page renders after this postback.
		/// </summary>
		protected void BtnP_Quy_Click(object sender, EventArgs e)
		{
			this.Gpn_RolePdmList.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from  "+
				"(select prp.*,prl.RoleName from Pdm_RolePopedom prp,Pdm_RoleList prl where prp.RoleCode=prl.RoleCode)a "+
				" where "+this.PopedomBuildSQL())); 
			this.PopedomDataSetBind();
			this.Lab_Script.Text="<script>showtab(1,2,2);</script>";
		}
		/// <summary>
		/// Menu counterpart of the permission search: recount, rebind, then emit a different
		/// showtab call.
		/// </summary>
		protected void BtnM_Quy_Click(object sender, EventArgs e)
		{
			this.Gpn_UserTree.RecordCount=Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total "+
				" from (select pr.*,pmt.URL,pmt.FormName,prl.RoleName from Pdm_RoleMenu pr,Pdm_MenuTree pmt,Pdm_Rolelist prl where pr.MenuID=pmt.MenuID and "+
				"pr.RoleCode=prl.RoleCode )a " +
				" where "+this.MenuTreeBuildSQL()));  
			this.MenuTreeDataSetBind();
			this.Lab_Script.Text="<script>showtab(1,3,3);</script>";
		}
		/// <summary>
		/// pRoleCode=0 with pDisplayType=1 is the add path; the modify buttons pass a real code
		/// with pDisplayType=2.
		/// </summary>
		protected void Btn_AddRole_Click(object sender, EventArgs e)
		{
			string URLString="RolesEdit.aspx?pRoleCode=0&pDisplayType=1";
			FunClass.OpenPage(this.Page,URLString);
		}

		protected void Btn_DelRole_Click(object sender, EventArgs e)
		{
			// With column spec 1 the selection is the role code alone, so the whole string is
			// used; an empty string means no row is chosen.
			string valueString=FunClass.GetRadioLYDBGrid(this.Gcg_RoleList,"1");
			if(valueString.Trim()=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要删除的角色信息!");
				return;
			}
			// DelRoleListInf returns 1 on success, 0 on failure and 2 when the role still has
			// permissions, as the messages state. Other values show nothing, and the list is
			// rebound regardless.
			int R=PdmClass.DelRoleListInf(valueString);
			if(R==1)
			{
				FunClass.ShowMessage(this.Page,"删除角色信息成功!");
			}
			else if(R==0)
			{
				FunClass.ShowMessage(this.Page,"删除角色信息失败!");
			}
			else if(R==2)
			{
				FunClass.ShowMessage(this.Page,"此角色信息下有对应的角色权限,不能删除角色信息!");
			}
			this.RoleDataSetBind();
		}

		protected void Btn_ModRole_Click(object sender, EventArgs e)
		{
			string valueString=FunClass.GetRadioLYDBGrid(this.Gcg_RoleList,"1");
			if(valueString=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要修改的角色信息!");
				return;
			}
			string URLString="RolesEdit.aspx?pRoleCode="+valueString+"&pDisplayType=2";
			FunClass.OpenPage(this.Page,URLString);
		}
		/// <summary>
		/// Deletes the role whose code is in the detail box rather than a grid selection, then
		/// rebinds the role list.
		/// </summary>
		protected void Btn_DelRole1_Click(object sender, EventArgs e)
		{
			string valueString=this.Tb_RoleCode.Text;
			if(valueString.Trim()=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要删除的角色信息!");
				return;
			}
			int R=PdmClass.DelRoleListInf(valueString);
			if(R==1)
			{
				FunClass.ShowMessage(this.Page,"删除角色信息成功!");
			}
			else if(R==0)
			{
				FunClass.ShowMessage(this.Page,"删除角色信息失败!");
			}
			else if(R==2)
			{
				FunClass.ShowMessage(this.Page,"此角色信息下有对应的角色权限,不能删除角色信息!");
			}
			this.RoleDataSetBind();
		}

		/// <summary>
		/// Opens the role editor for the code in the detail box with pDisplayType=2.
		/// </summary>
		protected void Btn_ModRole1_Click(object sender, EventArgs e)
		{
			string valueString=this.Tb_RoleCode.Text;
			if(valueString=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要修改的角色信息!");
				return;
			}
			string URLString="RolesEdit.aspx?pRoleCode="+valueString+"&pDisplayType=2";
			FunClass.OpenPage(this.Page,URLString);
		}
		protected void Btn_AddPdm_Click(object sender, EventArgs e)
		{
			// Uses Lab_IDValue, so the new permission is tied to the role this page was opened
			// for; pFormName=0 with pDisplayType=1 is the add path.
			string URLString="RolesPdmEdit.aspx?pRoleCode="+this.Lab_IDValue.Text+"&pFormName=0&pDisplayType=1";
			FunClass.OpenPage(this.Page,URLString);
		}

		protected void Btn_DelPdm_Click(object sender, EventArgs e)
		{
			string RoleCode="";
			string FormName="";
			// Column spec 1|3 returns the role code and the form name joined by '|'. Both must be
			// non-empty before anything is deleted.
			string valueString=FunClass.GetRadioLYDBGrid(this.Gcg_RolePdmList,"1|3");
			if(valueString.Trim()!="")
			{
				string[] TempString=valueString.Split('|');
				RoleCode=TempString[0].ToString();
				FormName=TempString[1].ToString();
			}
			if(RoleCode==""||FormName=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要删除的角色权限信息!");
				return;
			}
			// DelRolePdm takes the form name first and the role code second, the reverse of the
			// split order.
			int R=PdmClass.DelRolePdm(FormName,RoleCode);
			if(R==1)
			{
				FunClass.ShowMessage(this.Page,"删除角色权限信息成功!");
			}
			else if(R==0)
			{
				FunClass.ShowMessage(this.Page,"删除角色权限信息失败!");
			}
			// Reuses the search handler so the count is recomputed after the delete and the
			// showtab script is written again.
			this.BtnP_Quy_Click(sender,e);		//重新统计记录数并绑定
		}

		/// <summary>
		/// Reads the same two parts as delete and passes both to RolesPdmEdit.aspx with
		/// pDisplayType=2.
		/// </summary>
		protected void Btn_ModPdm_Click(object sender, EventArgs e)
		{
			string RoleCode="";
			string FormName="";
			string valueString=FunClass.GetRadioLYDBGrid(this.Gcg_RolePdmList,"1|3");
			if(valueString.Trim()!="")
			{
				string[] TempString=valueString.Split('|');
				RoleCode=TempString[0].ToString();
				FormName=TempString[1].ToString();
			}
			if(RoleCode==""||FormName=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要修改的角色权限信息!");
				return;
			}
			string URLString="RolesPdmEdit.aspx?pRoleCode="+RoleCode+"&pFormName="+FormName+"&pDisplayType=2";
			FunClass.OpenPage(this.Page,URLString);
		}
		/// <summary>
		/// Uses Lab_IDValue for the role; pMenuID=0 with pDisplayType=1 is the add path.
		/// </summary>
		protected void Btn_AddMenu_Click(object sender, EventArgs e)
		{
			string URLString="RolesTreeEdit.aspx?pRoleCode="+this.Lab_IDValue.Text+"&pMenuID=0&pDisplayType=1";
			FunClass.OpenPage(this.Page,URLString);
		}

		protected void Btn_DelMenu_Click(object sender, EventArgs e)
		{
			string RoleCode="";
			string MenuID="";
			// In this grid, column 3 is the menu ID rather than a form name.
			string valueString=FunClass.GetRadioLYDBGrid(this.Gcg_UserTree,"1|3");
			if(valueString.Trim()!="")
			{
				string[] TempString=valueString.Split('|');
				RoleCode=TempString[0].ToString();
				MenuID=TempString[1].ToString();
			}
			if(RoleCode==""||MenuID=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要删除的角色控制的菜单树信息!");
				return;
			}
			// DelRoleMenuPdm takes the menu ID first and the role code second.
			int R=PdmClass.DelRoleMenuPdm(MenuID,RoleCode);
			if(R==1)
			{
				FunClass.ShowMessage(this.Page,"删除角色控制的菜单树信息成功!");
			}
			else if(R==0)
			{
				FunClass.ShowMessage(this.Page,"删除角色控制的菜单树信息失败!");
			}
			// Recounts and rebinds through the menu search handler so the pager total reflects the
			// deletion.
			this.BtnM_Quy_Click(sender,e);		//重新统计记录数并绑定
		}

		protected void Btn_ModMenu_Click(object sender, EventArgs e)
		{
			string RoleCode="";
			string MenuID="";
			string valueString=FunClass.GetRadioLYDBGrid(this.Gcg_UserTree,"1|3");
			if(valueString.Trim()!="")
			{
				string[] TempString=valueString.Split('|');
				RoleCode=TempString[0].ToString();
				MenuID=TempString[1].ToString();
			}
			if(RoleCode==""||MenuID=="")
			{
				FunClass.ShowMessage(this.Page,"没有选择要修改的角色控制的菜单树信息!");
				return;
			}
			// Passes the selected role code and menu ID with pDisplayType=2 to open the editor for
			// an existing entry.
			string URLString="RolesTreeEdit.aspx?pRoleCode="+RoleCode+"&pMenuID="+MenuID+"&pDisplayType=2";
			FunClass.OpenPage(this.Page,URLString);
		}
	}
}
