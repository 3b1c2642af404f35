using TaskDriverClass.FileManage;
using StructuralClass.FileManage;

namespace MiddleClass.FileManage
{
	/// <summary>
	/// 文档管理的中间类(FileManageClass)。
	/// </summary>
	public class FileManageClass
	{

		//新建所有FileManage中间层需要使用到的驱动器对象
		private FileManageDriver clsDriver = new FileManageDriver();

		/// <summary>
		/// 驱动器类
		/// </summary>
		public FileManageClass()
		{}


		#region 文档管理系统权限控制管理

		/// <summary>
		/// 获取文档权限管理信息
		/// </summary>
		/// <param name="pRoleCode">角色类别</param>
		/// <returns>文档权限管理信息结构</returns>
		public FileConfigInf GetFileConfigInfo(string pRoleCode)
		{			
			// Permission settings are read per role code, and the returned structure comes
			// straight from the driver.
			return clsDriver.DriveFManageClass().GetFileConfigInf(pRoleCode);
		}

		/// <summary>
		/// 增加文档权限控制管理信息
		/// </summary>
		/// <param name="pFileConfigInf">权限控制管理信息结构</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int AddFileConfigInfo(FileConfigInf pFileConfigInf)
		{
			return clsDriver.DriveFManageClass().AddFileConfigInf(pFileConfigInf);
		}

		/// <summary>
		/// 修改文档权限控制管理信息
		/// </summary>
		/// <param name="pFileConfigInf">权限控制管理信息结构</param>
		/// <param name="pRoleCode">角色类别</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int ModFileConfigInfo(FileConfigInf pFileConfigInf,string pRoleCode)
		{
			// The key is passed apart from the structure. The driver receives both, and this layer
			// does not compare them.
			return clsDriver.DriveFManageClass().ModFileConfigInf(pFileConfigInf,pRoleCode);
		}

		/// <summary>
		/// 删除文档权限控制管理信息
		/// </summary>
		/// <param name="pRoleCode">角色类别</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int DelFileConfigInfo(string pRoleCode)
		{
			return clsDriver.DriveFManageClass().DelFileConfigInf(pRoleCode);
		}

		#endregion


		#region 企业文档操作

		/// <summary>
		/// 获取企业组织文档树结构
		/// </summary>
		/// <param name="pDeptID">部门代码</param>
		/// <param name="pUserID">用户代码</param>
		/// <returns>HTML格式的树结构串</returns>
		public string GetEnterpseTreeView(string pDeptID,string pUserID)
		{
			// The tree is emitted as one script block. It creates the TreeView and adds the root
			// node keyed '-1_0', which opens QueryCommFile.aspx with pID=0. It then inserts the
			// driver's node statements, points links at the 'mainframe' frame and writes the tree
			// with document.write. The driver text is inserted as is, so it must already be
			// complete JavaScript statements. Lines are split by \r alone, which still ends the //
			// comment before </SCRIPT>. The icon path is relative to the requesting page.
			return "<SCRIPT LANGUAGE=JavaScript>\r" 
			+ "<!--\rvar tree = new TreeView('tree'); \r"			
			+ "tree.setIconPath('../FrameWork/SubTreeView/'); \r"
			+ "tree.nodes['-1_0'] = 'text:企业文档库;url:QueryCommFile.aspx?pID=0;'; \r"
			+ clsDriver.DriveFManageClass().GetEnterpseTree(pDeptID,pUserID)
			+ "tree.setTarget('mainframe');\r"
			+ "document.write(tree.toString());\r"
			+ "//-->\r"
			+ "</SCRIPT>";
		}		

		/// <summary>
		/// 获取文档库信息
		/// </summary>
		/// <param name="pDocID">文档库代码</param>
		/// <returns>文档库信息结构</returns>
		public DocDBInf GetDocDBInfo(string pDocID)
		{			
			// Library records are keyed by the document library code throughout: read, modify and
			// delete all take the same pDocID.
			return clsDriver.DriveFManageClass().GetDocDBInf(pDocID);
		}

		/// <summary>
		/// 增加文档库信息
		/// </summary>
		/// <param name="pDocDBInf">文档库信息结构</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int AddDocDBInfo(DocDBInf pDocDBInf)
		{
			return clsDriver.DriveFManageClass().AddDocDBInf(pDocDBInf);
		}

		/// <summary>
		/// 修改文档库信息
		/// </summary>
		/// <param name="pDocDBInf">文档库信息结构</param>
		/// <param name="pDocID">文档库代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int ModDocDBInfo(DocDBInf pDocDBInf,string pDocID)
		{
			return clsDriver.DriveFManageClass().ModDocDBInf(pDocDBInf,pDocID);
		}

		/// <summary>
		/// 删除文档库信息
		/// </summary>
		/// <param name="pDocID">文档库代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int DelDocDBInfo(string pDocID)
		{
			return clsDriver.DriveFManageClass().DelDocDBInf(pDocID);
		}

		/// <summary>
		/// 构造企业组织文档的目录串
		/// </summary>
		/// <param name="pDocID">文档库编码</param>
		/// <returns>目录串</returns>
		public string BuildDocDirTreeList(string pDocID)
		{
			// Here the driver builds the directory string from a document library code, but
			// BuildUserDirTreeList builds it from a user ID.
			return clsDriver.DriveFManageClass().BuildDocDirTree(pDocID);
		}

		/// <summary>
		/// 获取企业组织文档目录信息
		/// </summary>
		/// <param name="pDirID">目录代码</param>
		/// <returns>企业组织文档目录结构</returns>
		public DocDirInf GetDocDirInfo(string pDirID)
		{			
			return clsDriver.DriveFManageClass().GetDocDirInf(pDirID);
		}

		/// <summary>
		/// 增加企业组织文档目录信息
		/// </summary>
		/// <param name="pDocDirInf">企业组织文档目录结构</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int AddDocDirInfo(DocDirInf pDocDirInf)
		{
			return clsDriver.DriveFManageClass().AddDocDirInf(pDocDirInf);
		}

		/// <summary>
		/// 修改企业组织文档目录信息
		/// </summary>
		/// <param name="pDocDirInf">企业组织文档目录结构</param>
		/// <param name="pDirID">目录代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int ModDocDirInfo(DocDirInf pDocDirInf,string pDirID)
		{
			return clsDriver.DriveFManageClass().ModDocDirInf(pDocDirInf,pDirID);
		}

		/// <summary>
		/// 删除企业组织文档目录信息
		/// </summary>
		/// <param name="pDirID">目录代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int DelDocDirInfo(string pDirID)
		{
			return clsDriver.DriveFManageClass().DelDocDirInf(pDirID);
		}

		/// <summary>
		/// 获取企业组织文档信息
		/// </summary>
		/// <param name="pSysID">系统代码</param>
		/// <returns>企业组织文档信息结构</returns>
		public DocFilesInf GetDocFilesInfo(string pSysID)
		{			
			return clsDriver.DriveFManageClass().GetDocFilesInf(pSysID);
		}

		/// <summary>
		/// 增加企业组织文档信息
		/// </summary>
		/// <param name="pDocFilesInf">企业组织文档信息结构</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int AddDocFilesInfo(DocFilesInf pDocFilesInf)
		{
			return clsDriver.DriveFManageClass().AddDocFilesInf(pDocFilesInf);
		}

		/// <summary>
		/// 删除企业组织文档信息
		/// </summary>
		/// <param name="pFilePath">物理文件储存路径</param>
		/// <param name="pSysID">系统代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int DelDocFilesInfo(string pSysID,string pFilePath)
		{
			// The argument order is system code first, then file path, unlike the parameter list
			// in the summary. Both are strings, so a swap still compiles.
			return clsDriver.DriveFManageClass().DelDocFilesInf(pSysID,pFilePath);
		}

		/// <summary>
		/// 修改企业组织文档信息
		/// </summary>
		/// <param name="pDocFilesInf">企业组织文档信息结构</param>
		/// <param name="pSysID">系统代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int ModDocFilesInfo(DocFilesInf pDocFilesInf,string pSysID)
		{
			return clsDriver.DriveFManageClass().ModDocFilesInf(pDocFilesInf,pSysID);
		}

		/// <summary>
		/// 检查企业组织文档信息存在性
		/// </summary>
		/// <param name="pSysID">系统代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int ChkDocFilesInfo(string pSysID)
		{
			return clsDriver.DriveFManageClass().ChkDocFilesInf(pSysID);
		}

		/// <summary>
		/// 检查企业组织文档全部文件存在性
		/// </summary>
		/// <param name="pSysID">系统代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int ChkAllDocFilesInfo(string pSysID)
		{
			return clsDriver.DriveFManageClass().ChkAllDocFilesInf(pSysID);
		}

		/// <summary>
		///  企业组织文档操作日志
		/// </summary>
		/// <param name="pDocOperLog">企业组织文档操作日志记录结构</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int AddDocOperLog(DocOperLog pDocOperLog)
		{
			// Logging is a separate call. The add, modify and delete methods here do not write the
			// operation log themselves.
			return clsDriver.DriveFManageClass().AddDocOperLog(pDocOperLog);
		}

		/// <summary>
		/// 获取企业组织文档目录名称
		/// </summary>
		/// <param name="pDirID">企业组织文档目录编码</param>
		/// <returns>企业组织文档目录名称</returns>
		public string GetDocDirName(string pDirID)
		{
			return clsDriver.DriveFManageClass().GetDocDirName(pDirID);
		}

		/// <summary>
		/// 文档移动操作
		/// </summary>
		/// <param name="pDocMoveDirInf">文档移动需要信息记录结构</param>
		/// <returns>0：移动成功 - 1：移动失败</returns>
		public int DocMoveDirInfo(DocMoveDirInf pDocMoveDirInf)
		{
			// The move is done by the driver's AddDocMoveDirInf, and its result code is returned
			// unchanged.
			return clsDriver.DriveFManageClass().AddDocMoveDirInf(pDocMoveDirInf);
		}

		#endregion


		#region 人员文档操作

		/// <summary>
		/// 获取员工文档树结构
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <returns>HTML格式的树结构串</returns>
		public string GetUserTreeView(string pUserID)
		{
			// This is the same script wrapper as GetEnterpseTreeView, except for the root text and
			// QueryUserFile.aspx. Here the driver tree is built from the user ID only. Keep the
			// two wrappers in step when editing either.
			return "<SCRIPT LANGUAGE=JavaScript>\r" 
				+ "<!--\rvar tree = new TreeView('tree'); \r"			
				+ "tree.setIconPath('../FrameWork/SubTreeView/'); \r"
				+ "tree.nodes['-1_0'] = 'text:员工文档库;url:QueryUserFile.aspx?pID=0;'; \r"
				+ clsDriver.DriveFManageClass().GetUserTree(pUserID)
				+ "tree.setTarget('mainframe');\r"
				+ "document.write(tree.toString());\r"
				+ "//-->\r"
				+ "</SCRIPT>";
		}		

		/// <summary>
		/// 获取员工组织文档目录信息
		/// </summary>
		/// <param name="pDirID">目录代码</param>
		/// <returns>员工组织文档目录结构</returns>
		public UserDirInf GetUserDirInfo(string pDirID)
		{			
			return clsDriver.DriveFManageClass().GetUserDirInf(pDirID);
		}

		/// <summary>
		/// 增加员工组织文档目录信息
		/// </summary>
		/// <param name="pUserDirInf">员工组织文档目录结构</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int AddUserDirInfo(UserDirInf pUserDirInf)
		{
			return clsDriver.DriveFManageClass().AddUserDirInf(pUserDirInf);
		}

		/// <summary>
		/// 修改员工组织文档目录信息
		/// </summary>
		/// <param name="pUserDirInf">员工组织文档目录结构</param>
		/// <param name="pDirID">目录代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int ModUserDirInfo(UserDirInf pUserDirInf,string pDirID)
		{
			// As with the enterprise directory, the directory code is passed next to the structure
			// rather than read from it.
			return clsDriver.DriveFManageClass().ModUserDirInf(pUserDirInf,pDirID);
		}

		/// <summary>
		/// 删除员工组织文档目录信息
		/// </summary>
		/// <param name="pDirID">目录代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int DelUserDirInfo(string pDirID)
		{
			return clsDriver.DriveFManageClass().DelUserDirInf(pDirID);
		}

		/// <summary>
		/// 构造员工组织文档的目录串
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <returns>目录串</returns>
		public string BuildUserDirTreeList(string pUserID)
		{
			return clsDriver.DriveFManageClass().BuildUserDirTree(pUserID);
		}

		/// <summary>
		/// 获取员工组织文档信息
		/// </summary>
		/// <param name="pSysID">系统代码</param>
		/// <returns>企业组织文档信息结构</returns>
		public UserFilesInf GetUserFilesInfo(string pSysID)
		{			
			return clsDriver.DriveFManageClass().GetUserFilesInf(pSysID);
		}

		/// <summary>
		/// 增加员工组织文档信息
		/// </summary>
		/// <param name="pUserFilesInf">员工组织文档信息结构</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int AddUserFilesInfo(UserFilesInf pUserFilesInf)
		{
			return clsDriver.DriveFManageClass().AddUserFilesInf(pUserFilesInf);
		}

		/// <summary>
		/// 修改员工组织文档信息
		/// </summary>
		/// <param name="pUserFilesInf">员工组织文档信息结构</param>
		/// <param name="pSysID">系统代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int ModUserFilesInfo(UserFilesInf pUserFilesInf,string pSysID)
		{
			return clsDriver.DriveFManageClass().ModUserFilesInf(pUserFilesInf,pSysID);
		}

		/// <summary>
		/// 删除员工组织文档信息
		/// </summary>
		/// <param name="pFilePath">物理文件储存路径</param>
		/// <param name="pSysID">系统代码</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int DelUserFilesInfo(string pSysID,string pFilePath)
		{
			// The order matches DelDocFilesInfo: system code, then physical file path.
			return clsDriver.DriveFManageClass().DelUserFilesInf(pSysID,pFilePath);
		}

		/// <summary>
		///  员工组织文档操作日志
		/// </summary>
		/// <param name="pUserOperLog">员工组织文档操作日志记录结构</param>
		/// <returns>0：成功 - 1：失败</returns>
		public int AddUserOperLog(UserOperLog pUserOperLog)
		{
			return clsDriver.DriveFManageClass().AddUserOperLog(pUserOperLog);
		}

		/// <summary>
		/// 获取员工组织文档目录名称
		/// </summary>
		/// <param name="pDirID">员工组织文档目录编码</param>
		/// <returns>员工组织文档目录名称</returns>
		public string GetUserDirName(string pDirID)
		{
			return clsDriver.DriveFManageClass().GetUserDirName(pDirID);
		}

		/// <summary>
		/// 共享员工文档文件信息设置
		/// </summary>
		/// <param name="pFileID">员工文档文件信息标识</param>
		/// <param name="pDeptID">部门编码</param>
		/// <param name="pRoleCode">角色代码</param>
		/// <param name="pUserID">用户标识</param>
		public void SetShareUserFiles(string pFileID,string pDeptID,string pRoleCode,string pUserID)
		{
			// This returns nothing, so a caller gets no result code for the share setting from
			// this method.
			clsDriver.DriveFManageClass().SetShareUserFiles(pFileID,pDeptID,pRoleCode,pUserID);
		}

		/// <summary>
		/// 文档移动操作
		/// </summary>
		/// <param name="pUserMoveDirInf">文档移动需要信息记录结构</param>
		/// <returns>0：移动成功 - 1：移动失败</returns>
		public int UserMoveDirInfo(UserMoveDirInf pUserMoveDirInf)
		{
			// This mirrors DocMoveDirInfo for staff documents, through AddUserMoveDirInf.
			return clsDriver.DriveFManageClass().AddUserMoveDirInf(pUserMoveDirInf);
		}

		#endregion


	}
}
