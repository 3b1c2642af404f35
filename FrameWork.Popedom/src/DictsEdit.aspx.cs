/*
 * Adds or edits one entry of a named data dictionary, choosing the mode from pDisplayType. On
 * first load it keeps the code, dictionary name and mode from the query string in labels and, in
 * edit mode, fills the form from the stored entry. Btn_Save_Click copies the form into the entry
 * object and either adds it or updates the entry keyed by the original code and dictionary name.
 * It then returns to the dictionary list for that dictionary name.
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
    public partial class DictsEdit : BasePageClass.BasePage, System.Web.SessionState.IRequiresSessionState
    {
        GcPopedom.PdmClassStructuralClass.DictInf dSDictInf=new GcPopedom.PdmClassStructuralClass.DictInf();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Missing values default to code "0", an empty dictionary name and mode "0"; in
                // add mode only the dictionary name is prefilled.
                Lab_Code.Text = Request.QueryString["pCode"] == null ? "0" : Request.QueryString["pCode"].ToString();
                Lab_DictName.Text = Request.QueryString["pDictName"] == null ? "" : Request.QueryString["pDictName"].ToString();
                Lab_DisplayType.Text = Request.QueryString["pDisplayType"] == null ? "0" : Request.QueryString["pDisplayType"].ToString();

                if (Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
                {
                    Tb_DictName.Text = Lab_DictName.Text;
                }
                else if (Lab_DisplayType.Text == "2")
                {
                    dSDictInf=PdmClass.GetDictInfo(Lab_Code.Text, Lab_DictName.Text);
                    Tb_Code.Text = dSDictInf.pCode;
                    Tb_DictName.Text=dSDictInf.pDictName;
                    Tb_Name.Text = dSDictInf.pName;

                    // A blank stored flag selects the last item of Dd_Flag; a non-blank flag is
                    // selected by value, so it has to match one of the list's item values.
                    if (dSDictInf.pFlag.Trim() != "")
                    {
                        Dd_Flag.SelectedValue = dSDictInf.pFlag;
                    }
                    else
                    {
                        Dd_Flag.SelectedIndex = Dd_Flag.Items.Count - 1;
                    }

                    Tb_Remarks.Text = dSDictInf.pRemarks;
                    Tb_Code.ReadOnly = true;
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
            dSDictInf.pCode=Tb_Code.Text;
            dSDictInf.pDictName=Tb_DictName.Text;
            dSDictInf.pName=Tb_Name.Text;
            dSDictInf.pFlag=Dd_Flag.SelectedValue;
            dSDictInf.pRemarks=Tb_Remarks.Text;
            
            if (Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
            {
                // 1 means added, 2 means the entered code already exists, and any other value is
                // reported as a failure.
                int i = PdmClass.AddDictInfo(dSDictInf);
                if (i == 1)
                {
                    FunClass.OpenPage(Page, "QueryDicts.aspx?pID=" + Lab_DictName.Text + "&pType=Return");
                }
                else if (i == 2)
                {
                    FunClass.ShowMessage(Page, "输入的字典编号已经存在,请修改在保存!");
                }
                else
                {
                    FunClass.ShowMessage(Page, "增加数据字典失败!");
                }
            }
            else if (Lab_DisplayType.Text == "2")
            {
                // The labels supply the original code and dictionary name as the key, so the row
                // is found even if the dictionary name box was changed.
                if (PdmClass.ModDictInfo(dSDictInf, Lab_Code.Text, Lab_DictName.Text) == 1)
                {
                    FunClass.OpenPage(Page, "QueryDicts.aspx?pID=" + Lab_DictName.Text + "&pType=Return");
                }
                else
                {
                    FunClass.ShowMessage(Page, "修改数据字典失败!");
                }
            }
        }
    }
}
