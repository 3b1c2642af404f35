/*
 * Department picker with radio selection. On first load it copies the selection mode and the
 * preselected departments from the query string into hidden fields read by the page's client side.
 */
namespace FrameWork.CommForm
{
    using System;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using ChoosePageClass;  //选择页的封装类
    /// <summary>
    ///		CheRadioDept 的摘要说明。
    /// </summary>
    public class CheRadioDept : ChoosePage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_GetType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_DeptID;
        protected System.Web.UI.WebControls.Label Lab_OK;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if(!Page.IsPostBack)
            {

                // The default here is "all", unlike the checkbox picker's "one", so a caller that
                // omits pGetType gets a different mode on each page.
                Hd_GetType.Value=Request.QueryString["pGetType"] == null ? "all" : Request.QueryString["pGetType"].ToString().ToLower();             
                // An absent pChooseDept leaves the field empty; a supplied value is copied
                // unchanged.
                Hd_DeptID.Value=Request.QueryString["pChooseDept"] == null ? "" : Request.QueryString["pChooseDept"].ToString();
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

		}
		#endregion
	}
}
