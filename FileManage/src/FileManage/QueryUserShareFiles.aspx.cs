/*
 * Lists, page by page, the shared files the current user may see. On first load it builds a
 * subquery of shared-file IDs that match the user's department, its parent departments, role or
 * user ID. It stores that subquery in a hidden field and in view state, counts the matching files
 * and binds the first page. Paging reads the subquery back from view state, so the session values
 * are read only on the first request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MiddleClass.DBFunction;
using MiddleClass.FileManage;

using StructuralClass.FileManage;

namespace FileManage
{
    public partial class QueryUserShareFiles : BasePageClass.BasePage
    {
        protected HtmlInputHidden Hd_Where;
        protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_UserFiles;
        protected NormeZa.Web.Pagination.GcPagination Gpn_UserFiles;

        DBFunctionClass DBFunClass = new DBFunctionClass();
        FileManageClass FileMClass = new FileManageClass();  
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // DeptID lists are wrapped in commas so ",code," matches whole entries only, and a
                // null DeptID becomes a space so the concatenation is not null. Rows with DeptID
                // '01' match every user.
                string sSQLWhere=" Isnull(DeptID,' ')='01' or ','+Isnull(DeptID,' ')+',' like '%,"+ this.Session["DepartNo"].ToString()+",%' ";
                string sDepartNoStr = this.Session["DepartNo"].ToString();

                // Department codes are read as two characters per level, and each loop step drops
                // one level: for "010203" the count is 3 and the loop adds "0102" and "01".
                int DepCnt = sDepartNoStr.Length / 2;
                for (int i = 1; i <= (DepCnt - 1); i++)
                {
                    sSQLWhere = sSQLWhere + " or ','+Isnull(DeptID,' ')+',' like '%," + sDepartNoStr.Substring(0, (sDepartNoStr.Length - (i * 2))) + ",%' ";
                }
               
                 // Role code and user ID use the same comma-wrapped match as departments.
                 this.Hd_Where.Value = "select FileID from File_UserShareFiles where  " + sSQLWhere + "or ','+Isnull(RoleCode,' ')+',' like '%," + this.Session["RoleCode"].ToString() + ",%' or ','+Isnull(UserID,' ')+',' like '%," + this.Session["UserID"].ToString() + ",%'";
                this.ViewState["ShareWhere"] = this.Hd_Where.Value;

                Gpn_UserFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_UserFiles where SysID in(" + this.Hd_Where.Value + ")"));               
                
                UserFileSetBind();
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
            this.Gpn_UserFiles.PageChanged += new NormeZa.Web.Pagination.PageChangedEventHandler(this.Gpn_UserFiles_PageChanged);
        }
        private void UserFileSetBind()
        {    
           // Filters File_UserFiles to SysIDs in the stored subquery, newest first.
           DBFunClass.GetPagination(Gcg_UserFiles, "File_UserFiles", Gpn_UserFiles.PageSize, Gpn_UserFiles.CurrentPageIndex, "SysID", "Desc", "*", " SysID in(" + Convert.ToString(this.ViewState["ShareWhere"]) + ")", " order by SysID Desc");            
                       
            Gpn_UserFiles.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_UserFiles.RecordCount.ToString() + "</b></font>";
            Gpn_UserFiles.CustomInfoText += " 总页数：<font color=\"blue\"><b>" + Gpn_UserFiles.PageCount.ToString() + "</b></font>";
            Gpn_UserFiles.CustomInfoText += " 当前页：<font color=\"red\"><b>" + Gpn_UserFiles.CurrentPageIndex.ToString() + "</b></font>";

        }
		
        #endregion

       

        private void Gpn_UserFiles_PageChanged(object src, NormeZa.Web.Pagination.PageChangedEventArgs e)
        {
            // The RecordCount from the first load is reused; only the page index changes.
            Gpn_UserFiles.CurrentPageIndex = e.NewPageIndex;
            UserFileSetBind();
        }

       
    }
}
