/*
 * Builds the dashboard's six file lists on first load. It assembles one SQL batch of six SELECT
 * statements from the session's department number, user ID and role code. The batch runs through
 * PdmClass.GetQueryDataSet, and the returned tables are read by position in statement order. Each
 * table becomes an HTML table with alternating row colours, written into its own table cell. The
 * lists are visible document files, the user's own files, files shared with the user, operation
 * counts on files the user created, and the most read and most downloaded document files. Nothing
 * is rebuilt on postback.
 */
namespace FrameWork.ComForm
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using BasePageClass;

	/// <summary>
	///		主控台页面类型定义
	/// </summary>
	public class DeskMain : BasePage
	{
        protected System.Web.UI.WebControls.Panel Pnl_analyse;
        /// <summary>
        /// The six cells below each receive one generated HTML table: Td_DocFile gets Tables[0],
        /// Td_UserFile Tables[1], Td_ShareFile Tables[2], Td_UserFileStat Tables[3], Td_DocRead
        /// Tables[4] and Td_DocDown Tables[5].
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_DocRead;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_DocDown;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_DocFile;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_UserFile;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_ShareFile;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td_UserFileStat;
        protected System.Web.UI.WebControls.Label Lab_ProgramName;
        protected System.Web.UI.WebControls.Label Lab_Copyright;
        protected System.Web.UI.WebControls.Label Lab_Version;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The queries and HTML building run only on the first request for the page, not on
            // postbacks.
            if (!Page.IsPostBack) //装入首次页面码
            {
                Lab_ProgramName.Text="理引企业电子文档库系统";
                Lab_Copyright.Text="版权所有:理引商务";
                Lab_Version.Text="软件版本:1.3 ";
                // The session flag is trimmed and lowercased before comparing, so "False " also
                // counts; any other value keeps the plain version text. A missing IsReg key makes
                // ToString throw, as does a missing DepartNo, UserID or RoleCode further down.
                if(Session["IsReg"].ToString().Trim().ToLower()=="false")
                {
                    Lab_Version.Text="软件版本:1.3 , 软件未注册";
                }
                string SqlStr;
                string StrRightSql;
                string DeptStr;
                string UserIDStr;
                int len;
                // Single quotes are doubled so the values can sit inside SQL string literals. The
                // department number is handled as a code of two-character segments, each segment
                // one level deeper in the hierarchy.
                DeptStr=Session["DepartNo"].ToString().Replace("'","''");
                UserIDStr=Session["UserID"].ToString().Replace("'","''");
                // len is the number of two-character segments; integer division drops an odd
                // trailing character. For "010203", len is 3.
                len=DeptStr.Length/2;
                // Permission test for document files, opened without its leading "(": a file is
                // visible when ReadDept is exactly '01', when the user ID is an element of the
                // comma-separated Auditer list, or when the department is an element of ReadDept.
                // Wrapping both sides in commas makes ",0102," match only a whole element, so
                // "0102" does not match "010203".
                StrRightSql=" ReadDept='01' or ','+Auditer+',' like '%,"+ UserIDStr+",%' or ','+ReadDept+',' like '%,"+DeptStr+",%'";
                // Adds every ancestor department by cutting two characters at a time, stopping
                // before the empty string. "010203" (len 3) adds "0102" at i=1 and "01" at i=2; a
                // two-character department adds nothing.
                for(int i=1;i<=len-1;i++)
                {
                    StrRightSql=StrRightSql+" or ','+ReadDept+',' like '%,"+DeptStr.Substring(0,DeptStr.Length-i*2)+",%'";
                }
                // Closes the OR group and ANDs a second requirement: the lowercased user ID is an
                // element of Auditer, or state is '12'. StrRightSql is only valid SQL after a "("
                // prefix, as each statement that uses it supplies.
                StrRightSql=StrRightSql+ ") and (CHARINDEX('," + UserIDStr.ToLower() + ",',','+Auditer+',') > 0 or state='12') ";
                // Result set 0: the six highest SysID document files that pass the permission
                // test, with state used below for the unreviewed mark.
                SqlStr="select top 6 SysID,FileName,FileSize,state,FileImage from vFile_DocFiles where ("+StrRightSql+" order by SysID desc;";
                // Result set 1: the six highest SysID files in directories whose UserID is the
                // current user, joined through DirID.
                SqlStr=SqlStr+"select top 6 uf.SysID,uf.FileName,uf.FileSize,uf.FileImage from File_UserFiles uf,File_UserDir ur where uf.DirID=ur.DirID and ur.UserID='" + UserIDStr.ToLower() + "' order by SysID desc ;";
                string AuthorFiles;
                // Share condition on File_UserShareFiles with the same department and ancestor
                // matching, but on DeptID. Isnull turns a NULL column into a single space, so the
                // concatenated string is never NULL.
                AuthorFiles=" Isnull(DeptID,' ')='01' or ','+Isnull(DeptID,' ')+',' like '%,"+ DeptStr+",%' ";
                for(int i=1;i<=len-1;i++)
                {
                    AuthorFiles=AuthorFiles+" or ','+Isnull(DeptID,' ')+',' like '%,"+DeptStr.Substring(0,DeptStr.Length-i*2)+",%' ";
                }
                // Completes the share subquery: an entry also applies when the session role code
                // is an element of RoleCode or the user ID is an element of UserID. The "or"
                // relies on the trailing space already in AuthorFiles.
                AuthorFiles="select FileID from File_UserShareFiles where  "+AuthorFiles+"or ','+Isnull(RoleCode,' ')+',' like '%,"+Session["RoleCode"].ToString().Replace("'","''")+",%' or ','+Isnull(UserID,' ')+',' like '%,"+ UserIDStr+",%'";
                // Result set 2: the six highest SysID user files whose SysID appears among the
                // shared FileIDs.
                SqlStr=SqlStr+"select top 6 SysID,FileName,FileSize,FileImage from File_UserFiles where SysID in("+ AuthorFiles+") "+" order by SysID desc;";
                 // Result set 3: log rows counted per FileID and Type, for files the user created,
                 // highest count first. A file can appear twice, once per Type.
                 SqlStr=SqlStr+"select top 6 ol.OperNum,ol.Type,uf.SysID,uf.FileName,uf.FileSize,uf.FileImage from (select isnull(count(1),0) as OperNum,FileID,Type from File_UserOperLog group by FileID,Type)ol,File_UserFiles uf where ol.FileID=uf.SysID and uf.CreateID='" + UserIDStr.ToLower() + "' order by operNum desc ;";
                // Result set 4: the eight visible document files with the most Type '11' log rows.
                // The derived table repeats the permission test, and the ") b" closes its
                // parenthesis.
                SqlStr=SqlStr+"select top 8 a.OperNum,b.SysID,b.FileName,b.FileSize,b.FileImage from  (select isnull(count(1),0) as OperNum,FileID from File_DocOperLog where Type='11' group by FileID) a, (select * from vFile_DocFiles where ("+StrRightSql+") b where b.SysID=a.FileID  order by a.operNum desc ;";
                // Result set 5: the same ranking for Type '12' log rows, shown as downloads below.
                SqlStr=SqlStr+"select top 8 a.OperNum,b.SysID,b.FileName,b.FileSize,b.FileImage from  (select isnull(count(1),0) as OperNum,FileID from File_DocOperLog where Type='12' group by FileID) a, (select * from vFile_DocFiles where ("+StrRightSql+") b where b.SysID=a.FileID  order by a.operNum desc ;";
                string str;
                str="";
                DataSet dt =new DataSet();
                // The loops below read Tables[0] to Tables[5] by position. Adding, removing or
                // reordering a statement in SqlStr shifts every later index and puts lists in the
                // wrong cells.
                dt=PdmClass.GetQueryDataSet(SqlStr);
                DataRowCollection dtRow=dt.Tables[0].Rows;
                for(int i=0;i<=dtRow.Count-1;i++)
                {
                    string strstate;
                    strstate="";
                    // Only state "11" gets the unreviewed suffix; every other state shows the name
                    // alone.
                    if(dtRow[i]["state"].ToString()=="11")
                    {
                        strstate="[未审核]";
                    }
                    // Even rows are white and odd rows #e3e8f2. The two branches differ only in
                    // colour, so any markup change must be made in both.
                    if(i%2==0)
                    {
                        // FileImage is written as markup ahead of the link, while FileName is
                        // HtmlEncoded. SysID is placed unquoted into a ShowDocFileDetail call that
                        // the client page must define.
                        str=str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowDocFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+strstate+"</a></td><td width='60' bgColor=#ffffff>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";
                    }
                    else
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#e3e8f2 height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowDocFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+strstate+"</A></td><td width='60' bgColor=#e3e8f2>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";

                    }
                }
                // One-pixel spacer rows are added before and after the rows, so an empty result
                // still yields a table holding just the two spacers.
                str="<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>"+str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>";
                Td_DocFile.InnerHtml="<table cellSpacing=1 cellPadding=2 width=100% border=0>"+str+"</table>";
                str="";
                // User-file rows link to ShowUserFileDetail instead and carry no state suffix.
                dtRow=dt.Tables[1].Rows;
                for(int i=0;i<=dtRow.Count-1;i++)
                {
                    if(i%2==0)
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowUserFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+"</a></td><td width='60' bgColor=#ffffff>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";
                    }
                    else
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#e3e8f2 height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowUserFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+"</A></td><td width='60' bgColor=#e3e8f2>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";

                    }
                }
                str="<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>"+str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>";
                Td_UserFile.InnerHtml="<table cellSpacing=1 cellPadding=2 width=100% border=0>"+str+"</table>";
                str="";
                // Shared files use the same layout as the user's own files, with the same
                // ShowUserFileDetail link.
                dtRow=dt.Tables[2].Rows; 
                for(int i=0;i<=dtRow.Count-1;i++)
                {
                    if(i%2==0)
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowUserFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+"</a></td><td width='60' bgColor=#ffffff>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";
                    }
                    else
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#e3e8f2 height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowUserFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+"</A></td><td width='60' bgColor=#e3e8f2>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";

                    }
                }
                str="<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>"+str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>";
                Td_ShareFile.InnerHtml="<table cellSpacing=1 cellPadding=2 width=100% border=0>"+str+"</table>";
                str="";
                dtRow=dt.Tables[3].Rows;
                for(int i=0;i<=dtRow.Count-1;i++)
                {
                    string str1;
                    str1="";
                    // Type "11" is labelled as a read count and any other Type as a download
                    // count. For example, Type "11" with OperNum 5 gives "[阅读(5)]".
                    if(dtRow[i]["Type"].ToString()=="11")
                    {
                        str1="[阅读("+dtRow[i]["OperNum"].ToString()+")]";
                    }
                    else
                    {
                        str1="[下载("+dtRow[i]["OperNum"].ToString()+")]";
                    }
                    if(i%2==0)
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowUserFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+str1+"</a></td><td width='60' bgColor=#ffffff>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";
                    }
                    else
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#e3e8f2 height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowUserFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+str1+"</A></td><td width='60' bgColor=#e3e8f2>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";

                    }
                }
                str="<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>"+str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>";
                Td_UserFileStat.InnerHtml="<table cellSpacing=1 cellPadding=2 width=100% border=0>"+str+"</table>";
                str="";
                // Every row here is labelled as a read count, since this set is limited to Type
                // '11'.
                dtRow=dt.Tables[4].Rows;
                for(int i=0;i<=dtRow.Count-1;i++)
                {
                    string str1;
                    str1="";
                    str1="[阅读("+dtRow[i]["OperNum"].ToString()+")]";
                    if(i%2==0)
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowDocFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+str1+"</a></td><td width='60' bgColor=#ffffff>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";
                    }
                    else
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#e3e8f2 height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowDocFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+str1+"</A></td><td width='60' bgColor=#e3e8f2>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";

                    }
                }
                str="<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>"+str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>";
                Td_DocRead.InnerHtml="<table cellSpacing=1 cellPadding=2 width=100% border=0>"+str+"</table>";
                str="";
                // Every row here is labelled as a download count, matching the Type '12' filter of
                // this set.
                dtRow=dt.Tables[5].Rows;
                for(int i=0;i<=dtRow.Count-1;i++)
                {
                    string str1;
                    str1="";
                    str1="[下载("+dtRow[i]["OperNum"].ToString()+")]";
                    if(i%2==0)
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowDocFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+str1+"</a></td><td width='60' bgColor=#ffffff>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";
                    }
                    else
                    {
                        str=str+"<tr><td vAlign=middle align=left bgColor=#e3e8f2 height=22>"+dtRow[i]["FileImage"].ToString();
                        str=str+"<a href='javascript:;'  onclick='javascript:ShowDocFileDetail("+dtRow[i]["SysID"].ToString()+");'> ";
                        str=str+HttpUtility.HtmlEncode(dtRow[i]["FileName"].ToString())+str1+"</A></td><td width='60' bgColor=#e3e8f2>("+FrameWork.ComClass.FunClass.ShowSizeCs(Convert.ToDouble(dtRow[i]["FileSize"]))+")</td></tr>";

                    }
                }
                str="<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>"+str+"<tr><td vAlign=middle align=left bgColor=#ffffff height=1 colspan=2></td></tr>";
                Td_DocDown.InnerHtml="<table cellSpacing=1 cellPadding=2 width=100% border=0>"+str+"</table>";
            }

        }//end Page_Load主载装入事件定义


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}//end OnInit方法定义
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		
		}//end InitializeComponent方法定义
		#endregion
	}
}
