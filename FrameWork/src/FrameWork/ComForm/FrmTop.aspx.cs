/*
 * Fills the top frame on every request, postbacks included. It shows a user line built from
 * session values, a logo link and a scrolling welcome message.
 */
namespace FrameWork.ComForm
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		FrmTop 的摘要说明。
	/// </summary>
	public class FrmTop : System.Web.UI.Page
	{
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_Logo;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_Top;
        protected System.Web.UI.WebControls.Label Lab_LogINF;
    
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Session values are concatenated directly, so a missing key shows as an empty string.
            // The &nbsp; runs separate the name, department and position fields.
            this.Lab_LogINF.Text="当前用户:"+Session["UserName"] +"("+Session["UserID"]+")&nbsp;&nbsp;&nbsp;部门:"+Session["DepartName"]+"&nbsp;&nbsp;&nbsp;职位:"+Session["PositionName"];
            // The logo opens its link in a new window and is drawn at a fixed 150 by 45 pixels.
            Td_Logo.InnerHtml="<a href='http://www.docsuite.example' target=_blank><IMG alt='点击访问理引商务网站' src='CommImage/logo.gif' height='45' width='150' border=0> </a>";
            Td_Top.InnerHtml="<marquee style='font-weight: bold; font-size: 14px; color: green; TEXT-ALIGN: left' scrollAmount=2 scrollDelay=100>欢迎大家使用理引企业电子文档库管理系统!</marquee>";
        }//end Page_Load事件定义
        #region Web 窗体设计器生成的代码
      
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }//end OnInit方法定义
       
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }//end InitializeComponent方法定义
        #endregion
	}
}
