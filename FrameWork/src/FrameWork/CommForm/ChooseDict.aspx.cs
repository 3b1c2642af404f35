/*
 * Dictionary picker. The first load turns the pDictType query value into a dictionary name and
 * keeps a filter on that name. It then counts the matching Base_Dictionary rows for the pager and
 * binds the first page. Paging rebinds with the same filter, and the OK button hands the selected
 * row's two values to the client function confirmSelect.
 */
namespace FrameWork.CommForm
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using FrameWork.ComClass;
    using ChoosePageClass;  //选择页的封装类
    using NormeZa.Web.Pagination;//分页控件型统的命名空间
    using NormeZa.Web.ChooseDbGrid;//选择型Gction的命名空间
    /// <summary>
    ///		ChooseDict 的摘要说明。
    /// </summary>
    public class ChooseDict : ChoosePage
    {
        protected System.Web.UI.WebControls.Label Lab_DictType;
        /// <summary>
        /// Lab_Where holds the SQL filter text between requests; the count query and every bind
        /// reuse it.
        /// </summary>
        protected System.Web.UI.WebControls.Label Lab_Where;
        protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Dict;
        protected NormeZa.Web.Pagination.GcPagination Gpn_Dict;
        protected System.Web.UI.WebControls.Button Btn_OK;
        protected System.Web.UI.WebControls.Label Lab_OK;
        protected System.Web.UI.HtmlControls.HtmlForm ChooseRole;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                string strQueryString;
                strQueryString = Request.QueryString["pDictType"] == null ? "" : Request.QueryString["pDictType"].ToString();
                if (strQueryString.Trim() != "")
                {
                    // The DictID is looked up in Base_DictClass and replaced by its DictName
                    // column.
                    strQueryString = PdmClass.GetCodeToName("DictName", "select * from Base_DictClass where DictID='" + strQueryString.Replace("'", "''") + "'");
                }
                Lab_DictType.Text = strQueryString;
                // When no type is given or the lookup yields an empty name, the filter stays empty
                // and every dictionary row is counted and listed.
                if (strQueryString == "")
                {
                    Lab_Where.Text = "";
                }
                else
                {
                    Lab_Where.Text = "DictName='" + strQueryString.Replace("'", "''") + "'";
                }
                // The record count is taken once, on first load; page changes reuse it without
                // recounting.
                Gpn_Dict.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue("select count(1) as Total from Base_Dictionary" + (Lab_Where.Text == "" ? "" : " where " + Lab_Where.Text)));
                DataSetBind();
            }

        }//end Page_Load装载事件定义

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
            this.Gpn_Dict.PageChanged+=new PageChangedEventHandler(Gpn_Dict_PageChanged);
        }
        #endregion
        #region 绑定数据集DataSetBind方法间的定义
        private void DataSetBind()
        {
            // Binds one page: table Base_Dictionary, the pager's page size and current index, key
            // column ID ascending, all columns, the stored filter, and ordering by ID.
            PdmClass.GetPagination(Gcg_Dict,"Base_Dictionary",Gpn_Dict.PageSize,Gpn_Dict.CurrentPageIndex,"ID","Asc","*",Lab_Where.Text," order by ID");
            // The info text is rebuilt on each bind, so after moving to page 3 of 5 with 42
            // records it reads 42, 5 and 3.
            Gpn_Dict.CustomInfoText="记录总数：<font color=\"blue\"><b>" + Gpn_Dict.RecordCount.ToString() + "</b></font>";
            Gpn_Dict.CustomInfoText+=" 总页数：<font color=\"blue\"><b>" + Gpn_Dict.PageCount.ToString() + "</b></font>";
            Gpn_Dict.CustomInfoText+=" 当前页：<font color=\"red\"><b>" + Gpn_Dict.CurrentPageIndex.ToString() + "</b></font>";

        }//end DataSetBind数据集绑定方法间的定义
        #endregion


        #region 分页页码变动事件处理方法定义
        private void Gpn_Dict_PageChanged(object src, PageChangedEventArgs e)
        {
            //改变当前页
            Gpn_Dict.CurrentPageIndex = e.NewPageIndex;
            DataSetBind(); 
        }
        #endregion

        #region 确定按钮触发事件定义
        protected void Btn_OK_Click(object sender, System.EventArgs e)
        {
            string StrValue="";//返回文本信息变量
            string StrName=""; //返回ID信息变量
            string IDText="";//取出返回的值类型
            string[] StrID;//返回数组

            // "1|2" names two grid columns. The result is their values joined by '|', or empty
            // when no row is selected.
            IDText=FunClass.GetRadioLYDBGrid(Gcg_Dict,"1|2");
            if(IDText.Trim()!="")//判断是否选择了所需要传送的信息
            {
                StrID=IDText.Split('|');//分割得ID和文本信息
                // The first part goes to StrValue and the second to StrName; they are sent in that
                // order.
                StrValue=StrID[0].ToString();//返回文本赋值
                StrName=StrID[1].ToString();//返回ID赋值
            }
            // With nothing selected, confirmSelect receives "," so the client still gets two empty
            // parts.
            if(StrValue.Trim()=="")
            {
                Lab_OK.Text="<script>confirmSelect('"+","+"');</script>";
            }
            else
            {
                // JavaScriptStringEncode escapes quotes and backslashes so the combined
                // "value,name" fits inside the single-quoted script literal.
                Lab_OK.Text="<script>confirmSelect('"+HttpUtility.JavaScriptStringEncode(StrValue+","+StrName)+"');</script>";
            }


        }//end Btn_OK_Click

        #endregion
    }
}
