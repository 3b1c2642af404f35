using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using StructuralClass.FileManage;
using MiddleClass.FileManage;
using ChoosePageClass;

/// <summary>
/// Summary description for chooseuserdir.
/// </summary>
public class FileManage_chooseuserdir : ChoosePage
{
	FileManageClass FileMClass   = new FileManageClass() ;		
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_SysID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_BDirID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_EDirID;
	protected System.Web.UI.WebControls.Label Lab_OK;
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_Type;
	protected System.Web.UI.HtmlControls.HtmlForm FrmChooseDir;

	protected void Page_Load(object sender, System.EventArgs e)
	{
		// Put user code to initialize the page here
		if(Hd_Type.Value=="choose")
		{
			MoveTree();
		}
		else
		{
			if (!IsPostBack)
			{
				Hd_BDirID.Value   =(Request.QueryString["pDirID"]==null)?" ":Request.QueryString["pDirID"].ToString();
				Hd_SysID.Value    =(Request.QueryString["pSysID"]==null)?" ":Request.QueryString["pSysID"].ToString();
			}
		}

	}

	#region Web Form Designer generated code
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		//
		InitializeComponent();
		base.OnInit(e);
	}
	
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{    

	}
	#endregion
	/// <summary>
	/// 移动用户文件目录
	/// </summary>
	public void MoveTree()
	{
		UserMoveDirInf  dUserMoveDir=new UserMoveDirInf();
		dUserMoveDir.pFileID             =Hd_SysID.Value;
		dUserMoveDir.pBDirID             =Hd_BDirID.Value;
		dUserMoveDir.pEDirID             =Hd_EDirID.Value;
		dUserMoveDir.pOperName           =Session["UserName"].ToString();
		dUserMoveDir.pRemarks            ="";
		int iMove                        =FileMClass.UserMoveDirInfo(dUserMoveDir);
		if(iMove==1)
		{
			string RetStr                = Hd_SysID.Value+"@"+Hd_BDirID.Value+"@"+Hd_EDirID.Value;
			Lab_OK.Text = Lab_OK.Text    = "<script>confirmClose('"+HttpUtility.JavaScriptStringEncode(RetStr)+ "');</script>";
		}
		else
		{
			FunClass.ShowMessage(this.Page,"文档移动存放目录失败!");
		}
	}

}
