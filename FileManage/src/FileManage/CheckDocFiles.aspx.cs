/*
 * Lists document files with state '11' under one document base or directory, filtered by a column
 * condition the user picks, and passes the checked rows to ChkAllDocFilesInfo in one call. The ID
 * and type from the query string are read once into labels. Every later count and page query
 * rebuilds its WHERE clause from those labels plus BuildSQL. Page_Load and the query button set
 * the pager's RecordCount before calling DocFileSetBind, while paging only moves CurrentPageIndex
 * and rebinds with the RecordCount the pager already holds.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using MiddleClass.FileManage;
using MiddleClass.DBFunction;

namespace FileManage
{
    public partial class CheckDocFiles : BasePageClass.BasePage
    {
        protected HtmlTableCell Td_Flag;
        protected Label Lab_Flag;
        protected Label Lab_IDValue;
        protected Label Lab_Type;
        protected DropDownList Dd_QueryIf;
        protected DropDownList Db_QueryType;
        protected TextBox Tb_Query;
        protected ImageButton ImgBtn_Query;
        protected ImageButton ImgBtn_Check;
        protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_DocFiles;
        protected NormeZa.Web.Pagination.GcPagination Gpn_DocFiles;
        protected HtmlForm QueryCommFile;

        FileManageClass FileMClass = new FileManageClass();
        DBFunctionClass DBFunClass = new DBFunctionClass();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // pDirID defaults to "0" and pType to "1". The labels keep the HTML-encoded values
                // across postbacks through view state, and those encoded strings are what the
                // queries and the reopened URL use.
                this.Lab_IDValue.Text = Request.QueryString["pDirID"] == null ?"0":HttpUtility.HtmlEncode(Request.QueryString["pDirID"].ToString());
                this.Lab_Type.Text = Request.QueryString["pType"] == null ?"1":HttpUtility.HtmlEncode(Request.QueryString["pType"].ToString());  
                // Type "1" matches by DocID prefix and any other type by DirID prefix; for example
                // an ID of "01" matches "01", "0105" and "010502".
                if (this.Lab_Type.Text == "1")
                {
                    Gpn_DocFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocFiles where state='11' and  DocID like '" + SqlQuote(Lab_IDValue.Text) + "%' and " + BuildSQL()));
                }
                else
                {
                    Gpn_DocFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocFiles where state='11' and  DirID like '" + SqlQuote(Lab_IDValue.Text) + "%' and " + BuildSQL()));
                }
                DocFileSetBind();
                // The confirm returns false when cancelled, which stops the postback so
                // ImgBtn_Check_Click does not run.
                ImgBtn_Check.Attributes.Add("onclick", "return confirm('你确定要审核所选择的企业文档吗?');");
            }
        }
       
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the click and page handlers before base.OnInit, so they are
        /// in place before postback events are raised.
        /// </summary>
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
            this.ImgBtn_Check.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Check_Click);
            this.ImgBtn_Query.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Query_Click);
            this.Gpn_DocFiles.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_DocFiles_PageChanged);
        }
		
        #endregion

        #region  查询函数

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c; null gives an empty string.
        /// </summary>
        private static string SqlQuote(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Turns the chosen column and operator into one condition: column FileName, operator
        /// "like" and text abc give FileName like('%abc%'), and "=" gives an exact quoted match.
        /// For any other operator value the result is a single space.
        /// </summary>
        private string BuildSQL()
        {
            string sWhere = " ";

            switch (this.Db_QueryType.SelectedValue)
            {
                case "=":
                    sWhere = Dd_QueryIf.SelectedValue + "='" + SqlQuote(Tb_Query.Text) + "'";
                    break;

                case "like":
                    sWhere = Dd_QueryIf.SelectedValue + " like('%" + SqlQuote(Tb_Query.Text) + "%')";
                    break;

            }
            return sWhere;
        }

        #endregion

        /// <summary>
        /// Binds the current page, newest SysID first, with the same prefix and BuildSQL filter as
        /// the count query, then writes the total records, page count and current page into the
        /// pager's info text.
        /// </summary>
        private void DocFileSetBind()
        {
            if (this.Lab_Type.Text == "1")
            {
                DBFunClass.GetPagination(Gcg_DocFiles, "File_DocFiles", Gpn_DocFiles.PageSize, Gpn_DocFiles.CurrentPageIndex, "SysID", "Desc", "*", " state='11' and  DocID like '" + SqlQuote(Lab_IDValue.Text) + "%' and " + BuildSQL(), " order by SysID Desc");
            }
            else
            {
                DBFunClass.GetPagination(Gcg_DocFiles, "File_DocFiles", Gpn_DocFiles.PageSize, Gpn_DocFiles.CurrentPageIndex, "SysID", "Desc", "*", " state='11' and  DirID like '" + SqlQuote(Lab_IDValue.Text) + "%' and " + BuildSQL(), " order by SysID Desc");
            }
            Gpn_DocFiles.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_DocFiles.RecordCount.ToString() + "</b></font>";
            Gpn_DocFiles.CustomInfoText += " 总页数：<font color=\"blue\"><b>" + Gpn_DocFiles.PageCount.ToString() + "</b></font>";
            Gpn_DocFiles.CustomInfoText += " 当前页：<font color=\"red\"><b>" + Gpn_DocFiles.CurrentPageIndex.ToString() + "</b></font>";
        }

        /// <summary>
        /// Recounts before rebinding because a new filter changes the total; CurrentPageIndex is
        /// left as it is.
        /// </summary>
        private void ImgBtn_Query_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.Lab_Type.Text == "1")
            {
                Gpn_DocFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocFiles where state='11' and  DocID like '" + SqlQuote(Lab_IDValue.Text) + "%' and " + BuildSQL()));
            }
            else
            {
                Gpn_DocFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocFiles where state='11' and  DirID like '" + SqlQuote(Lab_IDValue.Text) + "%' and " + BuildSQL()));
            }
            DocFileSetBind();
        }

        /// <summary>
        /// Only the page index changes; the RecordCount from the last count is reused.
        /// </summary>
        private void Gpn_DocFiles_PageChanged(object src, NormeZa.Web.Pagination.PageChangedEventArgs e)
        {
            Gpn_DocFiles.CurrentPageIndex = e.NewPageIndex;
            DocFileSetBind();
        }

        private void ImgBtn_Check_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Gathers the checked rows from the grid into one string with "," as the separator,
            // which ChkAllDocFilesInfo takes in a single call.
            string sIDChecked = FunClass.GetCheckQuoteLYDBGrid(Gcg_DocFiles, 1, ",");
            // Only a return value of 1 counts as success; any other value shows the failure
            // message.
            if (FileMClass.ChkAllDocFilesInfo(sIDChecked) == 1)
            {
                // On success the page opens again in a window with the same type and ID, so the
                // list is queried afresh with the same filter.
                FunClass.ShowOpenForm(Page, "CheckDocFileWin", "CheckDocFiles.aspx?pType=" + Lab_Type.Text + "&pDirID=" + Lab_IDValue.Text, "400", "650", "0", "0");  
            }
            else
            {
                FunClass.ShowMessage(this.Page, "审核文档资料失败!");
            }
        }        
    }
}
