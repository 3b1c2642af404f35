/*
 * Adds or edits a menu-tree entry assigned to one user, with a menu ID, URL, form name and a
 * visible flag. pDisplayType "2" loads the stored entry named by pUserID and pMenuID. "0", "1" or
 * a missing value only fill in the user ID and name. Saving calls AddUserAddMenuInfo or
 * ModUserAddMenuInfo and returns to QueryUserPopedom.aspx for that user on success.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BasePageClass;
using GcPopedom.PdmClassStructuralClass;


namespace FrameWork.Popedom
{
	public class UsersAddMenu : BasePage, System.Web.SessionState.IRequiresSessionState
	{
		protected System.Web.UI.WebControls.Label Lab_UserID;
		protected System.Web.UI.WebControls.Label Lab_MenuID;
		protected System.Web.UI.WebControls.Label Lab_DisplayType;
		protected System.Web.UI.WebControls.TextBox Tb_UserID;
		protected System.Web.UI.WebControls.TextBox Tb_UserName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_MenuID;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox Tb_MenuID;
		protected System.Web.UI.WebControls.CheckBox Cb_Visible;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox Tb_URL;
		protected System.Web.UI.WebControls.TextBox Tb_FormName;
		protected System.Web.UI.WebControls.Button Btn_Save;
		
		/// <summary>
		/// Rebuilt on each request; Btn_Save_Click fills every field before it is sent.
		/// </summary>
		private UserAddMenuInf dUserMenu = new UserAddMenuInf();

		protected new System.Web.Profile.DefaultProfile Profile
		{
			get{ return (System.Web.Profile.DefaultProfile)this.Context.Profile;}
		}
		protected new ASP.global_asax ApplicationInstance
		{
			get{ return (ASP.global_asax)this.Context.ApplicationInstance;}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (this.Page.IsPostBack == false)
			{
				Lab_UserID.Text = (Request.QueryString["pUserID"] == null ? "0" :Request.QueryString["pUserID"].ToString());
				Lab_MenuID.Text = (Request.QueryString["pMenuID"] == null ? "0" :Request.QueryString["pMenuID"].ToString());
				Lab_DisplayType.Text = (Request.QueryString["pDisplayType"] == null ? "0" :Request.QueryString["pDisplayType"].ToString());
				if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
				{
					Tb_UserID.Text = Lab_UserID.Text;
					// The user name comes from the UserName column of the Pdm_UserID row matched
					// by ID, with single quotes doubled inside the literal.
					Tb_UserName.Text = PdmClass.GetCodeToName("UserName","select * from Pdm_UserID where UserID='" + Tb_UserID.Text.Replace("'","''") + "'");
				}
				else if(Lab_DisplayType.Text == "2")
				{
					dUserMenu = PdmClass.GetUserAddMenuInfo(Lab_UserID.Text,Lab_MenuID.Text);
					Tb_UserID.Text = dUserMenu.pUserID;
					Tb_UserName.Text = dUserMenu.pUserName;
					Tb_MenuID.Text = dUserMenu.pMenuID;
					Tb_URL.Text = dUserMenu.pURL;
					Tb_FormName.Text = dUserMenu.pFormName;
					// The visible flag is stored as a mark character: only "√" ticks the box, so
					// any other stored value shows it unticked.
					if(dUserMenu.pVisible == "√")
					{
						Cb_Visible.Checked = true;
					}
					else
					{
						Cb_Visible.Checked = false;
					}
				}
				// These boxes are read-only only in the browser, through the HTML attribute. The
				// ReadOnly property is not used, so values written by client script are still
				// posted back.
				Tb_MenuID.Attributes.Add("readonly","true");
				Tb_URL.Attributes.Add("readonly","true");
				Tb_FormName.Attributes.Add("readonly","true");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			int pResult = 0;
			dUserMenu.pUserID = Tb_UserID.Text;
			dUserMenu.pUserName = Tb_UserName.Text;
			dUserMenu.pMenuID = Tb_MenuID.Text;
			dUserMenu.pURL = Tb_URL.Text;
			dUserMenu.pFormName = Tb_FormName.Text;
			// Writes the same marks the loader checks: "√" when ticked, "×" otherwise.
			if(Cb_Visible.Checked)
			{
				dUserMenu.pVisible = "√";
			}
			else
			{
				dUserMenu.pVisible = "×";
			}
			if(Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
			{
				// A result of 1 means saved, 2 means this user's menu entry already exists, and
				// anything else is a failure.
				pResult = PdmClass.AddUserAddMenuInfo(dUserMenu);
				if(pResult == 1)
				{
					FunClass.OpenPage(this.Page,"QueryUserPopedom.aspx?pID=" + Tb_UserID.Text + "&pDisplayType=1");
				}
				else if(pResult == 2)
				{
					FunClass.ShowMessage(this.Page,"输入的用户控制菜单树已经存在,请修改在保存!");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"增加用户控制菜单树失败!");
				}
			}
			else if(Lab_DisplayType.Text == "2")
			{
				// The original user and menu IDs from the labels identify the row to update.
				pResult = PdmClass.ModUserAddMenuInfo(dUserMenu,Lab_UserID.Text,Lab_MenuID.Text);
				if(pResult == 1)
				{
					FunClass.OpenPage(this.Page,"QueryUserPopedom.aspx?pID=" + Tb_UserID.Text + "&pDisplayType=1");
				}
				else
				{
					FunClass.ShowMessage(this.Page,"修改用户控制菜单树失败!");
				}
			}
		}
	}
}
