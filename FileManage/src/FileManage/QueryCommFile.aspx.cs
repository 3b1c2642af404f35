/*
 * Shows the enterprise document area in one of two modes chosen by the pType query value. With 0
 * it lists the document libraries the user may read; with any other value it checks the user's
 * tree access, then lists the files of one library (1) or one directory (any other value). The
 * read filter built on first load is kept in ViewState, and the type, ID and auditor list are kept
 * in hidden fields, so paging, delete and approve postbacks can rebuild the same list. Whether the
 * user is in the Auditer list decides if unapproved files are shown and if folder tools appear.
 * Deletes and approvals reload this page with the stored type and ID.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MiddleClass.DBFunction;
using StructuralClass.FileManage;
using MiddleClass.FileManage;
using NormeZa.Web.ChooseDbGrid;
using NormeZa.Web.Pagination;


namespace FileManage
{
    public class QueryCommFile : BasePageClass.BasePage
    {
        # region 属性定义
        /// <summary>
        /// Data helper whose GetQueryValue results are used as single text values (compared to "1"
        /// or converted to int) and whose pagination methods fill a grid; one instance serves the
        /// whole request.
        /// </summary>
        DBFunctionClass DBFunClass = new DBFunctionClass();
        FileManageClass FileMClass = new FileManageClass();
        #endregion    

        protected System.Web.UI.WebControls.Label Lab_Flag;
        /// <summary>
        /// Hold the pID and pType of the first request; postbacks read these labels back instead of
        /// the query string.
        /// </summary>
        protected System.Web.UI.WebControls.Label Lab_IDValue;
        protected System.Web.UI.WebControls.Label Lab_Type;
        /// <summary>
        /// Receives "true" or "false" from the auditor check in SetButtonState, so the rendered
        /// page carries whether the user audits the current library.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_UpLoad;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_Type;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_IDValue;
        /// <summary>
        /// Comma-separated auditor list of the shown library or directory; DocFileSetBind reads it
        /// on every bind, so it must be filled before the first bind.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_Auditer;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_SQLText;
        protected System.Web.UI.WebControls.Button Btn_AddDoc;
        protected System.Web.UI.WebControls.Button Btn_DelDoc;
        protected System.Web.UI.WebControls.Button Btn_ModDoc;
        protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_DocDB;
        protected NormeZa.Web.Pagination.GcPagination Gpn_DocDB;
        protected System.Web.UI.WebControls.Panel Pnl_Doc;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_Flag;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_NewFolder;
        protected System.Web.UI.HtmlControls.HtmlTableCell newfolder;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_DelFolder;
        protected System.Web.UI.HtmlControls.HtmlTableCell delfolder;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_ModFolder;
        protected System.Web.UI.HtmlControls.HtmlTableCell modfolder;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_Chkuploadfile;
        protected System.Web.UI.HtmlControls.HtmlTableCell chkuploadfile;
        protected System.Web.UI.HtmlControls.HtmlTableCell uploadfile;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdNewFolder;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdDelFolder;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdModFolder;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdChkuploadfile;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdUploadFile;
        protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_DocFiles;
        protected NormeZa.Web.Pagination.GcPagination Gpn_DocFiles;
        protected System.Web.UI.WebControls.Panel Pnl_DocFiles;
        protected System.Web.UI.WebControls.Label Lab_OK;

        /// <summary>
        /// Typed wrappers that hide the base members, so page code gets the profile and application
        /// object without casting.
        /// </summary>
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

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; null passes
        /// through unchanged. Example: O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Both values default to "0" when absent, so a request without parameters opens
                // the library list.
                Lab_IDValue.Text = Request.QueryString["pID"] == null ? "0" : Request.QueryString["pID"].ToString();//文档库ID或目录ID
                Lab_Type.Text = Request.QueryString["pType"] == null ? "0" : Request.QueryString["pType"].ToString();//0库，1子类,2目录
                //查询条件，目录权限
                this.Hd_SQLText.Value = " ReadDept='01' or ','+Auditer+',' like '%," + this.Session["UserID"].ToString() + ",%' or ','+ReadDept+',' like '%," + this.Session["DepartNo"].ToString() + ",%'";
                // The filter admits a row whose ReadDept is '01', whose Auditer list holds the
                // user ID, or whose ReadDept list holds the user's department. Wrapping both sides
                // in commas makes LIKE match whole list items: ',0102,0305,' contains ',0102,' but
                // not ',01,'.
                string sqlLevel = this.Session["DepartNo"].ToString();

                // DepartNo is read as two characters per level, and the loop also admits each
                // ancestor code. Example: 010203 gives totalLevel 3, adding 0102 (i=1) and 01
                // (i=2); a two-character code adds nothing.
                int totalLevel = sqlLevel.Length / 2;
                for (int i = 1; i <= totalLevel - 1; i++)
                {
                    this.Hd_SQLText.Value = Hd_SQLText.Value + " or ','+ReadDept+',' like '%," + sqlLevel.Substring(0, sqlLevel.Length - i * 2) + ",%'";
                }
                // Saved so paging and delete postbacks reuse the same filter without rebuilding it
                // from the session.
                this.ViewState["SQLText"] = this.Hd_SQLText.Value;

                this.Hd_Type.Value = Lab_Type.Text;
                this.Hd_IDValue.Value = Lab_IDValue.Text;

                // Must run after Lab_Type and Lab_IDValue are set, because it reads both to choose
                // the permission query.
                SetButtonState();
                if (Lab_Type.Text == "0")//库
                {
                    Pnl_Doc.Visible = true;
                    Pnl_DocFiles.Visible = false;
                    Lab_Flag.Text = "企业文档库列表";
                    // The pager total is counted once here with the same filter DocDBSetBind
                    // applies, so the page count and the listed rows agree.
                    Gpn_DocDB.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocDataBase where " + Hd_SQLText.Value));
                    DocDBSetBind();
                    // Returning false from the confirm dialog cancels the postback, so nothing is
                    // deleted.
                    Btn_DelDoc.Attributes.Add("onclick", "return confirm('你确定要删除所选择的企业文档库吗?');");
                }
                else//目录或文件
                {
                    Pnl_Doc.Visible = false;
                    Pnl_DocFiles.Visible = true;
                    Lab_Flag.Text = "企业文档库文件列表";
                    //只列出文档树中当前用户可阅读的文档库或目录的文件
                    if (FileMClass.GetEnterpseTreeView(this.Session["DepartNo"].ToString(), this.Session["UserID"].ToString()).IndexOf("pType=" + Lab_Type.Text + "&pID=" + Lab_IDValue.Text + ";") < 0)
                        throw new ApplicationException("当前用户没有权限访问此页面或者访问超过时间,如果想访问此页面请联系管理员!");
                    // The check above looks for the exact "pType=..&pID=..;" token in the tree
                    // text built for the user's department and ID; if it is absent, the request
                    // ends with an exception instead of a list. Below, type 1 reads the title and
                    // auditors from the library row by DocID, and other types read them from the
                    // directory row by DirID.
                    if (Lab_Type.Text == "1")
                    {
                        Td_Flag.InnerHtml = "<img src='FileImage/home.gif'>" + DBFunClass.GetQueryValue("select Remark from File_DocDataBase where DocID ='" + SqlEscape(Lab_IDValue.Text) + "'");
                        Hd_Auditer.Value = DBFunClass.GetQueryValue("select Auditer from File_DocDataBase where DocID= '" + SqlEscape(Lab_IDValue.Text) + "'");
                    }
                    else
                    {
                        Td_Flag.InnerHtml = "<img src='FileImage/home.gif'>" + DBFunClass.GetQueryValue("select Remark from File_DocDir where DirID = '" + SqlEscape(Lab_IDValue.Text) + "'");
                        Hd_Auditer.Value = DBFunClass.GetQueryValue("select Auditer from File_DocDir where DirID= '" + SqlEscape(Lab_IDValue.Text) + "'");
                    }
                    // Both sides are lower-cased and comma-wrapped, so the auditor test matches a
                    // whole ID regardless of case. Example: Auditer "Ann,Bob" and user "bob" give
                    // ",ann,bob," which contains ",bob,".
                    string s1 = "," + Hd_Auditer.Value.ToLower() + ",";
                    string s2 = "," + this.Session["UserID"].ToString().ToLower() + ",";
                    // Auditors count every file under the ID; others count only files with state
                    // '12'. LIKE 'ID%' also takes any ID that starts with this one. These
                    // conditions must stay identical to DocFileSetBind's, or the pager total will
                    // not match the rows.
                    if (Lab_Type.Text == "1")
                    {
                        if (s1.IndexOf(s2) > -1)
                            Gpn_DocFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocFiles where DocID like '" + SqlEscape(Lab_IDValue.Text) + "%'"));
                        else
                            Gpn_DocFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocFiles where DocID like '" + SqlEscape(Lab_IDValue.Text) + "%' and state='12'"));
                    }
                    else
                    {
                        if (s1.IndexOf(s2) > -1)
                            Gpn_DocFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocFiles where DirID like '" + SqlEscape(Lab_IDValue.Text) + "%'"));
                        else
                            Gpn_DocFiles.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocFiles where DirID like '" + SqlEscape(Lab_IDValue.Text) + "%' and state='12'"));
                    }
                    // Bound only after RecordCount is set, because the bind writes the total into
                    // the pager text.
                    this.DocFileSetBind();
                    // Confirmation on the folder delete button; cancelling stops the postback.
                    ImgBtn_DelFolder.Attributes.Add("onclick", "return confirm('你确定要删除所选择的企业文档目录吗?');");
                }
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
        }
        #endregion

     #region 文档资料
        #region 根据搜索条件设置数据控件(数据绑定)

        /// <summary>文档库列表绑定</summary>
        private void DocDBSetBind()
        {
            // Pages a view that joins libraries to their '文档类型' dictionary entries to add
            // DocTypeName, ordered by DocID. The filter comes from ViewState, not Hd_SQLText, so
            // it is the value saved on first load.
            DBFunClass.GetViewPagination(Gcg_DocDB, @"select fd.*,bd.Name DocTypeName from File_DocDataBase fd,(select * from Base_Dictionary where DictName='文档类型') bd where fd.DocType=bd.Code ", //数据库视图名
                                            Gpn_DocDB.PageSize, Gpn_DocDB.CurrentPageIndex, "DocID", "Asc",   //项目库、页大小、当前页索引、主键、排序
                                            "*", Convert.ToString(this.ViewState["SQLText"]), " order by DocID");  //返回字段, SQL查询条件，排序字段列表
            //更新记录数信息
            Gpn_DocDB.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_DocDB.RecordCount.ToString() + "</b></font>";
            // Only reads RecordCount, so callers must set it before binding; the text shows the
            // total, the page count and the current page.
            Gpn_DocDB.CustomInfoText = Gpn_DocDB.CustomInfoText + " 总页数：<font color=\"blue\"><b>" + Gpn_DocDB.PageCount.ToString() + "</b></font>";
            Gpn_DocDB.CustomInfoText = Gpn_DocDB.CustomInfoText + " 当前页：<font color=\"red\"><b>" + Gpn_DocDB.CurrentPageIndex.ToString() + "</b></font>";
        }
        //文档信息列表绑定
        private void DocFileSetBind()
        {
            // Repeats Page_Load's auditor test on the posted Hd_Auditer value: auditors page
            // through all matching files, and others only state '12' files. Both show the newest
            // SysID first.
            string s1 = "," + Hd_Auditer.Value.ToLower() + ",";
            string s2 = "," + this.Session["UserID"].ToString().ToLower() + ",";
            if (Lab_Type.Text == "1")
            {
                if (s1.IndexOf(s2) > -1)
                    DBFunClass.GetPagination(Gcg_DocFiles, "File_DocFiles", Gpn_DocFiles.PageSize, Gpn_DocFiles.CurrentPageIndex, "SysID", "Desc", "*", " DocID like '" + SqlEscape(Lab_IDValue.Text) + "%'", " order by SysID Desc");
                else
                    DBFunClass.GetPagination(Gcg_DocFiles, "File_DocFiles", Gpn_DocFiles.PageSize, Gpn_DocFiles.CurrentPageIndex, "SysID", "Desc", "*", " DocID like '" + SqlEscape(Lab_IDValue.Text) + "%' and state='12' ", " order by SysID Desc");
            }
            else
            {
                if (s1.IndexOf(s2) > -1)
                    DBFunClass.GetPagination(Gcg_DocFiles, "File_DocFiles", Gpn_DocFiles.PageSize, Gpn_DocFiles.CurrentPageIndex, "SysID", "Desc", "*", " DirID like '" + SqlEscape(Lab_IDValue.Text) + "%'", " order by SysID Desc");
                else
                    DBFunClass.GetPagination(Gcg_DocFiles, "File_DocFiles", Gpn_DocFiles.PageSize, Gpn_DocFiles.CurrentPageIndex, "SysID", "Desc", "*", " DirID like '" + SqlEscape(Lab_IDValue.Text) + "%' and state='12' ", " order by SysID Desc");
            }
            Gpn_DocFiles.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_DocFiles.RecordCount.ToString() + "</b></font>";
            Gpn_DocFiles.CustomInfoText = Gpn_DocFiles.CustomInfoText + " 总页数：<font color=\"blue\"><b>" + Gpn_DocFiles.PageCount.ToString() + "</b></font>";
            Gpn_DocFiles.CustomInfoText = Gpn_DocFiles.CustomInfoText + " 当前页：<font color=\"red\"><b>" + Gpn_DocFiles.CurrentPageIndex.ToString() + "</b></font>";
        }
        #endregion

        #region 权限按钮状态
        private void SetButtonState()
        {
            // The library add, delete and edit buttons are enabled only for role code js01,
            // compared case-insensitively.
            if (this.Session["RoleCode"].ToString().ToLower() == "js01")
            {
                Btn_AddDoc.Enabled = true;
                Btn_DelDoc.Enabled = true;
                Btn_ModDoc.Enabled = true;
            }
            else
            {
                Btn_AddDoc.Enabled = false;
                Btn_DelDoc.Enabled = false;
                Btn_ModDoc.Enabled = false;
            }
            //记录导航权限
            if (Lab_Type.Text != "0")
            {
                // Library list mode skips these checks. For a library the user must be in its
                // Auditer list; for a directory, in the Auditer list of the library that owns it.
                string sqlText = "";
                if (Lab_Type.Text == "1")
                    sqlText = "select count(1) as Total from File_DocDataBase where DocID='" + SqlEscape(Lab_IDValue.Text) + "' and ','+Auditer+','  like '%," + this.Session["UserID"].ToString() + ",%'";
                else
                    sqlText = "select count(1) as Total from File_DocDir dr,File_DocDataBase db  where dr.DocID=db.DocID and dr.DirID='" + SqlEscape(Lab_IDValue.Text) + "' and ','+db.Auditer+',' like '%," + this.Session["UserID"].ToString() + ",%'";

                // Only a result of exactly "1" shows the folder tools; any other result, 0
                // included, hides them and sets Hd_UpLoad to "false".
                string rights = DBFunClass.GetQueryValue(sqlText);
                if (rights == "1")//管理员
                {
                    newfolder.Visible = true;
                    delfolder.Visible = true;
                    modfolder.Visible = true;
                    chkuploadfile.Visible = true;

                    tdNewFolder.Visible = true;
                    tdDelFolder.Visible = true;
                    tdModFolder.Visible = true;
                    tdChkuploadfile.Visible = true;

                    Hd_UpLoad.Value = "true";

                }
                else
                {
                    newfolder.Visible = false;
                    delfolder.Visible = false;
                    modfolder.Visible = false;
                    chkuploadfile.Visible = false;

                    tdNewFolder.Visible = false;
                    tdDelFolder.Visible = false;
                    tdModFolder.Visible = false;
                    tdChkuploadfile.Visible = false;

                    Hd_UpLoad.Value = "false";
                }

                // Upload visibility does not depend on auditing: it comes from the UpLoadComm flag
                // of the user's role, with null read as 'false' and the comparison
                // case-insensitive.
                string commRights = DBFunClass.GetQueryValue("select isnull(UpLoadComm,'false') as Total from File_Config where RoleCode = '" + this.Session["RoleCode"].ToString() + "'");
                if (commRights.ToLower() == "true")
                {
                    uploadfile.Visible = true;
                    tdUploadFile.Visible = true;
                }
                else
                {
                    uploadfile.Visible = false;
                    tdUploadFile.Visible = false;
                }
            }
        }
        #endregion
        
        #region 回传方法

        //删除files
        public void CMD_Click(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            if (e.CommandName == "DelFile")//删除
            {
                // The physical path joins the session FileSaveDir, a fixed EntpseFileDB\EntpseFile
                // subfolder and the row's FileID. It is looked up before DelDocFilesInfo, which
                // removes the record as well as the file.
                string SysId = e.CommandArgument.ToString();
                string FileName = this.Session["FileSaveDir"].ToString() + "\\EntpseFileDB\\EntpseFile\\" + DBFunClass.GetQueryValue("select FileID from File_DocFiles where SysID='" + SqlEscape(SysId) + "'");

                //删除记录及物理删除文件
                if (FileMClass.DelDocFilesInfo(SysId, FileName) == 1)
                {
                    // Success reloads the page from the hidden type and ID, so Page_Load recounts
                    // and rebinds the list.
                    FunClass.OpenPage(this.Page, "QueryCommFile.aspx?pType=" + Hd_Type.Value + "&pID=" + Hd_IDValue.Value);
                }
                else
                {
                    FunClass.ShowMessage(this.Page, "删除文档资料失败!");
                }
                return;
            }
            if (e.CommandName == "ChkFile")//审核
            {
                // Approval passes the row's command argument; only a result of 1 counts as
                // success.
                if (FileMClass.ChkDocFilesInfo(e.CommandArgument.ToString()) == 1)
                {
                    FunClass.OpenPage(this.Page, "QueryCommFile.aspx?pType=" + Hd_Type.Value + "&pID=" + Hd_IDValue.Value);
                }
                else
                {
                    FunClass.ShowMessage(this.Page, "审核文档资料失败!");
                }
            }
        }

        #endregion

        #region Web 窗体控件事件
        protected void Gpn_DocDB_PageChanged(object src, NormeZa.Web.Pagination.PageChangedEventArgs e)
        {
            // Only the page index changes; the total counted on first load is kept.
            Gpn_DocDB.CurrentPageIndex = e.NewPageIndex;
            DocDBSetBind();
        }
        //文档库设定
        protected void Btn_AddDoc_Click(object sender, EventArgs e)
        {
            FunClass.OpenPage(this.Page, "DocDBsEdit.aspx?pDocID=0&pDisplayType=1");
        }
        protected void Btn_DelDoc_Click(object sender, EventArgs e)
        {
            // Reads the key selected in the library grid; an empty value means nothing was chosen,
            // and nothing is deleted.
            string selname = FunClass.GetRadioLYDBGrid(Gcg_DocDB, "1");
            if (selname.Trim() == "")
            {
                FunClass.ShowMessage(this.Page, "没有选择要删除的文档库!");
                return;
            }
            // DelDocDBInfo returns 1 on success, 0 on failure and 2 when the library still holds
            // documents. Any other value shows no message but still refreshes the list.
            int iN = FileMClass.DelDocDBInfo(selname);
            if (iN == 1)
            {
                FunClass.ShowMessage(this.Page, "删除文档库成功!");
            }
            else if (iN == 0)
            {
                FunClass.ShowMessage(this.Page, "删除文档库失败!");
            }
            else if (iN == 2)
            {
                FunClass.ShowMessage(this.Page, "此文档库下有文档,不能删除此文档库!");
            }
            // The total is recounted from the saved filter before rebinding, so the pager reflects
            // the deletion.
            Gpn_DocDB.RecordCount = Convert.ToInt32(DBFunClass.GetQueryValue("select count(1) as Total from File_DocDataBase where " + Convert.ToString(this.ViewState["SQLText"])));
            this.DocDBSetBind();
        }
        protected void Btn_ModDoc_Click(object sender, EventArgs e)
        {
            string selname = FunClass.GetRadioLYDBGrid(Gcg_DocDB, "1");
            if (selname.Trim() == "")
            {
                FunClass.ShowMessage(this.Page, "没有选择要修改的文档库!");
                return;
            }
            FunClass.OpenPage(this.Page, "DocDBsEdit.aspx?pDocID=" + selname + "&pDisplayType=2");
        }
        //文档目录设定
        protected void ImgBtn_NewFolder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Inside a library the new folder goes directly under it. Inside a directory, the
            // owning DocID is looked up and the current directory becomes the parent.
            if (Lab_Type.Text == "1")
            {
                FunClass.OpenPage(this.Page, "DocDirsEdit.aspx?pDocID=" + Lab_IDValue.Text + "&pDirID=0&pDisplayType=1");
                return;
            }
            // Directory IDs of 10 or more characters are refused with the depth-limit message
            // instead of opening the editor.
            if (Lab_IDValue.Text.Length < 10)
            {
                string docID = DBFunClass.GetQueryValue("select DocID from File_DocDir where DirID='" + SqlEscape(Lab_IDValue.Text) + "'");
                FunClass.OpenPage(this.Page, "DocDirsEdit.aspx?pDocID=" + docID + "&pDirID=" + Lab_IDValue.Text + "&pDisplayType=1");
            }
            else
            {
                FunClass.ShowMessage(this.Page, "文档库目录层数不能操作5层!");
            }
            
        }
        protected void ImgBtn_DelFolder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Deleting works only in directory mode. DelDocDirInfo returns 1, 0, or 2 when the
            // directory still has files or subdirectories; the file list is then rebound for the
            // current ID.
            if (Lab_Type.Text == "2")
            {
                int m = FileMClass.DelDocDirInfo(Lab_IDValue.Text);
                if (m == 1)
                {
                    FunClass.ShowMessage(this.Page, "删除文档库目录成功!");
                }
                else if (m == 0)
                {
                    FunClass.ShowMessage(this.Page, "删除文档库目录失败!");
                }
                else if (m == 2)
                {
                    FunClass.ShowMessage(this.Page, "此文档库目录下有文档或有子目录,不能删除此文档库目录!");
                }
                DocFileSetBind();
            }
        }
        protected void ImgBtn_ModFolder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Lab_Type.Text == "2")
            {
                // Opens the directory editor in display type 2 for the current directory.
                FunClass.OpenPage(this.Page, "DocDirsEdit.aspx?pDirID=" + Lab_IDValue.Text + "&pDisplayType=2");
            }
        }
        //文档设定
        protected void Gpn_DocFiles_PageChanged(object src, NormeZa.Web.Pagination.PageChangedEventArgs e)
        {
            // Rebinding reuses the stored total and the posted Hd_Auditer value.
            Gpn_DocFiles.CurrentPageIndex = e.NewPageIndex;
            DocFileSetBind();
        }
        protected void Gcg_DocFiles_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows hold the delete and approve buttons; header, footer and other row
            // types are skipped, so FindControl is not called where the buttons are absent.
            if ((e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item) || (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem))
            {
                ((ImageButton)(e.Item.FindControl("ImgBtn_DelFile"))).Attributes.Add("onclick", "return confirm('确认删除这份文档吗?');");
                ((ImageButton)(e.Item.FindControl("ImgBtn_ChkFile"))).Attributes.Add("onclick", "return confirm('确定这份文档审核通过吗?');");
            }
        }
        protected void ImgBtn_Chkuploadfile_Click(object sender, ImageClickEventArgs e)
        {
            // Opens CheckDocFiles in a separate named window for the current ID and type.
            FunClass.ShowOpenForm(this.Page, "CheckDocFileWin", "CheckDocFiles.aspx?pDirID=" + Lab_IDValue.Text + "&pType=" + Lab_Type.Text, "400", "650", "0", "0");
        }
        #endregion

        # endregion
    }
}
