/*
 * Lets a user share a set of personal files with a department, a role and a user. The pID query
 * value, a comma-separated list of file IDs, is kept in Hd_IDValue. On first load UserFileSetBind
 * lists those files in the grid and fills the share fields from an existing share row.
 * Btn_Save_Click passes the ID list and the three hidden-field values to SetShareUserFiles and
 * closes the window on success.
 */
namespace FileManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MiddleClass.DBFunction ;
	using MiddleClass.FileManage;


	/// <summary>
	/// UserSetShareFiles 的摘要说明。
	/// </summary>
	public class UserSetShareFiles : BasePageClass.BasePage
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_IDValue;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_UserFiles;
		DBFunctionClass	DBFunClass=new DBFunctionClass();
		FileManageClass FileMClass=new FileManageClass ();
		protected System.Web.UI.WebControls.TextBox Tb_DeptName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_DeptID;
		protected System.Web.UI.WebControls.TextBox Tb_RoleName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_RoleCode;
		protected System.Web.UI.WebControls.TextBox Tb_UserName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_SysID;
	
		/// <summary>
		/// Passes the value through only if it is integers separated by commas with optional
		/// spaces, such as "3, 7,12". Anything else, including null or empty, becomes "0", so the
		/// value is fit to drop into an IN (...) list.
		/// </summary>
		private static string SqlIdList(string value)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(value == null ? "" : value, @"^\s*\d+(\s*,\s*\d+)*\s*$") ? value : "0";
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// A missing pID falls back to "0".
				Hd_IDValue.Value=Request.QueryString["pID"]==null?"0":Request.QueryString["pID"].ToString();
				UserFileSetBind();
			}
			// Set on every request. The values saved come from the hidden ID fields, not from
			// these name boxes.
			Tb_DeptName.Attributes.Add("readonly","true");//设置部门为只读文本框
			Tb_RoleName.Attributes.Add("readonly","true");//设置角色为只读文本框
			Tb_UserName.Attributes.Add("readonly","true");//设置共享人为只读文本框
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
		private void UserFileSetBind()//设置文档共享资料绑定
		{
			//文件资料绑定
			Gcg_UserFiles.DataSource = DBFunClass.GetQueryDataSet("select * from File_UserFiles where SysID in("+SqlIdList(Hd_IDValue.Value)+")");
			Gcg_UserFiles.DataBind();
			// Because of top 1, the loop runs at most once and the fields show a single existing
			// share row. With no row the fields stay empty.
			string strQuery="select top 1 * from File_UserShareFiles where FileID in("+SqlIdList(Hd_IDValue.Value)+")";
			DataRowCollection items = DBFunClass.GetQueryDataSet(strQuery).Tables[0].Rows;
			for (int i=0;i<items.Count;i++)
			{
				Hd_DeptID.Value =items[i]["DeptID"].ToString();
				Hd_RoleCode.Value =items[i]["RoleCode"].ToString();
				Hd_SysID.Value =items[i]["UserID"].ToString();
				// Display names are looked up from the IDs just stored in the hidden fields.
				Tb_DeptName.Text=DBFunClass.GetDeptName(Hd_DeptID.Value);
				Tb_RoleName.Text=DBFunClass.GetRoleName(Hd_RoleCode.Value);
				Tb_UserName.Text=DBFunClass.GetUserName(Hd_SysID.Value);
			}
		}
		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			//设置共享用户文件
			try
			{
				// Any exception shows the failure message and leaves the window open.
				FileMClass.SetShareUserFiles(SqlIdList(Hd_IDValue.Value),Hd_DeptID.Value,Hd_RoleCode.Value,Hd_SysID.Value);
				Response.Write("<script>window.close();</script>");
			}
			catch
			{
				FunClass.ShowMessage(this.Page,"设置文件共享失败");
			}
		}
	}
}
