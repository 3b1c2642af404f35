/*
 * Returns the document directory tree as XML for the pDocID query value, using "0" when it is
 * absent. Postbacks write nothing.
 */
using System;
using System.Web;

using StructuralClass;

public class FileManage_DocTreeManage : BasePageClass.BasePage
{
	MiddleClass.FileManage.FileManageClass FileMClass = new MiddleClass.FileManage.FileManageClass();
	protected void Page_Load(object sender, System.EventArgs e)
	{
        // 在此处放置用户代码以初始化页面
		Response.ContentType="text/xml";
		if(!IsPostBack)
		{
			Page.Response.Write(FileMClass.BuildDocDirTreeList(Request.QueryString["pDocID"]==null?"0":Request.QueryString["pDocID"].ToString()));				
		}
	}

}
