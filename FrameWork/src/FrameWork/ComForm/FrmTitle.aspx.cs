/*
 * Sets the breadcrumb label from the FormName request parameter and keeps the module and
 * menu-group names in session. The dashboard page gets fixed names. Any other page is looked up in
 * the menu tree by URL prefix, together with its parent entry.
 */
namespace FrameWork.ComForm
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using BasePageClass;
	/// <summary>
	///		FrmTitle 的摘要说明。
	/// </summary>
	public class FrmTitle : BasePage
	{
		protected System.Web.UI.WebControls.Label Lab_FormTitle;
		protected System.Web.UI.WebControls.Label Lab_Affiche;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Affiche;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Request.Params also searches form fields, cookies and server variables, not only the
			// query string.
			if(Page.Request.Params["FormName"]!=null)//模块地址九面包屑
			{
				string FormUrl;
				FormUrl=Page.Request.Params["FormName"].ToString();
                if(FormUrl== "DeskMain.aspx")
                {
                    Session["ItemName"]="系统管理";
                    Session["FormName"]="系统介绍";
                }
                else
                {
                    string strsql,strtmp;
                    // Self-join: mt is the entry whose URL starts with the value and pmt is its
                    // parent, returned as one "child|parent" string.
                    strsql="select mt.Context+'|'+pmt.Context from Pdm_MenuTree mt,Pdm_MenuTree pmt where mt.ParentID=pmt.MenuID and mt.URL like '"+FormUrl.Replace("'","''")+"%'";
                    strtmp=PdmClass.GetQueryValue(strsql);
                    if(strtmp.Trim()!="")
                    {
                        // Part [0], the child's context, becomes FormName; part [1], the parent's,
                        // becomes ItemName.
                        string[] arrMenu=strtmp.Split('|');
                        Session["FormName"]=arrMenu[0];
                        Session["ItemName"]=arrMenu[1];
                    }
                    else
                    {
                        Session["FormName"]="未知模块";
                        Session["ItemName"]="未知位置";
                    }
                }
			}
			else
			{
                // Only FormName is reset here. ItemName keeps whatever an earlier request stored,
                // and a missing value concatenates as empty.
                Session["FormName"]="未知位置";
			}
            Lab_FormTitle.Text="当前位置:"+Session["ItemName"]+"/"+Session["FormName"];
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

		}
		#endregion

	}
}
