/*
 * Searches files in three scopes chosen by Rb_Type: index 0 covers enterprise library files the
 * user may read, index 1 covers the user's own files, and any other index covers files shared with
 * the user. Page_Load builds the sharing subquery once from the session and keeps it in ViewState.
 * BuildSQL joins it with the search boxes into one WHERE clause. Btn_Query_Click counts the
 * matches with that clause, QueryFileSetBind pages the same view with it, and page changes rebind
 * through the handler wired in InitializeComponent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MiddleClass.DBFunction;
using NormeZa.Web.Pagination;
using NormeZa.Web.ChooseDbGrid;

namespace FileManage
{
	/// <summary>
	/// QueryFiles 的摘要说明。
	/// </summary>
	public class QueryFiles : BasePageClass.BasePage
    {
        DBFunctionClass DBFunClass = new DBFunctionClass();

        #region Web 窗体设计器生成的代码

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
        }

        protected new ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)this.Context.ApplicationInstance;
            }
        }

        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_Where;
		protected System.Web.UI.WebControls.TextBox Tb_Title;
		protected System.Web.UI.WebControls.TextBox Tb_Remarks;
		protected System.Web.UI.WebControls.TextBox Tb_Creater;
		protected System.Web.UI.WebControls.TextBox Tb_StartDate;
		protected System.Web.UI.WebControls.TextBox Tb_EndDate;
		protected System.Web.UI.WebControls.TextBox Tb_DirName;
		protected System.Web.UI.WebControls.RadioButtonList Rb_Type;
		protected System.Web.UI.WebControls.DataList Dl_QueryFiles;
		protected NormeZa.Web.Pagination.GcPagination Gpn_QueryFiles;
		protected System.Web.UI.WebControls.Label Lab_Script;
		protected System.Web.UI.WebControls.Button Btn_Query;

		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                this.Rb_Type.SelectedIndex = 0;
                // A share row matches when DeptID is '01' or lists the user's department or an
                // ancestor, or when RoleCode or UserID lists the user's role or ID. Isnull turns a
                // null list into ' ', which matches none of these patterns.
                string sqlWhere = " Isnull(DeptID,' ')='01' or ','+Isnull(DeptID,' ')+',' like '%," + this.Session["DepartNo"].ToString() + ",%' ";
                string departmentNo = this.Session["DepartNo"].ToString();
                int totalLevel = departmentNo.Length / 2;
                // Adds each ancestor department, two characters per level. Example: 0102 gives
                // totalLevel 2 and adds 01.
                for (int i = 1; i <= totalLevel - 1; i++)
                {
                    sqlWhere += " or ','+Isnull(DeptID,' ')+',' like '%," + departmentNo.Substring(0, departmentNo.Length - i * 2) + ",%' ";
                }
                this.Hd_Where.Value = "select FileID from File_UserShareFiles where  " + sqlWhere + "or ','+Isnull(RoleCode,' ')+',' like '%," + this.Session["RoleCode"].ToString() + ",%' or ','+Isnull(UserID,' ')+',' like '%," + this.Session["UserID"].ToString() + ",%'";
                // Kept in ViewState so BuildSQL can embed it as a subquery on later postbacks,
                // when Page_Load no longer builds it.
                this.ViewState["ShareWhere"] = this.Hd_Where.Value;
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            this.Gpn_QueryFiles.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_QueryFiles_PageChanged);
        }
		#endregion

        #region 代码
        private static string SqlEscape(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        private string BuildSQL()
		{
			#region 组成SQL语句
			string sqlWhere =" ";
			string sqlLevel;
			int totalLevel;
            // Each box becomes a contains match. An empty box gives '%%', which any non-null value
            // satisfies, and Isnull keeps rows whose Remarks are null. In scope 0 the DirName
            // compared is the view's combined library title and directory text, so a library title
            // also matches.
            sqlWhere = " FileName like '%" + SqlEscape(this.Tb_Title.Text) + "%' and Isnull(Remarks,' ') like '%" + SqlEscape(this.Tb_Remarks.Text) + "%'  and Creater like '%" + SqlEscape(this.Tb_Creater.Text) + "%' and DirName like '%" + SqlEscape(this.Tb_DirName.Text) + "%' ";
            // The date range applies only when both ends are filled; one date alone is ignored.
            // The dates are compared as quoted text.
            if (this.Tb_StartDate.Text != "" && this.Tb_EndDate.Text != "")
            {
                sqlWhere = sqlWhere + " and CreateDate>='" + SqlEscape(this.Tb_StartDate.Text) + "'";
                sqlWhere = sqlWhere + " and CreateDate<='" + SqlEscape(this.Tb_EndDate.Text) + "'";
            }
            // Scope 0 repeats the enterprise read rule: ReadDept '01', the user in Auditer, or the
            // user's department or an ancestor in ReadDept. The terms are grouped in parentheses
            // so they combine with the AND terms above.
            if (this.Rb_Type.SelectedIndex == 0)
            {
                sqlWhere = sqlWhere + " and (ReadDept='01' or ','+Auditer+',' like '%," + this.Session["UserID"].ToString() + ",%' or ','+ReadDept+',' like '%," + this.Session["DepartNo"].ToString() + ",%'";
                sqlLevel = this.Session["DepartNo"].ToString();

                totalLevel = sqlLevel.Length / 2;
                for (int i = 1; i <= totalLevel - 1; i++)
                {
                    sqlWhere = sqlWhere + " or ','+ReadDept+',' like '%," + sqlLevel.Substring(0, sqlLevel.Length - i * 2) + ",%'";
                }
                sqlWhere = sqlWhere + ")";
            }
            else if (this.Rb_Type.SelectedIndex == 1)
                sqlWhere = sqlWhere + " and CreateID = '" + this.Session["UserID"].ToString() + "'";
            else
                sqlWhere = sqlWhere + " and SysID in(" + Convert.ToString(this.ViewState["ShareWhere"]) + ")";

            return sqlWhere;
            #endregion
        }

        /// <summary>
        /// 定义数据赋值
        /// </summary>
        private void QueryFileSetBind()
		{
            // Scope 0 pages a view that joins files to their directory and library for the read
            // columns and the combined DirName. The other two scopes page the same user-file view
            // and differ only in the WHERE clause from BuildSQL.
            if (this.Rb_Type.SelectedIndex == 0)
                DBFunClass.GetViewPagination(Dl_QueryFiles, "select df.*,dr.ReadDept,dr.Auditer,'所属文档库:'+db.Title+',存放目录:'+dr.DirName as DirName,'Doc' as Type from File_DocFiles df,File_DocDir dr,File_DocDataBase db where df.DirID=dr.DirID and df.DocID=db.DocID ", Gpn_QueryFiles.PageSize, Gpn_QueryFiles.CurrentPageIndex, "SysID", "Desc", "*", BuildSQL(), " order by SysID Desc");
            else if (this.Rb_Type.SelectedIndex == 1)
                DBFunClass.GetViewPagination(Dl_QueryFiles, "select uf.*,'存放目录:'+ud.DirName as DirName,'User' as Type from File_UserFiles uf,File_UserDir ud where uf.DirID=ud.DirID ", Gpn_QueryFiles.PageSize, Gpn_QueryFiles.CurrentPageIndex, "SysID", "Desc", "*", BuildSQL(), " order by SysID Desc");
            else
                DBFunClass.GetViewPagination(Dl_QueryFiles, "select uf.*,'存放目录:'+ud.DirName as DirName,'User' as Type from File_UserFiles uf,File_UserDir ud where uf.DirID=ud.DirID ", Gpn_QueryFiles.PageSize, Gpn_QueryFiles.CurrentPageIndex, "SysID", "Desc", "*", BuildSQL(), " order by SysID Desc");
            
            Gpn_QueryFiles.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_QueryFiles.RecordCount.ToString() + "</b></font>";
            Gpn_QueryFiles.CustomInfoText = Gpn_QueryFiles.CustomInfoText + " 总页数：<font color=\"blue\"><b>" + Gpn_QueryFiles.PageCount.ToString() + "</b></font>";
            Gpn_QueryFiles.CustomInfoText = Gpn_QueryFiles.CustomInfoText + " 当前页：<font color=\"red\"><b>" + Gpn_QueryFiles.CurrentPageIndex.ToString() + "</b></font>";
		}
		#endregion

		#region Web 窗体控件事件
		//查询
		protected void Btn_Query_Click(object sender, System.EventArgs e)
		{
            // The count wraps the same view as a subquery with BuildSQL's clause, so RecordCount
            // matches the rows bound next. It must be set before QueryFileSetBind, which prints
            // it.
            if (this.Rb_Type.SelectedIndex == 0)
                Gpn_QueryFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from (select df.*,dr.ReadDept,dr.Auditer,'所属文档库:'+db.Title+',存放目录:'+dr.DirName as DirName from File_DocFiles df,File_DocDir dr,File_DocDataBase db where df.DirID=dr.DirID and df.DocID=db.DocID)a where " + BuildSQL()));
            else if (this.Rb_Type.SelectedIndex == 1)
                Gpn_QueryFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from (select uf.*,'存放目录:'+ud.DirName as DirName,'User' as Type from File_UserFiles uf,File_UserDir ud where uf.DirID=ud.DirID)a where " + BuildSQL()));
            else
                Gpn_QueryFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from (select uf.*,'存放目录:'+ud.DirName as DirName,'User' as Type from File_UserFiles uf,File_UserDir ud where uf.DirID=ud.DirID)a where " + BuildSQL()));

            QueryFileSetBind();
            // Writes a script call into the page through the label; the browser runs it when it
            // renders the response.
            Lab_Script.Text = "<script>showtab(1,2,2);</script>";
		}
		#endregion

		#region 翻页
		private void Gpn_QueryFiles_PageChanged(object src, NormeZa.Web.Pagination.PageChangedEventArgs e)
		{
			// Paging rebuilds the filter from the current form values and does not recount
			// RecordCount.
			Gpn_QueryFiles.CurrentPageIndex = e.NewPageIndex;
			QueryFileSetBind();
		}
		#endregion
	}
}
