/*
 * Add-or-edit form for one menu entry. On first load it reads pMenuID and pDisplayType from the
 * query string into labels. Mode 2 loads the stored menu through PdmClass.GetMenusInfo into the
 * text boxes, while modes 0 and 1 leave the form blank for a new entry. Btn_Save_Click copies the
 * boxes into the MenusInfo field and, by the same mode label, calls AddMenusInfo or ModMenusInfo,
 * returning to QueryMenus.aspx on success. The save handler reads the mode and original ID from
 * the labels, not the query string, so they must keep their text across postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GcPopedom;

namespace FrameWork.Popedom
{
	public class MenusEdit : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.Label Lab_MenuID;
		protected System.Web.UI.WebControls.Label Lab_DisplayType;
		protected System.Web.UI.WebControls.TextBox Tb_Depth;
		protected System.Web.UI.WebControls.TextBox Tb_ParentID;
		protected System.Web.UI.WebControls.TextBox Tb_ParentName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox Tb_MenuID;
		protected System.Web.UI.WebControls.TextBox Tb_Context;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_MenuID;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox Tb_FormName;
		protected System.Web.UI.WebControls.TextBox Tb_URL;
		protected System.Web.UI.WebControls.Button Btn_Save;
		/// <summary>
		/// A new instance is created for each request; Save sets its fields from the text boxes
		/// before the add or modify call.
		/// </summary>
		private GcPopedom.PdmClassStructuralClass.MenusInfo dMenuInf=new GcPopedom.PdmClassStructuralClass.MenusInfo();

		
		protected void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {				
				// A missing parameter becomes 0, which Save treats the same as mode 1, adding a
				// new menu.
				Lab_MenuID.Text=(Request.QueryString["pMenuID"]==null?"0":Request.QueryString["pMenuID"].ToString());
				Lab_DisplayType.Text=(Request.QueryString["pDisplayType"]==null?"0":Request.QueryString["pDisplayType"].ToString());
				if (Lab_DisplayType.Text=="2")
				{
                    dMenuInf=PdmClass.GetMenusInfo(Lab_MenuID.Text);
                    Tb_ParentID.Text=dMenuInf.pParentID;
					Tb_ParentName.Text=dMenuInf.pParentName;
					Tb_MenuID.Text=dMenuInf.pMenuID;
                    Tb_Context.Text = dMenuInf.pContext;
					Tb_Depth.Text=dMenuInf.pDepth;
					Tb_FormName.Text=dMenuInf.pFormName;
					Tb_URL.Text=dMenuInf.pURL;
					// With ReadOnly set on the server side, posted changes are ignored, so an
					// edited menu keeps its ID; ModMenusInfo also gets the original ID from
					// Lab_MenuID.
					Tb_MenuID.ReadOnly=true;
				}
				// The HTML readonly attribute only blocks typing in the browser; unlike the
				// ReadOnly property, posted values still reach Text on save.
				Tb_ParentID.Attributes.Add("readonly","true");
				Tb_ParentName.Attributes.Add("readonly","true");
			}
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

		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			dMenuInf.pMenuID=Tb_MenuID.Text;
            dMenuInf.pContext = Tb_Context.Text;
			dMenuInf.pParentID=Tb_ParentID.Text;
			dMenuInf.pDepth=Tb_Depth.Text;
			dMenuInf.pURL=Tb_URL.Text;
			dMenuInf.pFormName=Tb_FormName.Text;
			if ((Lab_DisplayType.Text=="1")||(Lab_DisplayType.Text=="0"))
			{
                // 1 means added, 2 means the menu ID already exists, and anything else is a
                // failure.
                int iRet = PdmClass.AddMenusInfo(dMenuInf);
				if (iRet==1)
				{
                    FunClass.OpenPage(Page, "QueryMenus.aspx");
				}
				else if (iRet==2)
				{
                    FunClass.ShowMessage(Page, "输入的菜单编号已经存在,请修改在保存!");
				}
				else
				{
                    FunClass.ShowMessage(Page, "增加菜单失败!");
				}
			}
			else if (Lab_DisplayType.Text=="2")
			{
				if (PdmClass.ModMenusInfo(dMenuInf,Lab_MenuID.Text) ==1)
				{
                    FunClass.OpenPage(Page, "QueryMenus.aspx");
				}
				else
				{
                    FunClass.ShowMessage(Page, "修改菜单失败!");
				}
			}
		}
	}
}
