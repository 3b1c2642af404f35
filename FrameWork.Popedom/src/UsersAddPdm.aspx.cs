/*
 * Edits one user's extra permissions for a single form as a row of checkboxes. On first load
 * pUserID, pFormName and pDisplayType come from the query string. Modes 0 and 1 start a new entry
 * that shows the user's name; mode 2 loads the stored entry and ticks boxes from its property
 * string through SetPdmCheckBox. Saving packs the checkboxes back into a string of 1s and 0s with
 * GetFormProperty, adds or modifies the record, then returns to QueryUserPopedom.aspx for that
 * user.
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
	public class UsersAddPdm : BasePageClass.BasePage
	{
		protected System.Web.UI.WebControls.Label Lab_UserID;
		protected System.Web.UI.WebControls.Label Lab_FormName;
		protected System.Web.UI.WebControls.Label Lab_DisplayType;
		protected System.Web.UI.WebControls.TextBox Tb_UserID;
		protected System.Web.UI.WebControls.TextBox Tb_UserName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_ActionCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_ActionName;
		protected System.Web.UI.WebControls.TextBox Tb_FormName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormName;
		protected System.Web.UI.WebControls.TextBox Tb_FormCaption;
		protected System.Web.UI.WebControls.RequiredFieldValidator Rfv_FormCaption;
		protected System.Web.UI.WebControls.CheckBoxList Cbl_Popedom;
		protected System.Web.UI.WebControls.Button Btn_Save;
		/// <summary>
		/// Filled on first load in mode 2 and set from the boxes on save; a new instance is created
		/// for each request.
		/// </summary>
		private GcPopedom.PdmClassStructuralClass.UserAddPdmInf dUserAddPdm = new GcPopedom.PdmClassStructuralClass.UserAddPdmInf();
		#region 页面加载
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
                Lab_UserID.Text = (Request.QueryString["pUserID"] == null ? "0" : Request.QueryString["pUserID"].ToString());
                Lab_FormName.Text = (Request.QueryString["pFormName"] == null ? "0" : Request.QueryString["pFormName"].ToString());
                Lab_DisplayType.Text = (Request.QueryString["pDisplayType"] == null ? "0" : Request.QueryString["pDisplayType"].ToString());
                // A missing pDisplayType defaults to 0 and is handled as a new entry, like 1.
                if ((Lab_DisplayType.Text == "1") || (Lab_DisplayType.Text == "0"))
                {
                    Tb_UserID.Text = Lab_UserID.Text;
                    // The user ID is quote-doubled before it goes into the lookup query.
                    Tb_UserName.Text = PdmClass.GetCodeToName("UserName", "select * from Pdm_UserID where UserID='" + Tb_UserID.Text.Replace("'", "''") + "'");
                }
                else if (Lab_DisplayType.Text == "2")
                {
                    dUserAddPdm=PdmClass.GetUserAddPdm(Lab_FormName.Text,Lab_UserID.Text);
                    Tb_UserID.Text = dUserAddPdm.pUserID;
                    Tb_UserName.Text = dUserAddPdm.pUserName;
                    Tb_FormName.Text = dUserAddPdm.pFormName;
                    Tb_FormCaption.Text = dUserAddPdm.pFormCaption;
                    // Tb_FormName is set just above, so the checkboxes are built for the loaded
                    // form.
                    PdmClass.SetPdmCheckBox(Tb_FormName.Text, dUserAddPdm.pProperty, Cbl_Popedom);
                }
                // HTML readonly only stops typing in the browser; unlike the ReadOnly property,
                // posted values still reach Text.
                Tb_FormName.Attributes.Add("readonly", "true");
                Tb_FormCaption.Attributes.Add("readonly", "true");
			}
		}
		#endregion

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
        //得到页面设置的权限代码
        private string GetFormProperty()
        {
            // One character per checkbox in list order: 1 when ticked, 0 when not.
            string strPowerCode = "";
            for (int i = 0; i < Cbl_Popedom.Items.Count; i++)
            {
                if (Cbl_Popedom.Items[i].Selected)
                {
                    strPowerCode += "1";
                }
                else
                {
                    strPowerCode += "0";
                }
            }
            int lLength = strPowerCode.Length;
            // Pads with 0 up to length 41: 5 boxes give 5 characters plus 36 zeros, and with more
            // than 40 boxes no padding is added.
            for (int i = lLength; i <= 40; i++)
            {
                strPowerCode += "0";
            }
            return strPowerCode;
        }
        //全选、清除用户附加权限
        public void SetPopedom_Click(object sender, System.EventArgs e)
        {
            // Passes an all-zero property string, in the format GetFormProperty builds, for the
            // current form.
            PdmClass.SetPdmCheckBox(Tb_FormName.Text, "00000000000000000000000000000000000000000", Cbl_Popedom);
        }
		protected void Btn_Save_Click(object sender, System.EventArgs e)
		{
            dUserAddPdm.pUserID = Tb_UserID.Text;
            dUserAddPdm.pUserName = Tb_UserName.Text;
            dUserAddPdm.pFormName = Tb_FormName.Text;
            dUserAddPdm.pFormCaption = Tb_FormCaption.Text;
            dUserAddPdm.pProperty = GetFormProperty();
            if ((Lab_DisplayType.Text == "1") || (Lab_DisplayType.Text == "0"))
            {
                // 1 means added, 2 means this user already has an entry for the form, and anything
                // else is a failure.
                int iRet = PdmClass.AddUserAddPdm(dUserAddPdm);
                if (iRet == 1)
                {
                    FunClass.OpenPage(Page, "QueryUserPopedom.aspx?pID=" + Tb_UserID.Text + "&pDisplayType=1");
                }
                else if (iRet == 2)
                {
                    FunClass.ShowMessage(Page, "输入的用户附加权限信息已经存在,请修改在保存!");
                }
                else
                {
                    FunClass.ShowMessage(Page, "增加用户附加权限信息失败!");
                }
            }
            else if (Lab_DisplayType.Text == "2")
            {
                // The original user ID and form name from the labels identify the record being
                // changed.
                if (PdmClass.ModUserAddPdm(dUserAddPdm, Lab_UserID.Text, Lab_FormName.Text) == 1)
                {
                    FunClass.OpenPage(Page, "QueryUserPopedom.aspx?pID=" + Tb_UserID.Text + "&pDisplayType=1");
                }
                else
                {
                    FunClass.ShowMessage(Page, "修改用户附加权限信息失败!");
                }
            }
		}
	}
}
