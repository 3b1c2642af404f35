/*
 * An ASP.NET page that adds or edits a directory entry under a document library. On the first
 * request, Page_Load reads pDirID, pDisplayType and pDocID from the query string to choose the
 * mode. Display types 0 and 1 prepare a new entry, using GetDirID to propose the next directory
 * number. Type 2 loads an existing entry through FileManageClass. Btn_Save_Click copies the form
 * into the shared DocDirInf field, then calls the add or modify routine. On success it opens
 * QueryCommFile.aspx with Hd_Type and Hd_DirID; otherwise it shows a message. Every SQL string
 * assembled in this page passes its values through SqlText.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using StructuralClass.FileManage;
using MiddleClass.FileManage;
using MiddleClass.DBFunction;

namespace FileManage
{
    public class DocDirsEdit : BasePageClass.BasePage
    {
        #region 控件
            protected Label Lab_DirID;
            protected Label Lab_DocID;
            protected Label Lab_DisplayType;
            protected HtmlInputHidden Hd_DirID;
            protected HtmlInputHidden Hd_Type;
            protected HtmlInputHidden Hd_ReadDept;
            protected TextBox Tb_DocName;
            protected RequiredFieldValidator RequiredFieldValidator1;
            protected TextBox Tb_DirID;
            protected TextBox Tb_ParentName;
            protected RequiredFieldValidator RequiredFieldValidator2;
            protected RequiredFieldValidator RequiredFieldValidator3;
            protected TextBox Tb_DirName;
            protected RequiredFieldValidator RequiredFieldValidator4;
            protected TextBox Tb_ReadDept;
            protected RequiredFieldValidator RequiredFieldValidator5;
            protected TextBox Tb_Remark;
            protected TextBox Tb_Creater;
            protected TextBox Tb_CreateDate;
            protected TextBox Tb_Modifyer;
            protected TextBox Tb_ModifyDate;
            protected Button Btn_Save;
        #endregion

        #region 
            DBFunctionClass DBFunClass = new DBFunctionClass();
            FileManageClass FileMClass = new FileManageClass();
            /// <summary>
            /// A fresh instance is created on every request, so the save handler fills it only from
            /// control values carried across the postback.
            /// </summary>
            DocDirInf dDirInf = new DocDirInf();
        #endregion

        #region 页面初始化
            protected void Page_Load(object sender, EventArgs e)
            {
                // Fields are filled only on the first request; on postback the user's edits are
                // kept.
                if (!Page.IsPostBack)
                {
                    // A missing pDirID becomes "0", which the add branch treats as having no
                    // parent directory.
                    Lab_DirID.Text = Request.QueryString["pDirID"] == null ? "0" : Request.QueryString["pDirID"].ToString();
                    Lab_DisplayType.Text = Request.QueryString["pDisplayType"] == null ? "0" : Request.QueryString["pDisplayType"].ToString();
                    Hd_DirID.Value = Lab_DirID.Text;

                    // Types 0 and 1 both mean adding a new directory; the save handler uses the
                    // same test.
                    if (Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
                    {
                        Lab_DocID.Text = Request.QueryString["pDocID"] == null ? "" : Request.QueryString["pDocID"].ToString();
                        Tb_DocName.Text = DBFunClass.GetQueryValue("select Title from File_DocDataBase where DocID='" + SqlText(Lab_DocID.Text) + "'");
                        Tb_DirID.Text = GetDirID(Lab_DirID.Text);
                        // The hidden fields chosen here become the pType and pID of the page
                        // opened after saving.
                        if (Lab_DirID.Text != "0")
                        {
                            Tb_ParentName.Text = DBFunClass.GetQueryValue("select DirName from File_DocDir where DirID='" + SqlText(Lab_DirID.Text) + "'");
                            Hd_Type.Value = "2";
                        }
                        else
                        {
                            Tb_ParentName.Text = "无父目录";
                            // At top level the return target is the library itself (pType 1, pID =
                            // DocID) instead of the parent directory (pType 2).
                            Hd_DirID.Value = Lab_DocID.Text;
                            Hd_Type.Value = "1";
                        }
                        // Requires Session["UserName"]; if it is missing, ToString throws.
                        Tb_Creater.Text = Session["UserName"].ToString();
                        Tb_CreateDate.Text = DateTime.Now.ToString();
                    }
                    else if (Lab_DisplayType.Text == "2")
                    {
                        // In edit mode pDirID names the entry being edited, not its parent.
                        dDirInf = FileMClass.GetDocDirInfo(Lab_DirID.Text);
                        Lab_DocID.Text = dDirInf.pDocID;
                        Tb_DocName.Text = dDirInf.pDocName;
                        Tb_DirID.Text = dDirInf.pDirID;
                        Tb_ParentName.Text = dDirInf.pParentName;
                        Tb_DirName.Text = dDirInf.pDirName;
                        Hd_ReadDept.Value = dDirInf.pReadDept;
                        Tb_ReadDept.Text = DBFunClass.GetDeptName(dDirInf.pReadDept);
                        Tb_Remark.Text = dDirInf.pRemark;
                        Tb_Creater.Text = dDirInf.pCreater;
                        Tb_CreateDate.Text = dDirInf.pCreateDate;
                        Tb_Modifyer.Text = dDirInf.pModifyer;
                        Tb_ModifyDate.Text = dDirInf.pModifyDate;
                        Hd_Type.Value = "2";
                    }
                    // The box only shows department names; the saved value is the id list in
                    // Hd_ReadDept.
                    Tb_ReadDept.Attributes.Add("readonly", "true");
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
        #endregion

        #region 获取新的档案目录编号
            /// <summary>
            /// Takes the largest existing DirID under the parent and adds one. Parent "0" with no
            /// children starts from "10" and yields "11". Parent "11" with no children starts from
            /// "1100" and yields "1101". An existing maximum of "1103" gives "1104".
            /// </summary>
            public string GetDirID(string sParentID)
            {
                string sCode = DBFunClass.GetQueryValue("select Max(DirID) as Code From File_DocDir Where ParentID='"
                    + SqlText(sParentID) + "'");
                if (sCode == null || sCode == "")
                {
                    if(sParentID == "0")
                        sCode = "10";
                    else
                        sCode = sParentID + "00";
                }
                // Each nesting level appends two digits. A code too long for Int32, or not
                // numeric, makes Convert.ToInt32 throw.
                int iCode = Convert.ToInt32(sCode);
                iCode++;
                string tCode = iCode.ToString();
                // Padding only changes one-digit results, for example "5" becomes "50".
                return tCode.PadRight(2, '0');
            }
        #endregion

        #region 保存
            protected void Btn_Save_Click(object sender, EventArgs e)
            {
                dDirInf.pDocID = Lab_DocID.Text;
                dDirInf.pDirID = Tb_DirID.Text;
                // The label holds the pDirID query value, which the add branch treats as the
                // parent.
                dDirInf.pParentID = Lab_DirID.Text;
                dDirInf.pDirName = Tb_DirName.Text;
                dDirInf.pReadDept = Hd_ReadDept.Value;
                dDirInf.pRemark = Tb_Remark.Text;
                dDirInf.pCreater = Tb_Creater.Text;
                dDirInf.pCreateDate = Tb_CreateDate.Text;

                //增加
                if (Lab_DisplayType.Text == "1" || Lab_DisplayType.Text == "0")
                {
                    // The auditor is copied from the owning library record rather than entered on
                    // the form.
                    dDirInf.pAuditer = DBFunClass.GetQueryValue("select Auditer from File_DocDataBase where DocID='" + SqlText(Lab_DocID.Text) + "'");
                    int Num = FileMClass.AddDocDirInfo(dDirInf);
                    // AddDocDirInfo returns 1 for success and 2 when the generated number already
                    // exists; any other value is reported as a general failure.
                    if (Num == 1)
                    {
                        FunClass.OpenPage(this.Page, "QueryCommFile.aspx?pType=" + Hd_Type.Value + "&pID=" + Hd_DirID.Value);
                    }
                    else if (Num == 2)
                    {
                        FunClass.ShowMessage(this.Page, "生成的文档库目录编号已经存在,请修改在保存!");
                    }
                    else
                    {
                        FunClass.ShowMessage(this.Page, "增加文档库目录失败!");
                    }
                }
                //修改
                else if (Lab_DisplayType.Text == "2")
                {
                    // The modifier and the time are taken at save time, replacing what was shown
                    // on the form.
                    dDirInf.pModifyer = Session["UserName"].ToString();
                    dDirInf.pModifyDate = DateTime.Now.ToString();
                    // The entry's own id from the query string is passed as the key of the record
                    // to update.
                    if (FileMClass.ModDocDirInfo(dDirInf, Lab_DirID.Text) == 1)
                    {
                        FunClass.OpenPage(this.Page, "QueryCommFile.aspx?pType=" + Hd_Type.Value + "&pID=" + Hd_DirID.Value);
                    }
                    else
                    {
                        FunClass.ShowMessage(this.Page, "修改文档库目录失败!");
                    }
                }
            }
        #endregion

        #region SQL文本转义
            /// <summary>
            /// A null value becomes an empty string, and each single quote is doubled so it stays
            /// inside the quoted SQL literal; for example "O'Neil" becomes "O''Neil".
            /// </summary>
            private static string SqlText(string sValue)
            {
                return sValue == null ? "" : sValue.Replace("'", "''");
            }
        #endregion
    }
}
