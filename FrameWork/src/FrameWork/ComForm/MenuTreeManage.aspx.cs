/*
 * Shows the session's role name on every load. The refresh button's click handler adds nothing, so
 * a click just posts back and Page_Load sets the label again.
 */
namespace FrameWork.ComForm
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GcPopedom.PopedomClass;
	using BaseTreePageClass;

	/// <summary>
	///		TreeMenuManage 的摘要说明。
	/// </summary>
	public class FrmMenuTree : BaseTreePage
	{
		protected System.Web.UI.WebControls.Label Lab_Role;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_refresh;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			Lab_Role.Text="&nbsp;&nbsp;当前角色:"+Session["RoleName"];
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImgBtn_refresh.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_refresh_Click);

		}
		#endregion

		/// <summary>
		/// No body: a click only triggers the postback and the normal page lifecycle.
		/// </summary>
		private void ImgBtn_refresh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	}
}
