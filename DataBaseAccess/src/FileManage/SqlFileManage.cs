/*
 * Stores and reads file-management data in SQL Server: role upload settings, shared document bases
 * with their directory trees and files, per-user directory trees and files, operation logs, move
 * records and sharing. All database access goes through the single connection in sqlCon. Each
 * method opens it, or lets SqlDataAdapter.Fill open it, and closes it before returning, so calls
 * on one instance must not overlap. Most writes return an int code: 1 when the command ran, 0 when
 * it threw, and 2 when a pre-check found a duplicate key or dependent rows. Reads copy columns
 * into the matching info object, and the tree builders recurse through directory rows to produce
 * nested XML item elements.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataBaseAccess.SqlConnect;
using InterfaceClass.FileManage;
using StructuralClass.FileManage;
using DataBaseAccess.DBFunction;
namespace DataBaseAccess.FileManage
{
	/// <summary>
	/// SqlFileManage 的摘要说明。
	/// </summary>
	public class SqlFileManage:FileManageInterface
	{
		/// <summary>
		/// Shared by every method. Each method opens this one connection and closes it in finally.
		/// A method may call another opening helper, such as GetScalarValue, only while the
		/// connection is closed, because SqlConnection.Open throws on an already open connection.
		/// </summary>
		private SqlConnectClass sqlCon=new SqlConnectClass();
		private SqlFunction sqlFun=new SqlFunction();
		public SqlFileManage()
		{		
		}
		/// <summary>
		/// Binds every value as VarChar and turns null into an empty string. A null property is
		/// therefore stored as '' rather than DBNull, and non-text columns receive text for SQL
		/// Server to convert.
		/// </summary>
		private void AddPara(SqlCommand cmd,string sName,string sValue)
		{
			SqlParameter para=new SqlParameter(sName,SqlDbType.VarChar);
			para.Value=sValue==null?"":sValue;
			cmd.Parameters.Add(para);
		}
		private void AddParas(SqlCommand cmd,string[] nameValues)
		{
			for(int i=0;i+1<nameValues.Length;i+=2)
			{
				AddPara(cmd,nameValues[i],nameValues[i+1]);
			}
		}
		/// <summary>
		/// Opens the shared connection and returns the first column of the first row, or null when
		/// there is no row. The connection is closed even when the query throws. Used for the
		/// count(*) pre-checks, which always yield one row.
		/// </summary>
		private object GetScalarValue(string strSql,params string[] nameValues)
		{
			sqlCon.SqlCon.Open();
			SqlCommand cmd=new SqlCommand(strSql,sqlCon.SqlCon);
			AddParas(cmd,nameValues);
			try
			{
				return cmd.ExecuteScalar();
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();
			}
		}
		/// <summary>
		/// Does not open the connection itself. SqlDataAdapter.Fill opens a closed connection and
		/// closes it again when done, so the table is fully loaded and the connection is closed on
		/// return. GetDocDirList and GetUserDirList rely on this to run further queries for each
		/// row.
		/// </summary>
		private DataTable GetDataTable(string strSql,params string[] nameValues)
		{
			SqlCommand cmd=new SqlCommand(strSql,sqlCon.SqlCon);
			AddParas(cmd,nameValues);
			SqlDataAdapter da=new SqlDataAdapter(cmd);
			DataTable dt=new DataTable();
			try
			{
				da.Fill(dt);
			}
			finally
			{
				da.Dispose();
				cmd.Dispose();
			}
			return dt;
		}
		#region FileConfig
		/// <summary>
		/// Reads the File_Config row for SRoleCode. If several rows match, the last one read
		/// overwrites the earlier ones; if none match, the fields keep whatever a new FileConfigInf
		/// starts with. Any exception sets pRoleCode to "0", which is the failure mark callers can
		/// test.
		/// </summary>
		public FileConfigInf GetFileConfigInf(string SRoleCode)
		{
			FileConfigInf sFileConfigInf=new FileConfigInf();
			string strCom="";
			//查询语句
			strCom="select * from File_Config where RoleCode=@RoleCode";
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@RoleCode",SRoleCode);
			try
			{
				// 执行SQL语句
				SqlDataReader dr=cmd.ExecuteReader();
				while (dr.Read())
				{
					sFileConfigInf.pRoleCode=dr["RoleCode"].ToString();
					sFileConfigInf.pRoleName=dr["RoleName"].ToString();
					sFileConfigInf.pUpLoadComm=dr["UpLoadComm"].ToString();
					sFileConfigInf.pUpLoadUser=dr["UpLoadUser"].ToString();
					sFileConfigInf.pUserSpace=dr["UserSpace"].ToString();
					sFileConfigInf.pFileSize=dr["FileSize"].ToString();
				}
				dr.Close();
			}
			catch
			{
				sFileConfigInf.pRoleCode="0";
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return sFileConfigInf;
		}

		/// <summary>
		/// Returns 2 without writing when a row with the same RoleCode already exists, 1 after the
		/// insert ran, and 0 if the insert threw. The count query closes the connection before the
		/// insert reopens it, because both use sqlCon.
		/// </summary>
		public int AddFileConfigInf(FileConfigInf SFileConfigInf)
		{
			int ExeReturnVale=0;
			//判断该编码是否已经存在;
			string strSql="select isnull(count(*),0) as countnum from File_Config where RoleCode=@RoleCode";
			// ExecuteScalar gives the count, and any value of 1 or more stops the insert.
			if(Convert.ToInt16(GetScalarValue(strSql,"@RoleCode",SFileConfigInf.pRoleCode))>=1)
			{
				ExeReturnVale=2;
				return ExeReturnVale;
			}
			string strCom="insert into File_Config(RoleCode,RoleName,UpLoadComm,UpLoadUser,UserSpace,FileSize) "+
				"values(@RoleCode,@RoleName,@UpLoadComm,@UpLoadUser, @UserSpace , @FileSize )";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);			
			AddPara(cmd,"@RoleCode",SFileConfigInf.pRoleCode);
			AddPara(cmd,"@RoleName",SFileConfigInf.pRoleName);
			AddPara(cmd,"@UpLoadComm",SFileConfigInf.pUpLoadComm);
			AddPara(cmd,"@UpLoadUser",SFileConfigInf.pUpLoadUser);
			AddPara(cmd,"@UserSpace",SFileConfigInf.pUserSpace);
			AddPara(cmd,"@FileSize",SFileConfigInf.pFileSize);
			//执行
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				// 1 only means the statement executed; the number of affected rows is not checked.
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Updates the row keyed by the SRoleCode argument, not by SFileConfigInf.pRoleCode, so the
		/// role code itself never changes here. Returns 1 whenever the statement ran, including
		/// when no row matched.
		/// </summary>
		public int ModFileConfigInf(FileConfigInf SFileConfigInf,string SRoleCode)
		{
			int ExeReturnVale=0;
			string strCom="update File_Config ";
			strCom+=" set RoleName = @RoleName, UpLoadComm = @UpLoadComm, UpLoadUser = @UpLoadUser, UserSpace = @UserSpace, FileSize = @FileSize  ";
			strCom+=" where RoleCode=@RoleCode";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@RoleName",SFileConfigInf.pRoleName);
			AddPara(cmd,"@UpLoadComm",SFileConfigInf.pUpLoadComm);
			AddPara(cmd,"@UpLoadUser",SFileConfigInf.pUpLoadUser);
			AddPara(cmd,"@UserSpace",SFileConfigInf.pUserSpace);
			AddPara(cmd,"@FileSize",SFileConfigInf.pFileSize);
			AddPara(cmd,"@RoleCode",SRoleCode);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Returns 1 once the delete runs, whether or not a row matched, and 0 only if it throws.
		/// No dependent-row check is made here, unlike DelDocDBInf and DelDocDirInf.
		/// </summary>
		public int DelFileConfigInf(string SRoleCode)
		{
			int ExeReturnVale=0;
			string strCom="delete File_Config where RoleCode=@RoleCode";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@RoleCode",SRoleCode);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}
		#endregion
		#region DocDir
		/// <summary>
		/// Collects the TreeView column of each visible vFile_DocTree row, each followed by "\r". A
		/// row matches when ReadDept is '01', when pUserID is one entry of the comma-separated
		/// Auditer list, or when ReadDept's list holds the department or one of its ancestors.
		/// Wrapping both sides in commas makes only whole entries match: user "u2" matches
		/// ",u1,u2," but not ",u1,u22,". Errors propagate to the caller because there is no catch.
		/// </summary>
		public string GetEnterpseTree(string pDeptID,string pUserID)
		{
			string strTree="";
			string strSql="select * from vFile_DocTree where ReadDept='01' or ','+Auditer+',' like '%,'+@UserID+',%' or ','+ReadDept+',' like '%,'+@DeptID+',%'";
			// Department IDs are read as two characters per level. For "010203", iDepth is 3, so
			// the loops add @DeptID1 = "0102" and @DeptID2 = "01". For the odd length "01020",
			// iDepth is 2 and @DeptID1 = "010".
			int iDepth=pDeptID.Length/2;
			for(int i=1;i<iDepth;i++)
			{
				// This loop only adds parameter names to the query text. The values are bound in
				// the second loop with the same index i, so both loops must keep the same bounds.
				strSql+=" or ','+ReadDept+',' like '%,'+@DeptID"+i+"+',%'";
			}
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strSql,sqlCon.SqlCon);
			AddPara(cmd,"@UserID",pUserID);
			AddPara(cmd,"@DeptID",pDeptID);
			for(int i=1;i<iDepth;i++)
			{
				// Cuts i*2 characters off the end to get the ancestor at level i. The loop bound
				// keeps the substring length at 2 or more for even lengths, and 3 or more for odd
				// ones.
				AddPara(cmd,"@DeptID"+i,pDeptID.Substring(0,pDeptID.Length-i*2));
			}
			try
			{
				SqlDataReader dr=cmd.ExecuteReader();
				while (dr.Read())
				{
					strTree=strTree+dr["TreeView"].ToString()+"\r";
				}
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return strTree;
		}
		/// <summary>
		/// Same pattern as GetFileConfigInf, applied to File_DocDataBase: the last matching row
		/// wins, and pDocID becomes "0" if reading throws.
		/// </summary>
		public DocDBInf GetDocDBInf(string SDocID)
		{
			DocDBInf sDocDBInf=new DocDBInf();
			string strCom="";
			//查询语句
			strCom="select * from File_DocDataBase where DocID=@DocID";
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@DocID",SDocID);
			try
			{
				// 执行SQL语句
				SqlDataReader dr=cmd.ExecuteReader();
				while (dr.Read())
				{
					sDocDBInf.pDocID=dr["DocID"].ToString();
					sDocDBInf.pTitle=dr["Title"].ToString();
					sDocDBInf.pDocType=dr["DocType"].ToString();
					sDocDBInf.pAuditer=dr["Auditer"].ToString();
					sDocDBInf.pReadDept=dr["ReadDept"].ToString();
					sDocDBInf.pCreater=dr["Creater"].ToString();
					sDocDBInf.pCreateDate=dr["CreateDate"].ToString();
					sDocDBInf.pModifyer=dr["Modifyer"].ToString();
					sDocDBInf.pModifyDate=dr["ModifyDate"].ToString();
					sDocDBInf.pRemark=dr["Remark"].ToString();
				}
				dr.Close();
			}
			catch
			{
				sDocDBInf.pDocID="0";
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return sDocDBInf;
		}

		/// <summary>
		/// Returns 2 if DocID already exists. Modifyer and ModifyDate are not part of the insert
		/// and are written only by ModDocDBInf.
		/// </summary>
		public int AddDocDBInf(DocDBInf SDocDBInf)
		{
			int ExeReturnVale=0;
			//判断该编码是否已经存在;
			string strSql="select isnull(count(*),0) as countnum from File_DocDataBase where DocID=@DocID";
			if(Convert.ToInt16(GetScalarValue(strSql,"@DocID",SDocDBInf.pDocID))>=1)
			{
				ExeReturnVale=2;
				return ExeReturnVale;
			}
			string strCom="insert into File_DocDataBase(DocID,Title,DocType,Auditer,ReadDept,Creater,CreateDate,Remark) "+
				"values(@DocID,@Title,@DocType,@Auditer,"+
				"@ReadDept,@Creater,@CreateDate,@Remark)";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);			
			AddPara(cmd,"@DocID",SDocDBInf.pDocID);
			AddPara(cmd,"@Title",SDocDBInf.pTitle);
			AddPara(cmd,"@DocType",SDocDBInf.pDocType);
			AddPara(cmd,"@Auditer",SDocDBInf.pAuditer);
			AddPara(cmd,"@ReadDept",SDocDBInf.pReadDept);
			AddPara(cmd,"@Creater",SDocDBInf.pCreater);
			AddPara(cmd,"@CreateDate",SDocDBInf.pCreateDate);
			AddPara(cmd,"@Remark",SDocDBInf.pRemark);
			//执行
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Keyed by the SDocID argument. Creater and CreateDate are not in the set list, so the
		/// creation data stays as first stored.
		/// </summary>
		public int ModDocDBInf(DocDBInf SDocDBInf,string SDocID)
		{
			int ExeReturnVale=0;
			string strCom="update File_DocDataBase ";
			strCom+=" set Title = @Title, DocType = @DocType, Auditer = @Auditer, ReadDept = @ReadDept, Modifyer = @Modifyer, ModifyDate = @ModifyDate, Remark = @Remark  ";
			strCom+=" where DocID=@DocID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@Title",SDocDBInf.pTitle);
			AddPara(cmd,"@DocType",SDocDBInf.pDocType);
			AddPara(cmd,"@Auditer",SDocDBInf.pAuditer);
			AddPara(cmd,"@ReadDept",SDocDBInf.pReadDept);
			AddPara(cmd,"@Modifyer",SDocDBInf.pModifyer);
			AddPara(cmd,"@ModifyDate",SDocDBInf.pModifyDate);
			AddPara(cmd,"@Remark",SDocDBInf.pRemark);
			AddPara(cmd,"@DocID",SDocID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Refuses with 2 while any File_DocDir row still points at this DocID, so a document base
		/// can be deleted only after all its directories are gone. Returns 1 after the delete ran
		/// and 0 if it threw.
		/// </summary>
		public int DelDocDBInf(string SDocID)
		{
			//判断是否存在，存在不能删
			string strSql="select isnull(count(*),0) as countnum from File_DocDir where DocID=@DocID";
			if(Convert.ToInt16(GetScalarValue(strSql,"@DocID",SDocID))>=1)
			{
				return 2;
			}			
			int ExeReturnVale=0;
			string strCom="delete File_DocDataBase where DocID=@DocID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@DocID",SDocID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}
		/// <summary>
		/// Builds the XML item elements for all directories of sDocID directly under sParentID,
		/// nesting each directory's children inside its own item. For each row a separate count
		/// query decides whether to recurse, so a leaf costs one count and no further GetDataTable
		/// call. This order works only because GetDataTable has already closed the connection,
		/// which lets GetScalarValue and the nested call reopen it.
		/// </summary>
		public string GetDocDirList(string sParentID,string sDocID)
		{
			string strSbXml="";
			// Both filters apply together, so a directory under the right parent but belonging to
			// another DocID is not listed.
			DataTable dtView=GetDataTable("select * from File_DocDir where ParentID=@ParentID and DocID =@DocID","@ParentID",sParentID,"@DocID",sDocID);
			if(dtView.Rows.Count>0) 
			{				
				for( int i=0;i<dtView.Rows.Count;i++) 
				{
					DataRow dr=dtView.Rows[i]; 
					// DirID and DirName pass through SecurityElement.Escape, which turns &, <, >,
					// double quote and apostrophe into entities, so a name such as A&B still gives
					// valid XML. The im0, im1 and im2 attributes are fixed icon file names.
					strSbXml=strSbXml+"<item id=\""+System.Security.SecurityElement.Escape(dr["DirID"].ToString())+"\" text=\""+System.Security.SecurityElement.Escape(dr["DirName"].ToString())+"\"  im0=\"folderClosed.gif\"  im1=\"folderOpen.gif\" im2=\"folderClosed.gif\" >\n";
					// A count above zero means the directory has children under the same DocID.
					// Only then is the subtree appended, before this item's closing tag.
					if(Convert.ToInt32(GetScalarValue("select isnull(count(1),0) as CountNum from File_DocDir where ParentID=@ParentID and DocID =@DocID","@ParentID",dr["DirID"].ToString(),"@DocID",sDocID))>0)
					{
						strSbXml=strSbXml+GetDocDirList(dr["DirID"].ToString(),sDocID);
					}
					strSbXml=strSbXml+"</item>\n";
				}
			}
			return strSbXml;
		}
		/// <summary>
		/// Wraps the top-level list in an XML declaration and a tree element with id "0". Top-level
		/// directories are those stored with ParentID "0". Example: a root D1 with child D2 gives
		/// tree, then item D1, then item D2, then two closing item tags and the closing tree tag,
		/// each on its own line.
		/// </summary>
		public string BuildDocDirTree(string sDocID)
		{
			string strTreeView="<?xml version='1.0' encoding='utf-8' ?>\n";
			string strDirList="";		
			strTreeView=strTreeView+"<tree id=\"0\">\n";
			strDirList=GetDocDirList("0",sDocID);
			strTreeView=strTreeView+strDirList;				
			strTreeView=strTreeView+"</tree>";
			return strTreeView;
		}
		/// <summary>
		/// The inner select joins each directory to its File_DocDataBase row to get DocName, so a
		/// directory whose DocID has no document base row is not found at all. The left join to the
		/// parent supplies ParentName, which falls back to '无父目录' when ParentID matches no DirID,
		/// for example ParentID "0" when no directory has that ID.
		/// </summary>
		public DocDirInf GetDocDirInf(string SDirID)
		{
			DocDirInf sDocDirInf=new DocDirInf();
			string strCom="select dr.*,isnull(fdr.DirName,'无父目录') as ParentName from (select fd.*,fdb.Title as DocName from File_DocDir fd,File_DocDataBase fdb where fd.DocID=fdb.DocID) dr left join File_DocDir fdr on dr.ParentID=fdr.DirID where dr.DirID=@DirID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@DirID",SDirID);
			try
			{
				// 执行SQL语句
				SqlDataReader dr=cmd.ExecuteReader();
				while (dr.Read())
				{
					sDocDirInf.pDirID=dr["DirID"].ToString();
					sDocDirInf.pDirName=dr["DirName"].ToString();
					sDocDirInf.pAuditer=dr["Auditer"].ToString();
					sDocDirInf.pReadDept=dr["ReadDept"].ToString();
					sDocDirInf.pCreater=dr["Creater"].ToString();
					sDocDirInf.pCreateDate=dr["CreateDate"].ToString();
					sDocDirInf.pDocID=dr["DocID"].ToString();
					sDocDirInf.pModifyer=dr["Modifyer"].ToString();
					sDocDirInf.pModifyDate=dr["ModifyDate"].ToString();
					sDocDirInf.pRemark=dr["Remark"].ToString();
					sDocDirInf.pDocName=dr["DocName"].ToString();
					sDocDirInf.pParentID=dr["ParentID"].ToString();
					sDocDirInf.pParentName=dr["ParentName"].ToString();
				}
				dr.Close();
			}
			catch
			{
				sDocDirInf.pDirID="0";
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return sDocDirInf;
		}

		/// <summary>
		/// Returns 2 when DirID is already taken. Only DirID uniqueness is checked; pParentID and
		/// pDocID are stored as given.
		/// </summary>
		public int AddDocDirInf(DocDirInf SDocDirInf)
		{
			int ExeReturnVale=0;
			//判断该编码是否已经存在;
			string strSql="select isnull(count(*),0) as countnum from File_DocDir where DirID=@DirID";
			if(Convert.ToInt16(GetScalarValue(strSql,"@DirID",SDocDirInf.pDirID))>=1)
			{
				ExeReturnVale=2;
				return ExeReturnVale;
			}
			string strCom="insert into File_DocDir(DirID,DocID,DirName,ParentID,Auditer,ReadDept,Creater,CreateDate,Remark) "+
				"values(@DirID,@DocID,@DirName,@ParentID,"+
				"@Auditer,@ReadDept,@Creater,@CreateDate,@Remark)";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);			
			AddPara(cmd,"@DirID",SDocDirInf.pDirID);
			AddPara(cmd,"@DocID",SDocDirInf.pDocID);
			AddPara(cmd,"@DirName",SDocDirInf.pDirName);
			AddPara(cmd,"@ParentID",SDocDirInf.pParentID);
			AddPara(cmd,"@Auditer",SDocDirInf.pAuditer);
			AddPara(cmd,"@ReadDept",SDocDirInf.pReadDept);
			AddPara(cmd,"@Creater",SDocDirInf.pCreater);
			AddPara(cmd,"@CreateDate",SDocDirInf.pCreateDate);
			AddPara(cmd,"@Remark",SDocDirInf.pRemark);
			//执行
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Only DirName, ReadDept, Modifyer, ModifyDate and Remark change. Auditer, DocID and
		/// ParentID stay as they are, so this method never moves a directory.
		/// </summary>
		public int ModDocDirInf(DocDirInf SDocDirInf,string SDirID)
		{
			int ExeReturnVale=0;
			string strCom="update File_DocDir ";
			strCom+=" set DirName = @DirName, ReadDept = @ReadDept, Modifyer = @Modifyer, ModifyDate = @ModifyDate, Remark = @Remark  ";
			strCom+=" where DirID=@DirID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@DirName",SDocDirInf.pDirName);
			AddPara(cmd,"@ReadDept",SDocDirInf.pReadDept);
			AddPara(cmd,"@Modifyer",SDocDirInf.pModifyer);
			AddPara(cmd,"@ModifyDate",SDocDirInf.pModifyDate);
			AddPara(cmd,"@Remark",SDocDirInf.pRemark);
			AddPara(cmd,"@DirID",SDirID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Adds the number of files in the directory to the number of its direct subdirectories.
		/// For example, 3 files and 0 subdirectories give 3, and any sum of 1 or more returns 2
		/// without deleting. As a result, only an empty leaf directory gets deleted.
		/// </summary>
		public int DelDocDirInf(string SDirID)
		{
			//判断是否存在，存在不能删
			int istrReturn;
			string istrCom;
			istrCom="select (a.countnum+b.countnum)countnum from (" +
				"select isnull(count(*),0) as countnum from File_DocFiles where DirID=@DirID)a,(" +
				"select isnull(count(*),0) as countnum from File_DocDir where ParentID=@DirID)b";
			// The cross join of two one-row counts always yields exactly one row, so the scalar is
			// never null.
			istrReturn=Convert.ToInt16(GetScalarValue(istrCom,"@DirID",SDirID));
			if(istrReturn>=1)
			{
				return 2;
			}			
			int ExeReturnVale=0;
			string strCom="delete File_DocDir where DirID=@DirID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@DirID",SDirID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		#endregion
		#region DocFiles
		/// <summary>
		/// Reads by SysID. On an exception pSysID becomes "0"; when no row matches, the fields keep
		/// their initial values.
		/// </summary>
		public DocFilesInf GetDocFilesInf(string SSysID)
		{
			DocFilesInf sDocFilesInf=new DocFilesInf();
			string strCom="";
			//查询语句
			strCom="select * from File_DocFiles where SysID=@SysID";
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@SysID",SSysID);
			try
			{
				// 执行SQL语句
				SqlDataReader dr=cmd.ExecuteReader();
				while (dr.Read())
				{
					sDocFilesInf.pSysID=dr["SysID"].ToString();
					sDocFilesInf.pDocID=dr["DocID"].ToString();
					sDocFilesInf.pDirID=dr["DirID"].ToString();
					sDocFilesInf.pFileID=dr["FileID"].ToString();
					sDocFilesInf.pFileImage=dr["FileImage"].ToString();
					sDocFilesInf.pFileName=dr["FileName"].ToString();
					sDocFilesInf.pFileSize=dr["FileSize"].ToString();
					sDocFilesInf.pState=dr["State"].ToString();
					sDocFilesInf.pCreateID=dr["CreateID"].ToString();
					sDocFilesInf.pCreater=dr["Creater"].ToString();
					sDocFilesInf.pCreateDate=dr["CreateDate"].ToString();
					sDocFilesInf.pModifyer=dr["Modifyer"].ToString();
					sDocFilesInf.pModifyDate=dr["ModifyDate"].ToString();
					sDocFilesInf.pRemarks=dr["Remarks"].ToString();
				}
				dr.Close();
			}
			catch
			{
				sDocFilesInf.pSysID="0";
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return sDocFilesInf;
		}

		/// <summary>
		/// No SysID column is listed, so the new row's SysID does not come from SDocFilesInf. There
		/// is no duplicate check either, so each call adds a row. Returns 1 or 0.
		/// </summary>
		public int AddDocFilesInf(DocFilesInf SDocFilesInf)
		{
			int ExeReturnVale=0;
			string strCom="insert into File_DocFiles(DocID,DirID,FileID,FileImage,FileName,FileSize,State,CreateID,Creater,CreateDate,Remarks) "+
				"values(@DocID,@DirID,@FileID,@FileImage,"+
				"@FileName,@FileSize,@State,@CreateID,"+
				"@Creater,@CreateDate,@Remarks)";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);			
			AddPara(cmd,"@DocID",SDocFilesInf.pDocID);
			AddPara(cmd,"@DirID",SDocFilesInf.pDirID);
			AddPara(cmd,"@FileID",SDocFilesInf.pFileID);
			AddPara(cmd,"@FileImage",SDocFilesInf.pFileImage);
			AddPara(cmd,"@FileName",SDocFilesInf.pFileName);
			AddPara(cmd,"@FileSize",SDocFilesInf.pFileSize);
			AddPara(cmd,"@State",SDocFilesInf.pState);
			AddPara(cmd,"@CreateID",SDocFilesInf.pCreateID);
			AddPara(cmd,"@Creater",SDocFilesInf.pCreater);
			AddPara(cmd,"@CreateDate",SDocFilesInf.pCreateDate);
			AddPara(cmd,"@Remarks",SDocFilesInf.pRemarks);
			//执行
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Deletes the file's log rows, then its move records, then the file row itself, all inside
		/// one transaction, so the three deletes commit or roll back together. The physical file at
		/// SFilePath is removed only after Commit, so a failed database delete leaves the disk file
		/// in place. A path that does not exist is simply skipped.
		/// </summary>
		public int DelDocFilesInf(string SSysID,string SFilePath)
		{
			int ExeReturnVale=0;
			string strCom="delete File_DocFiles where SysID=@SysID";
			string strLogCom="delete File_DocOperLog where FileID=@SysID";
			string strCom1="delete File_DocMoveDir where FileID=@SysID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			// The command must carry this transaction before any ExecuteNonQuery. SqlClient
			// rejects a command on a connection with a pending local transaction unless the
			// command is enlisted in it.
			SqlTransaction trans=sqlCon.SqlCon.BeginTransaction();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=sqlCon.SqlCon;
			cmd.Transaction=trans;			
			AddPara(cmd,"@SysID",SSysID);
			//执行				
			try
			{
				// The same command object is reused and only CommandText changes, so the @SysID
				// parameter added once applies to all three statements.
				cmd.CommandText=strLogCom;
				cmd.ExecuteNonQuery();					
				cmd.CommandText=strCom1;
				cmd.ExecuteNonQuery();					
				cmd.CommandText=strCom;
				cmd.ExecuteNonQuery();
				trans.Commit();
				//事务提交后再删除物理文件
				if(System.IO.File.Exists(SFilePath))
				{
					System.IO.File.Delete(SFilePath);
				}
				cmd.ExecuteNonQuery();
				ExeReturnVale=1;
			}
			catch
			{
				trans.Rollback();
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Only FileName, Modifyer, ModifyDate and Remarks change; directory, state and stored file
		/// data are left untouched.
		/// </summary>
		public int ModDocFilesInf(DocFilesInf SDocFilesInf,string SSysID)
		{
			int ExeReturnVale=0;
			string strCom="update File_DocFiles ";
			strCom+=" set FileName = @FileName, Modifyer = @Modifyer, ModifyDate = @ModifyDate";
			strCom+=", Remarks = @Remarks  ";
			strCom+=" where SysID=@SysID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@FileName",SDocFilesInf.pFileName);
			AddPara(cmd,"@Modifyer",SDocFilesInf.pModifyer);
			AddPara(cmd,"@ModifyDate",SDocFilesInf.pModifyDate);
			AddPara(cmd,"@Remarks",SDocFilesInf.pRemarks);
			AddPara(cmd,"@SysID",SSysID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}
		
		/// <summary>
		/// Sets State to '12' for one file by SysID. Returns 1 even if no row matched.
		/// </summary>
		public int ChkDocFilesInf(string SSysID)
		{
			int ExeReturnVale=0;
			string strCom="update File_DocFiles set State = '12' where SysID=@SysID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@SysID",SSysID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Accepts a comma-separated list of SysIDs, optionally quoted, and sets State to '12' on
		/// all of them in one statement. Each ID becomes its own parameter, so the values never
		/// enter the SQL text. A null argument is treated as an empty list.
		/// </summary>
		public int ChkAllDocFilesInf(string SSysID)
		{
			int ExeReturnVale=0;
			SqlCommand cmd=new SqlCommand();
			string strIn="";
			int iCount=0;
			string[] sIDs=(SSysID==null?"":SSysID).Split(',');
			for(int i=0;i<sIDs.Length;i++)
			{
				// Trims spaces first and then single quotes, and drops empty entries. Example:
				// "'a', 'b',,c" yields a, b and c, bound as @SysID0, @SysID1 and @SysID2, which
				// gives "in( @SysID0,@SysID1,@SysID2)". iCount only counts kept entries, so the
				// names stay consecutive.
				string sID=sIDs[i].Trim().Trim('\'');
				if(sID.Length==0)
				{
					continue;
				}
				string sName="@SysID"+iCount;
				strIn+=(iCount>0?",":"")+sName;
				AddPara(cmd,sName,sID);
				iCount++;
			}
			string strCom="update File_DocFiles set State = '12' where SysID in( "+strIn+")";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			// The parameters were added before the connection was assigned. A SqlCommand only
			// needs CommandText and Connection set before it executes.
			cmd.CommandText=strCom;
			cmd.Connection=sqlCon.SqlCon;
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}
		#endregion
		#region DocOperLog
		/// <summary>
		/// Inserts one row into File_DocOperLog. DelDocFilesInf removes these rows by matching
		/// FileID against the file's SysID.
		/// </summary>
		public int AddDocOperLog(DocOperLog SDocOperLog)
		{
			int ExeReturnVale=0;
			string strCom="insert into File_DocOperLog(FileID,Type,OperName,OperDate) "+
				"values( @FileID, @Type,"+
				"@OperName,@OperDate)";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);			
			AddPara(cmd,"@FileID",SDocOperLog.pFileID);
			AddPara(cmd,"@Type",SDocOperLog.pType);
			AddPara(cmd,"@OperName",SDocOperLog.pOperName);
			AddPara(cmd,"@OperDate",SDocOperLog.pOperDate);
			//执行
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库			
			}
			return ExeReturnVale;
		}
		#endregion
		#region 工具类
		public string GetDocDirName(string sDirID)
		{
			sqlCon.SqlCon.Open();
			SqlCommand cmd=new SqlCommand("File_GetDocDirName",sqlCon.SqlCon);
			cmd.CommandType=CommandType.StoredProcedure;			
			SqlParameter sCode=new SqlParameter("@sCode",SqlDbType.VarChar,10);
			sCode.Value=sDirID;
			cmd.Parameters.Add(sCode);			
			SqlParameter Returns=new SqlParameter("@Returns",SqlDbType.VarChar,250);
			cmd.Parameters.Add(Returns);	//输出参数
			// The direction must be Output before execution; only then is the procedure's value
			// copied back into the parameter.
			Returns.Direction=ParameterDirection.Output;
			try
			{
				cmd.ExecuteNonQuery();
				return cmd.Parameters["@Returns"].Value.ToString();
			}
			catch
			{
				return "0";
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();
			}			
		}
		#endregion
		#region DocMoveDir
		/// <summary>
		/// Moves a file: sets File_DocFiles.DirID to pEDirID for the row whose SysID equals
		/// pFileID, then records the move with BDirID, EDirID, operator and remarks. Both
		/// statements share one transaction and one parameter set, so either the file moves and the
		/// record exists, or neither happens. Returns 1 or 0.
		/// </summary>
		public int AddDocMoveDirInf(DocMoveDirInf SDocMoveDirInf)
		{
			int ExeReturnVale=0;
			string strCom="insert into File_DocMoveDir(FileID,BDirID,EDirID,OperName,Remarks) "+
				"values( @FileID, @BDirID,@EDirID,"
				+"@OperName,@Remarks)";
			string strCom1="update File_DocFiles set DirID=@EDirID where SysID=@FileID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库	
			SqlTransaction trans=sqlCon.SqlCon.BeginTransaction();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=sqlCon.SqlCon;
			cmd.Transaction=trans;			
			AddPara(cmd,"@FileID",SDocMoveDirInf.pFileID);
			AddPara(cmd,"@BDirID",SDocMoveDirInf.pBDirID);
			AddPara(cmd,"@EDirID",SDocMoveDirInf.pEDirID);
			AddPara(cmd,"@OperName",SDocMoveDirInf.pOperName);
			AddPara(cmd,"@Remarks",SDocMoveDirInf.pRemarks);
			//执行
			try
			{
				cmd.CommandText=strCom1;
				cmd.ExecuteNonQuery();//执行，没返回集
				cmd.CommandText=strCom;
				cmd.ExecuteNonQuery();//执行，没返回集;
				// Commit runs only after both statements succeed; if the insert throws, the catch
				// rolls back the earlier DirID update.
				trans.Commit();
				ExeReturnVale=1;
			}
			catch
			{
				trans.Rollback();
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库			
			}
			return ExeReturnVale;
		}
		#endregion
		#region 个人文件目录
		/// <summary>
		/// Concatenates the TreeView column of each vFile_UserTree row for pUserID, each followed
		/// by "\r". Rows "A" and "B" give "A\rB\r", and no rows give "". Exceptions are not caught
		/// and reach the caller after the connection is closed.
		/// </summary>
		public string GetUserTree(string pUserID)
		{
			string strTree="";
			string strSql="select * from vFile_UserTree where UserID=@UserID";			
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strSql,sqlCon.SqlCon);
			AddPara(cmd,"@UserID",pUserID);
			try
			{
				SqlDataReader dr=cmd.ExecuteReader();
				while (dr.Read())
				{
					strTree=strTree+dr["TreeView"].ToString()+"\r";
				}
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return strTree;
		}
		/// <summary>
		/// Same shape as GetDocDirInf but with no document join. ParentName comes from a self left
		/// join and falls back to '无父目录'. pDirID becomes "0" if reading throws.
		/// </summary>
		public UserDirInf GetUserDirInf(string SDirID)
		{
			UserDirInf sUserDirInf=new UserDirInf();
			string strCom="select dr.*,isnull(fdr.DirName,'无父目录') as ParentName from File_UserDir dr left join File_UserDir fdr on dr.ParentID=fdr.DirID where dr.DirID=@DirID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@DirID",SDirID);
			try
			{
				// 执行SQL语句
				SqlDataReader dr=cmd.ExecuteReader();
				while (dr.Read())
				{
					sUserDirInf.pDirID=dr["DirID"].ToString();
					sUserDirInf.pUserID=dr["UserID"].ToString();
					sUserDirInf.pDirName=dr["DirName"].ToString();
					sUserDirInf.pParentID=dr["ParentID"].ToString();
					sUserDirInf.pCreater=dr["Creater"].ToString();
					sUserDirInf.pCreateDate=dr["CreateDate"].ToString();
					sUserDirInf.pModifyer=dr["Modifyer"].ToString();
					sUserDirInf.pModifyDate=dr["ModifyDate"].ToString();
					sUserDirInf.pRemark=dr["Remark"].ToString();
					sUserDirInf.pParentName=dr["ParentName"].ToString();
				}
				dr.Close();
			}
			catch
			{
				sUserDirInf.pDirID="0";
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return sUserDirInf;
		}

		/// <summary>
		/// Returns 2 when DirID already exists in File_UserDir. The check covers every user's
		/// directories, not just those of pUserID.
		/// </summary>
		public int AddUserDirInf(UserDirInf SUserDirInf)
		{
			int ExeReturnVale=0;
			//判断该编码是否已经存在;
			string strSql="select isnull(count(*),0) as countnum from File_UserDir where DirID=@DirID";
			if(Convert.ToInt16(GetScalarValue(strSql,"@DirID",SUserDirInf.pDirID))>=1)
			{
				ExeReturnVale=2;
				return ExeReturnVale;
			}
			string strCom="insert into File_UserDir(DirID,UserID,DirName,ParentID,Creater,CreateDate,Remark) "+
				"values(@DirID,@UserID,@DirName,@ParentID,"+
				"@Creater,@CreateDate,@Remark)";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);			
			AddPara(cmd,"@DirID",SUserDirInf.pDirID);
			AddPara(cmd,"@UserID",SUserDirInf.pUserID);
			AddPara(cmd,"@DirName",SUserDirInf.pDirName);
			AddPara(cmd,"@ParentID",SUserDirInf.pParentID);
			AddPara(cmd,"@Creater",SUserDirInf.pCreater);
			AddPara(cmd,"@CreateDate",SUserDirInf.pCreateDate);
			AddPara(cmd,"@Remark",SUserDirInf.pRemark);
			//执行
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Changes only DirName, Modifyer, ModifyDate and Remark for SDirID; the owner and the
		/// parent stay as they are.
		/// </summary>
		public int ModUserDirInf(UserDirInf SUserDirInf,string SDirID)
		{
			int ExeReturnVale=0;
			string strCom="update File_UserDir ";
			strCom+=" set DirName = @DirName, Modifyer = @Modifyer, ModifyDate = @ModifyDate, Remark = @Remark  ";
			strCom+=" where DirID=@DirID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@DirName",SUserDirInf.pDirName);
			AddPara(cmd,"@Modifyer",SUserDirInf.pModifyer);
			AddPara(cmd,"@ModifyDate",SUserDirInf.pModifyDate);
			AddPara(cmd,"@Remark",SUserDirInf.pRemark);
			AddPara(cmd,"@DirID",SDirID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// Same rule as DelDocDirInf, applied to File_UserFiles and File_UserDir: any file or child
		/// directory makes it return 2, so only empty leaf directories are deleted.
		/// </summary>
		public int DelUserDirInf(string SDirID)
		{
			//判断是否存在，存在不能删
			string strCom="select (a.countnum+b.countnum)countnum from (" +
				"select isnull(count(*),0) as countnum from File_UserFiles where DirID=@DirID)a,(" +
				"select isnull(count(*),0) as countnum from File_UserDir where ParentID=@DirID)b";
			int istrReturn=Convert.ToInt16(GetScalarValue(strCom,"@DirID",SDirID));
			if(istrReturn>=1)
			{
				return 2;
			}			
			int ExeReturnVale=0;
			string strCom1="delete File_UserDir where DirID=@DirID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom1,sqlCon.SqlCon);
			AddPara(cmd,"@DirID",SDirID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		/// <summary>
		/// User-scoped twin of GetDocDirList. Children are filtered by UserID instead of DocID, and
		/// the same per-row count decides whether to recurse, again relying on GetDataTable having
		/// closed the connection.
		/// </summary>
		public string GetUserDirList(string sParentID,string sUserID)
		{
			string strSbXml="";
			DataTable dtView=GetDataTable("select * from File_UserDir where ParentID=@ParentID and UserID =@UserID","@ParentID",sParentID,"@UserID",sUserID);
			if(dtView.Rows.Count>0) 
			{				
				for( int i=0;i<dtView.Rows.Count;i++) 
				{
					DataRow dr=dtView.Rows[i]; 
					strSbXml=strSbXml+"<item id=\""+System.Security.SecurityElement.Escape(dr["DirID"].ToString())+"\" text=\""+System.Security.SecurityElement.Escape(dr["DirName"].ToString())+"\"  im0=\"folderClosed.gif\"  im1=\"folderOpen.gif\" im2=\"folderClosed.gif\" >\n";
					if(Convert.ToInt32(GetScalarValue("select isnull(count(1),0) as CountNum from File_UserDir where ParentID=@ParentID and UserID =@UserID","@ParentID",dr["DirID"].ToString(),"@UserID",sUserID))>0)
					{
						strSbXml=strSbXml+GetUserDirList(dr["DirID"].ToString(),sUserID);
					}
					strSbXml=strSbXml+"</item>\n";
				}
			}
			return strSbXml;
		}
		/// <summary>
		/// Produces the same XML layout as BuildDocDirTree, for one user's directories, with
		/// ParentID "0" as the top level.
		/// </summary>
		public string BuildUserDirTree(string sUserID)
		{
			string strTreeView="<?xml version='1.0' encoding='utf-8' ?>\n";
			string strDirList="";		
			strTreeView=strTreeView+"<tree id=\"0\">\n";
			strDirList=GetUserDirList("0",sUserID);
			strTreeView=strTreeView+strDirList;				
			strTreeView=strTreeView+"</tree>";
			return strTreeView;
		}
		#endregion
		#region UserFiles
		/// <summary>
		/// Reads by SysID from File_UserFiles; pSysID becomes "0" if reading throws, and the last
		/// matching row wins.
		/// </summary>
		public UserFilesInf GetUserFilesInf(string SSysID)
		{
			UserFilesInf sUserFilesInf=new UserFilesInf();
			string strCom="";
			//查询语句
			strCom="select * from File_UserFiles where SysID=@SysID";
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@SysID",SSysID);
			try
			{
				// 执行SQL语句
				SqlDataReader dr=cmd.ExecuteReader();
				while (dr.Read())
				{
					sUserFilesInf.pSysID=dr["SysID"].ToString();
					sUserFilesInf.pDirID=dr["DirID"].ToString();
					sUserFilesInf.pFileID=dr["FileID"].ToString();
					sUserFilesInf.pFileImage=dr["FileImage"].ToString();
					sUserFilesInf.pFileName=dr["FileName"].ToString();
					sUserFilesInf.pFileSize=dr["FileSize"].ToString();
					sUserFilesInf.pCreateID=dr["CreateID"].ToString();
					sUserFilesInf.pCreater=dr["Creater"].ToString();
					sUserFilesInf.pCreateDate=dr["CreateDate"].ToString();
					sUserFilesInf.pModifyer=dr["Modifyer"].ToString();
					sUserFilesInf.pModifyDate=dr["ModifyDate"].ToString();
					sUserFilesInf.pRemarks=dr["Remarks"].ToString();
				}
				dr.Close();
			}
			catch
			{
				sUserFilesInf.pSysID="0";
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return sUserFilesInf;
		}

		/// <summary>
		/// Like AddDocFilesInf but without DocID or State, and without a SysID value. Returns 1 or
		/// 0, with no duplicate check.
		/// </summary>
		public int AddUserFilesInf(UserFilesInf SUserFilesInf)
		{
			int ExeReturnVale=0;
			string strCom="insert into File_UserFiles(DirID,FileID,FileImage,FileName,FileSize,CreateID,Creater,CreateDate,Remarks) "+
				"values(@DirID,@FileID,@FileImage,"+
				"@FileName,@FileSize,"+
				"@CreateID,"+
				"@Creater,@CreateDate,@Remarks)";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);			
			AddPara(cmd,"@DirID",SUserFilesInf.pDirID);
			AddPara(cmd,"@FileID",SUserFilesInf.pFileID);
			AddPara(cmd,"@FileImage",SUserFilesInf.pFileImage);
			AddPara(cmd,"@FileName",SUserFilesInf.pFileName);
			AddPara(cmd,"@FileSize",SUserFilesInf.pFileSize);
			AddPara(cmd,"@CreateID",SUserFilesInf.pCreateID);
			AddPara(cmd,"@Creater",SUserFilesInf.pCreater);
			AddPara(cmd,"@CreateDate",SUserFilesInf.pCreateDate);
			AddPara(cmd,"@Remarks",SUserFilesInf.pRemarks);
			//执行
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		public int ModUserFilesInf(UserFilesInf SUserFilesInf,string SSysID)
		{
			int ExeReturnVale=0;
			string strCom="update File_UserFiles ";
			strCom+=" set FileName = @FileName, Modifyer = @Modifyer, ModifyDate = @ModifyDate, Remarks = @Remarks  ";
			strCom+=" where SysID=@SysID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);
			AddPara(cmd,"@FileName",SUserFilesInf.pFileName);
			AddPara(cmd,"@Modifyer",SUserFilesInf.pModifyer);
			AddPara(cmd,"@ModifyDate",SUserFilesInf.pModifyDate);
			AddPara(cmd,"@Remarks",SUserFilesInf.pRemarks);
			AddPara(cmd,"@SysID",SSysID);
			//执行				
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}

		public int DelUserFilesInf(string SSysID,string SFilePath)
		{
			int ExeReturnVale=0;
			string strCom="delete File_UserFiles where SysID=@SysID";
			string strLogCom="delete File_UserOperLog where FileID=@SysID";
			string strCom1="delete File_UserMoveDir where FileID=@SysID";
			string strShare="delete File_UserShareFiles where FileID=@SysID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlTransaction trans=sqlCon.SqlCon.BeginTransaction();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=sqlCon.SqlCon;
			cmd.Transaction=trans;			
			AddPara(cmd,"@SysID",SSysID);
			//执行				
			try
			{
				cmd.CommandText=strLogCom;
				cmd.ExecuteNonQuery();
				cmd.CommandText=strCom1;
				cmd.ExecuteNonQuery();					
				cmd.CommandText=strShare;
				cmd.ExecuteNonQuery();					
				cmd.CommandText=strCom;
				cmd.ExecuteNonQuery();
				trans.Commit();
				//事务提交后再删除物理文件
				if(System.IO.File.Exists(SFilePath))
				{
					System.IO.File.Delete(SFilePath);
				}
				cmd.ExecuteNonQuery();
				ExeReturnVale=1;
			}
			catch
			{
				trans.Rollback();
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库
			}
			return ExeReturnVale;
		}
		#endregion
		#region UserOperLog
		/// <summary>
		/// Inserts one row into File_UserOperLog. DelUserFilesInf removes these rows by matching
		/// FileID against the file's SysID.
		/// </summary>
		public int AddUserOperLog(UserOperLog SUserOperLog)
		{
			int ExeReturnVale=0;
			string strCom="insert into File_UserOperLog(FileID,Type,OperName,OperDate) "+
				"values( @FileID, @Type,"+
				"@OperName,@OperDate)";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库
			SqlCommand cmd=new SqlCommand(strCom,sqlCon.SqlCon);			
			AddPara(cmd,"@FileID",SUserOperLog.pFileID);
			AddPara(cmd,"@Type",SUserOperLog.pType);
			AddPara(cmd,"@OperName",SUserOperLog.pOperName);
			AddPara(cmd,"@OperDate",SUserOperLog.pOperDate);
			//执行
			try
			{
				cmd.ExecuteNonQuery();//执行，没返回集
				ExeReturnVale=1;
			}
			catch
			{
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库			
			}
			return ExeReturnVale;
		}
		#endregion
		#region 工具类
		/// <summary>
		/// User counterpart of GetDocDirName, calling File_GetUserDirName. Returns "0" on any
		/// exception and an empty string for a NULL output.
		/// </summary>
		public string GetUserDirName(string sDirID)
		{
			sqlCon.SqlCon.Open();
			SqlCommand cmd=new SqlCommand("File_GetUserDirName",sqlCon.SqlCon);
			cmd.CommandType=CommandType.StoredProcedure;			
			SqlParameter sCode=new SqlParameter("@sCode",SqlDbType.VarChar,10);
			sCode.Value=sDirID;
			cmd.Parameters.Add(sCode);			
			SqlParameter Returns=new SqlParameter("@Returns",SqlDbType.VarChar,250);
			cmd.Parameters.Add(Returns);	//输出参数
			Returns.Direction=ParameterDirection.Output;
			try
			{
				cmd.ExecuteNonQuery();
				return cmd.Parameters["@Returns"].Value.ToString();
			}
			catch
			{
				return "0";
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();
			}			
		}
		/// <summary>
		/// Passes the file ID and the department, role and user values to File_SetShareUserFiles as
		/// VarChar parameters of sizes 100, 90, 60 and 400. Nothing is returned and exceptions are
		/// not caught, so failures reach the caller after the connection is closed.
		/// </summary>
		public void SetShareUserFiles(string sFileID,string sDeptID,string sRoleCode,string sUserID)
		{
			sqlCon.SqlCon.Open();
			SqlCommand cmd=new SqlCommand("File_SetShareUserFiles",sqlCon.SqlCon);
			cmd.CommandType=CommandType.StoredProcedure;			
			SqlParameter FileID=new SqlParameter("@FileID",SqlDbType.VarChar,100);
			FileID.Value=sFileID;
			cmd.Parameters.Add(FileID);
			SqlParameter DeptID=new SqlParameter("@DeptID",SqlDbType.VarChar,90);
			DeptID.Value=sDeptID;
			cmd.Parameters.Add(DeptID);
			SqlParameter RoleCode=new SqlParameter("@RoleCode",SqlDbType.VarChar,60);
			RoleCode.Value=sRoleCode;
			cmd.Parameters.Add(RoleCode);
			SqlParameter UserID=new SqlParameter("@UserID",SqlDbType.VarChar,400);
			UserID.Value=sUserID;
			cmd.Parameters.Add(UserID);			
			try
			{
				cmd.ExecuteNonQuery();				
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();
			}			
		}
		#endregion
		#region UserMoveDir
		/// <summary>
		/// User counterpart of AddDocMoveDirInf: changes File_UserFiles.DirID and inserts the
		/// File_UserMoveDir record in one transaction, returning 1 after Commit and 0 after a
		/// rollback.
		/// </summary>
		public int AddUserMoveDirInf(UserMoveDirInf SUserMoveDirInf)
		{
			int ExeReturnVale=0;
			string strCom="insert into File_UserMoveDir(FileID,BDirID,EDirID,OperName,Remarks) "+
				"values( @FileID, @BDirID,@EDirID,"
				+"@OperName,@Remarks)";
			// @FileID is matched against SysID, the same key DelUserFilesInf uses to remove these
			// move records.
			string strCom1="update File_UserFiles set DirID=@EDirID where SysID=@FileID";
			//查询语句
			sqlCon.SqlCon.Open();//打开数据库	
			SqlTransaction trans=sqlCon.SqlCon.BeginTransaction();
			SqlCommand cmd=new SqlCommand();
			cmd.Connection=sqlCon.SqlCon;
			cmd.Transaction=trans;			
			AddPara(cmd,"@FileID",SUserMoveDirInf.pFileID);
			AddPara(cmd,"@BDirID",SUserMoveDirInf.pBDirID);
			AddPara(cmd,"@EDirID",SUserMoveDirInf.pEDirID);
			AddPara(cmd,"@OperName",SUserMoveDirInf.pOperName);
			AddPara(cmd,"@Remarks",SUserMoveDirInf.pRemarks);
			//执行
			try
			{
				cmd.CommandText=strCom1;
				cmd.ExecuteNonQuery();//执行，没返回集
				cmd.CommandText=strCom;
				cmd.ExecuteNonQuery();//执行，没返回集;
				trans.Commit();
				ExeReturnVale=1;
			}
			catch
			{
				trans.Rollback();
				ExeReturnVale=0;
			}
			finally
			{
				cmd.Dispose();
				sqlCon.SqlCon.Close();//关闭数据库			
			}
			return ExeReturnVale;
		}
		#endregion
	}
}
