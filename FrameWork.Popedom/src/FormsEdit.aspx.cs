/*
 * Adds or edits one screen record: form name, caption, module and remarks. The mode comes from the
 * pDisplayType query value and is kept in a label across postbacks: 0 or 1 means add, and 2 means
 * edit the record named by pFormName. Page_Load fills the text boxes on the first request.
 * Btn_Save_Click copies them into dPdmList, calls AddForms or ModForms, and on success returns to
 * PopedomList.aspx for that module.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using GcPopedom;
namespace FrameWork.Popedom
{
	/// <summary>
	/// FormsEdit 的摘要说明。
	/// </summary>
    public partial class FormsEdit : BasePageClass.BasePage
	{
		/// <summary>
		/// A new object is created for each request, so on save it holds only what Btn_Save_Click
		/// copies in from the text boxes.
		/// </summary>
		GcPopedom.PdmClassStructuralClass.PopedomListInf dPdmList = new GcPopedom.PdmClassStructuralClass.PopedomListInf();
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				//判断应该填充的屏幕
                Lab_FormName.Text = Request.QueryString["pFormName"] == null ? "0" : Request.QueryString["pFormName"].ToString();
				Lab_DisplayType.Text  = Request.QueryString["pDisplayType"] == null ? "0" : Request.QueryString["pDisplayType"].ToString();
				// A missing pDisplayType becomes "0" above, so it is treated as add.
				if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
				{
				    //显示新的模块属性 该属性在权限管理主界面的树中进行了选取
					Tb_ModulName.Text = Request.QueryString["pModulName"] == null ? "" : Request.QueryString["pModulName"].ToString();
					if(Tb_ModulName.Text == "0") 
						Tb_ModulName.Text = "";
				}
				else if(Lab_DisplayType.Text == "2")
				{
					//填充要修改的屏幕基本信息表
					dPdmList = PdmClass.GetPopedomListInfo(Lab_FormName.Text);
					Tb_FormName.Text = dPdmList.pFormName;
					Tb_FormCaption.Text = dPdmList.pFormCaption;
					Tb_ModulName.Text = dPdmList.pModulName;
					Tb_Remarks.Text = dPdmList.pRemarks;
					// The form name identifies the record, so it is locked in edit mode; ModForms
					// gets the original name from Lab_FormName.
					Tb_FormName.ReadOnly = true;
				}
			}  
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		//对增加屏幕信息和修改屏幕信息的响应
		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			dPdmList.pFormName = Tb_FormName.Text;
			dPdmList.pFormCaption = Tb_FormCaption.Text;
			dPdmList.pModulName = Tb_ModulName.Text;
			dPdmList.pRemarks = Tb_Remarks.Text;
			
			//增加
			if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
			{
				int iReturn = PdmClass.AddForms(dPdmList);
				// The code treats 1 as success and 2 as a form URL that already exists. Any other
				// value is reported as a plain failure.
				if(iReturn == 1)
					FunClass.OpenPage(this.Page,"PopedomList.aspx?pID="+Tb_ModulName.Text+"&pDisplayType=0");
				else if(iReturn == 2)
					FunClass.ShowMessage(this.Page,"输入的屏幕URL已经存在,请修改在保存!");
				else
					FunClass.ShowMessage(this.Page,"增加屏幕信息失败!");
			}
			else if(Lab_DisplayType.Text == "2")//修改
			{
				if(PdmClass.ModForms(dPdmList,Lab_FormName.Text) == 1) //修改成功
					FunClass.OpenPage(this.Page,"PopedomList.aspx?pID="+Tb_ModulName.Text+"&pDisplayType=0");
				else
					FunClass.ShowMessage(this.Page,"修改屏幕信息失败!");
			}
		}

	}
}
