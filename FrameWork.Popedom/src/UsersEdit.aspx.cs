/*
 * Add-or-edit form for a user account. First load reads pUserID and pDisplayType. Mode 2 loads the
 * user through GetUserListInf into the boxes and locks the ID; modes 0 and 1 leave the form empty
 * for a new user. Btn_Save_Click copies the boxes into a UserListInf and keeps the stored password
 * when the box is left blank during an edit. It then calls AddUsers with a new system ID, or
 * ModUsers, and returns to QueryUserPopedom.aspx.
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
	public class UsersEdit : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.Label Lab_UserID;
		protected System.Web.UI.WebControls.Label Lab_DisplayType;
		protected System.Web.UI.WebControls.TextBox Tb_UserID;
		protected System.Web.UI.WebControls.TextBox Tb_UserName;
		protected System.Web.UI.WebControls.TextBox Tb_SysID;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox Tb_DepartNo;
		protected System.Web.UI.WebControls.TextBox Tb_DepartName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.TextBox Tb_PositionNo;
		protected System.Web.UI.WebControls.TextBox Tb_PositionName;
		protected System.Web.UI.WebControls.TextBox Tb_RoleCode;
		protected System.Web.UI.WebControls.TextBox Tb_RoleName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox Tb_Password;
		protected System.Web.UI.WebControls.CheckBox Cb_Visible;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox Tb_Remarks;
		protected System.Web.UI.WebControls.Button Btn_Save;
		/// <summary>
		/// A new instance is created for each request: it is filled from the database only on first
		/// load in edit mode and rebuilt from the boxes on save.
		/// </summary>
		GcPopedom.PdmClassStructuralClass.UserListInf dUserList=new GcPopedom.PdmClassStructuralClass.UserListInf();

		#region 页面加载
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{				
				Lab_UserID.Text=(Request.QueryString["pUserID"]==null?"0":Request.QueryString["pUserID"].ToString());
				Lab_DisplayType.Text=(Request.QueryString["pDisplayType"]==null?"0":Request.QueryString["pDisplayType"].ToString());
				if (Lab_DisplayType.Text=="2")
				{
					dUserList=PdmClass.GetUserListInf(Lab_UserID.Text);
					Tb_UserID.Text=dUserList.pUserID;
					Tb_UserName.Text=dUserList.pUserName;
					Tb_SysID.Text=dUserList.pSysID;
					Tb_DepartNo.Text=dUserList.pDepartNo;
					Tb_DepartName.Text=dUserList.pDepartName;
					Tb_PositionNo.Text=dUserList.pPositionNo;
					Tb_PositionName.Text=dUserList.pPositionName;
					Tb_RoleCode.Text=dUserList.pRoleCode;
					Tb_RoleName.Text=dUserList.pRoleName;
					Tb_Password.Text=dUserList.pPassWord;
					Requiredfieldvalidator2.Enabled=false;		//密码不送到页面,留空保存时保留原密码
					Tb_Remarks.Text=dUserList.pRemarks;
					// The stored flag is read as the text True, while save writes 1 or 0.
					if (dUserList.pEnable=="True")
					{
						Cb_Visible.Checked=true;
					}
					else
					{
						Cb_Visible.Checked=false;
					}				
					// ReadOnly makes the server ignore posted changes, so the ID used to re-read
					// the password and to modify the user stays the loaded one.
					Tb_UserID.ReadOnly=true;
				}
				// These six boxes get the HTML readonly attribute instead of ReadOnly, so the
				// browser blocks typing but posted values still reach Text.
				Tb_DepartNo.Attributes.Add("readonly","true");
				Tb_DepartName.Attributes.Add("readonly","true");
				Tb_PositionNo.Attributes.Add("readonly","true");
				Tb_PositionName.Attributes.Add("readonly","true");
				Tb_RoleCode.Attributes.Add("readonly","true");
				Tb_RoleName.Attributes.Add("readonly","true");

			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
		#endregion

		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
			dUserList.pUserID=Tb_UserID.Text;
			dUserList.pUserName=Tb_UserName.Text;
			dUserList.pDepartNo=Tb_DepartNo.Text;
			dUserList.pDepartName=Tb_DepartName.Text;
			dUserList.pPositionNo=Tb_PositionNo.Text;
			dUserList.pPositionName=Tb_PositionName.Text;
			dUserList.pRoleCode=Tb_RoleCode.Text;
			dUserList.pRoleName=Tb_RoleName.Text;
			// A blank password in mode 2 re-reads the stored user and reuses its password; in add
			// mode a blank box is saved as entered.
			dUserList.pPassWord=(Lab_DisplayType.Text=="2" && Tb_Password.Text=="")?PdmClass.GetUserListInf(Tb_UserID.Text).pPassWord:Tb_Password.Text;
			dUserList.pRemarks=Tb_Remarks.Text;
			if (Cb_Visible.Checked)
			{
				dUserList.pEnable="1";
			}
			else
			{
				dUserList.pEnable="0";
			}
			// A missing pDisplayType defaults to 0 and saves as a new user; any value other than
			// 0, 1 or 2 saves nothing.
			if ((Lab_DisplayType.Text=="1")||(Lab_DisplayType.Text=="0"))
			{
                //增加一个系统编码
                dUserList.pSysID = PdmClass.GetUserSysID();
				// New users get their system ID from GetUserSysID just above, replacing anything
				// in Tb_SysID, which save never reads.
				int iRet=PdmClass.AddUsers(dUserList);
				// 1 means added, 2 means the user code already exists, and anything else is a
				// failure.
				if (iRet==1)
				{
					FunClass.OpenPage(Page,"QueryUserPopedom.aspx?pID=0&pDisplayType=0");
				}
				else if (iRet==2)
				{
					FunClass.ShowMessage(Page,"输入的用户编码已经存在,请修改在保存!");
				}
				else
				{
					FunClass.ShowMessage(Page,"增加用户信息失败!");
				}
			}
			else if (Lab_DisplayType.Text=="2")
			{
				// ModUsers takes only the object; its pUserID comes from the locked ID box.
				if (PdmClass.ModUsers(dUserList) ==1)
				{
					FunClass.OpenPage(Page,"QueryUserPopedom.aspx?pID=0&pDisplayType=0");
				}
				else
				{
					FunClass.ShowMessage(Page,"修改用户信息失败!");
				}
			}

		}
	}
}
