/*
 * Adds a department under a parent or edits an existing one, choosing the mode from the
 * pDisplayType query value. Page_Load fills the text boxes only on the first request and keeps the
 * id and mode in labels. Btn_Save_Click reads those labels back on postback to choose the add or
 * modify call. A successful save opens the department list for the same id; any other result shows
 * a message.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GcPopedom;
using NormeZa.Web.ChooseDbGrid;
using NormeZa.Web.Pagination;
namespace FrameWork.Popedom
{
    public partial class DeptsEdit :BasePageClass.BasePage,System.Web.SessionState.IRequiresSessionState
    {       
        /// <summary>
        /// A new instance is created for each request, so on a save postback it holds only what
        /// Btn_Save_Click copies from the text boxes, not what Page_Load loaded earlier.
        /// </summary>
        GcPopedom.PdmClassStructuralClass.DeptInf dSDeptInf=new GcPopedom.PdmClassStructuralClass.DeptInf();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // A missing pDeptID becomes "0", meaning no parent when adding; when editing it is
                // the department being edited and later the key passed to ModDeptInfo.
                Lab_DeptID.Text = Request.QueryString["pDeptID"] == null ? "0" : Request.QueryString["pDeptID"].ToString();
                Lab_DisplayType.Text = Request.QueryString["pDisplayType"] == null ? "0" : Request.QueryString["pDisplayType"].ToString();

                if (Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
                {
                    if (Lab_DeptID.Text != "0")
                    {
                        Tb_ParentName.Text=PdmClass.GetCodeToName("DeptName", "select * from Base_Department where DeptID='" + Lab_DeptID.Text.Replace("'", "''") + "'");
                        Tb_ParentID.Text = Lab_DeptID.Text;
                        Tb_DeptID.Text = PdmClass.GetDeptID(Lab_DeptID.Text);
                    }
                    else
                    {
                        Tb_ParentName.Text = "无上级部门";
                        Tb_ParentID.Text = Lab_DeptID.Text;
                        // A top-level department always starts with code "01", and its parent id
                        // stays "0".
                        Tb_DeptID.Text = "01";
                    }
                }
                else if (Lab_DisplayType.Text == "2")
                {
                    dSDeptInf = PdmClass.GetDeptInfo(Lab_DeptID.Text);
                    Tb_DeptID.Text = dSDeptInf.pDeptID;
                    Tb_DeptName.Text = dSDeptInf.pDeptName;
                    Tb_ParentID.Text=dSDeptInf.pParentID;
                    Tb_ParentName.Text=dSDeptInf.pParentName;
                    Tb_Remarks.Text=dSDeptInf.pRemarks;
                    // The code is locked because the update is keyed on Lab_DeptID rather than on
                    // this text box.
                    Tb_DeptID.ReadOnly = true;
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }
        
        protected void Btn_Save_Click(object sender, EventArgs e)
        {
            dSDeptInf.pDeptID = Tb_DeptID.Text;
            dSDeptInf.pDeptName = Tb_DeptName.Text;
            dSDeptInf.pParentID = Tb_ParentID.Text;
            dSDeptInf.pParentName = Tb_ParentName.Text;
            dSDeptInf.pRemarks = Tb_Remarks.Text;

            if (Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
            {
                // Return code 1 means added, 2 means the entered code already exists, and any
                // other value is reported as a failure.
                int i = PdmClass.AddDeptInfo(dSDeptInf);
                if (i == 1)
                {
                    FunClass.OpenPage(Page, "QueryDepts.aspx?pID=" + Lab_DeptID.Text);
                }
                else if (i == 2)
                {
                    FunClass.ShowMessage(Page, "输入的部门编码已经存在,请修改在保存!");
                }
                else
                {
                    FunClass.ShowMessage(Page, "增加部门信息失败!");
                }
            }
            else if(Lab_DisplayType.Text == "2")
            {
                if (PdmClass.ModDeptInfo(dSDeptInf, Lab_DeptID.Text) == 1)
                {
                    FunClass.OpenPage(Page, "QueryDepts.aspx?pID=" + Lab_DeptID.Text);
                }
                else
                {
                    FunClass.ShowMessage(Page, "修改部门信息失败!");
                }
            }
        }
    }
}
