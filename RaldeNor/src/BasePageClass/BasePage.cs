/*
 * Base class for pages. On every load it passes the session's UserID to PdmClass.PageLoadPopedom,
 * or an empty string when the session has none. When the IsShowError setting is true, it turns an
 * unhandled page error into a redirect to the shared AccessError page, carrying the URL-encoded
 * message and request path. InitializeComponent wires both handlers, and OnInit runs it before
 * base.OnInit.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GcPopedom;
using GcPopedom.PopedomClass;

namespace BasePageClass
{
	/// <summary>
	/// BasePage 一些公共方法
	/// </summary>
	public class BasePage : System.Web.UI.Page
	{
		/// <summary>
		/// 公共方法类
		/// </summary>
		public ComFunction.FunctionClass FunClass = new ComFunction.FunctionClass();
		/// <summary>
		/// 权限处理类 
		/// </summary>
		public PopedomService PdmClass = new PopedomService();

		//需要验证权限的网页，请继承该类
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
			//初始化页面程序事件
			this.Load += new System.EventHandler(this.Page_Load);
			this.Error += new System.EventHandler(this.Page_Error);
		}
		#endregion

		#region "程序开始事件"
		private void Page_Load(object sender, System.EventArgs e)
		{
			//写入权限操作类日志
			string strUserID = Session["UserID"]==null?"":Session["UserID"].ToString();
			PdmClass.PageLoadPopedom(strUserID);

		}
		#endregion

		#region 程序错误事件  
		private void Page_Error(object sender, System.EventArgs e)
		{
			// A missing IsShowError setting converts to false, which leaves the error to default
			// handling. A value that is not a boolean string makes Convert.ToBoolean throw inside
			// the error handler.
			if(System.Convert.ToBoolean(System.Configuration.ConfigurationSettings.AppSettings["IsShowError"]))
			{
				//读取错误信息
				string strErr = Server.UrlEncode(Server.GetLastError().Message);
				//读取出错页面信息
				strErr +="&pPath=" + Server.UrlEncode(Request.Path);
				//清空错误日志
				Server.ClearError();
				//转向错误页面
				Response.Redirect("/" + System.Configuration.ConfigurationSettings.AppSettings["ProgramName"] +"/FrameWork/CommForm/AccessError.aspx?pError=" + strErr);
			}
		}
		#endregion
	}
}
