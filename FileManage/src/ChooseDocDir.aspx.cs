/*
 * Moves a document to another directory. The first request copies the system ID, document ID and
 * source directory ID from the query string into hidden fields. A later request whose hidden type
 * field holds "choose" passes these IDs and the target directory to DocMoveDirInfo. On success it
 * emits script that calls confirmClose; otherwise it shows a failure message.
 */
using System;
using System.Web;

using StructuralClass;

using MiddleClass;

public class FileManage_choosedocdir : ChoosePageClass.ChoosePage
{
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_SysID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_BDirID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_EDirID;
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_Type;
	protected System.Web.UI.HtmlControls.HtmlInputHidden Hd_DocID;	
	MiddleClass.FileManage.FileManageClass FileMClass = new MiddleClass.FileManage.FileManageClass();
	protected System.Web.UI.WebControls.Label Lab_OK;
	protected System.Web.UI.HtmlControls.HtmlForm FrmChooseDir;
	
	protected void Page_Load(object sender, System.EventArgs e)
	{
        // 在此处放置用户代码以初始化页面
		if(Hd_Type.Value=="choose")
		{
			MoveTree();
		}
		else
		{
			if(!IsPostBack)
			{
				// A missing parameter is stored as a single space rather than an empty string.
				Hd_DocID.Value=Request.QueryString["pDocID"]==null?" ":Request.QueryString["pDocID"].ToString();
				Hd_BDirID.Value=Request.QueryString["pDirID"]==null?" ":Request.QueryString["pDirID"].ToString();
				Hd_SysID.Value=Request.QueryString["pSysID"]==null?" ":Request.QueryString["pSysID"].ToString();
			}
		}
	}

	public void MoveTree()
	{
		StructuralClass.FileManage.DocMoveDirInf dDocMoveDirInf = new StructuralClass.FileManage.DocMoveDirInf();
		dDocMoveDirInf.pFileID = Hd_SysID.Value;
		dDocMoveDirInf.pBDirID = Hd_BDirID.Value;
		dDocMoveDirInf.pEDirID = Hd_EDirID.Value;
		dDocMoveDirInf.pOperName = Session["UserName"].ToString();
		dDocMoveDirInf.pRemarks = "";

		if(FileMClass.DocMoveDirInfo(dDocMoveDirInf)==1)
		{
			// The three IDs are joined with '@', e.g. "5@11@1201". JavaScript encoding keeps any
			// quotes in them from breaking the script literal.
			string Str = Hd_SysID.Value +'@'+Hd_BDirID.Value  +'@'+Hd_EDirID.Value;
			Lab_OK.Text = Lab_OK.Text="<script>confirmClose('"+HttpUtility.JavaScriptStringEncode(Str)+"');</script>";
		}
		else
			FunClass.ShowMessage(this.Page,"文档移动存放目录失败!");
		
	}
}
