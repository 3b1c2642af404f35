/*
 * Adds or edits one action (button) record belonging to a form. On the first request it reads
 * pActionCode, pFormName and pDisplayType from the query string. Display type "0" or "1" means
 * add, and only the form caption is looked up. Display type "2" means edit, and the whole record
 * is loaded through PdmClass.GetActionListInf. The labels Lab_DisplayType and Lab_ActionCode keep
 * the mode and the original action code across the postback, so Btn_Save_Click can choose
 * AddButtons or ModButtons. On success it navigates to PopedomList.aspx with pDisplayType=1.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using GcPopedom;

namespace FrameWork.Popedom
{
	public class ButtonsEdit : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.Label Lab_ActionCode;
		protected System.Web.UI.WebControls.Label Lab_DisplayType;
		protected System.Web.UI.WebControls.TextBox Tb_FormName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormName;
		protected System.Web.UI.WebControls.TextBox Tb_FormCaption;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormCaption;
		protected System.Web.UI.WebControls.TextBox Tb_ActionCode;
		protected System.Web.UI.WebControls.TextBox Tb_ActionName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_ActionCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_ActionName;
		protected System.Web.UI.WebControls.TextBox Tb_Remarks;
		protected System.Web.UI.WebControls.Button Btn_Save;
		/// <summary>
		/// A new instance is created on every request, so on save only the four fields copied from
		/// the text boxes are set.
		/// </summary>
		private GcPopedom.PdmClassStructuralClass.ActionListInf dBtnList=new GcPopedom.PdmClassStructuralClass.ActionListInf();
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// Missing query values default to "0" for the code and display type and to "" for
				// the form name; "0" therefore counts as add mode.
				Lab_ActionCode.Text=Request.QueryString["pActionCode"]==null?"0":Request.QueryString["pActionCode"].ToString();
				Tb_FormName.Text=Request.QueryString["pFormName"]==null?"":Request.QueryString["pFormName"].ToString();
				Lab_DisplayType.Text=Request.QueryString["pDisplayType"]==null?"0":Request.QueryString["pDisplayType"].ToString();
				if(Lab_DisplayType.Text=="1" || Lab_DisplayType.Text=="0")
				{
					if(Tb_FormName.Text!="")
					{
						// Single quotes are doubled before the name is placed in the SQL literal;
						// "ErrorInf" is the sentinel this lookup returns on failure, and then the
						// caption box stays empty.
						string pStr=PdmClass.GetCodeToName("FormCaption","select * from Pdm_PopedomList where FormName='"+Tb_FormName.Text.Replace("'","''")+"'");
						if(pStr!="ErrorInf")
						{
							Tb_FormCaption.Text=pStr;
						}
					}
				}
				else if(Lab_DisplayType.Text=="2")
				{
					dBtnList=PdmClass.GetActionListInf(Tb_FormName.Text,Lab_ActionCode.Text);
					Tb_ActionCode.Text=dBtnList.pActionCode;
					Tb_ActionName.Text=dBtnList.pActionCaption;
					Tb_FormCaption.Text=dBtnList.pFormCaption;
					Tb_FormName.Text=dBtnList.pFormName;
					Tb_Remarks.Text=dBtnList.pRemarks;
					// In edit mode the action code is locked because ModButtons locates the row by
					// form name and the original code kept in Lab_ActionCode.
					Tb_ActionCode.ReadOnly=true;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			dBtnList.pFormName=Tb_FormName.Text;
			dBtnList.pActionCode=Tb_ActionCode.Text;
			dBtnList.pActionCaption=Tb_ActionName.Text;
			dBtnList.pRemarks=Tb_Remarks.Text;
			if(Lab_DisplayType.Text=="1" || Lab_DisplayType.Text=="0")
			{
				// AddButtons reports 1 for success and 2 when the action code already exists for
				// the form; any other value is shown as a failure.
				int pRefNum=PdmClass.AddButtons(dBtnList);
				if(pRefNum==1)
				{
					FunClass.OpenPage(this.Page,"PopedomList.aspx?pID="+Tb_FormName.Text+"&pDisplayType=1");
				}
				else if(pRefNum==2)
				{
					FunClass.ShowMessage(this.Page,"输入的屏幕按钮编号已经存在,请修改在保存!");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"增加屏幕按钮信息失败!");
				}
			}
			else if(Lab_DisplayType.Text=="2")
			{
				// The existing row is identified by Tb_FormName and Lab_ActionCode, not by
				// Tb_ActionCode.
				int pRefNum=PdmClass.ModButtons(dBtnList,Tb_FormName.Text,Lab_ActionCode.Text);
				if(pRefNum==1)
				{
					FunClass.OpenPage(this.Page,"PopedomList.aspx?pID="+Tb_FormName.Text+"&pDisplayType=1");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"修改屏幕按钮信息失败!");
				}
			}
		}
	}
}
