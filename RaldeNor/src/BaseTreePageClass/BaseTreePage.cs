/*
 * Base page for Web Forms pages: OnInit attaches Page_Load, which hands the session's UserID to
 * PdmClass.PageLoadPopedom on every load, and each page gets its own FunClass helper.
 */
using System;

namespace BaseTreePageClass
{
	public class BaseTreePage: System.Web.UI.Page
	{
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
		}

		public ComFunction.FunctionClass FunClass = new ComFunction.FunctionClass();		//公共方法类
		public GcPopedom.PopedomClass.PopedomService PdmClass = new GcPopedom.PopedomClass.PopedomService();		/*权限类对象*/

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing UserID session entry becomes an empty string, so PageLoadPopedom still
			// runs.
			string strUserID=Session["UserID"]==null?"":Session["UserID"].ToString();
			PdmClass.PageLoadPopedom(strUserID);
		}

		
	}
}
