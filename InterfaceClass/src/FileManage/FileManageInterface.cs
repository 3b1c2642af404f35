/*
 * Declares the document-management storage operations: get, add, modify and delete for
 * FileConfigInf, DocDBInf, DocDirInf, DocFilesInf, UserDirInf and UserFilesInf records, plus
 * operation logs, move records, file sharing and builders of directory trees returned as strings.
 * Add, modify and delete return an int, and each modify method takes the new record together with
 * the key of the record to change.
 */
using System;
using StructuralClass.FileManage;

namespace InterfaceClass.FileManage
{
	/// <summary>
	/// 文档管理处理类接口, 由 FileManageDriver 按 DataBaseType 取得
	/// </summary>
	public interface FileManageInterface
	{
		FileConfigInf GetFileConfigInf(string SRoleCode);
		int AddFileConfigInf(FileConfigInf SFileConfigInf);
		int ModFileConfigInf(FileConfigInf SFileConfigInf,string SRoleCode);
		int DelFileConfigInf(string SRoleCode);
		string GetEnterpseTree(string pDeptID,string pUserID);
		DocDBInf GetDocDBInf(string SDocID);
		int AddDocDBInf(DocDBInf SDocDBInf);
		int ModDocDBInf(DocDBInf SDocDBInf,string SDocID);
		int DelDocDBInf(string SDocID);
		string BuildDocDirTree(string sDocID);
		DocDirInf GetDocDirInf(string SDirID);
		int AddDocDirInf(DocDirInf SDocDirInf);
		int ModDocDirInf(DocDirInf SDocDirInf,string SDirID);
		int DelDocDirInf(string SDirID);
		DocFilesInf GetDocFilesInf(string SSysID);
		int AddDocFilesInf(DocFilesInf SDocFilesInf);
		/// <summary>
		/// Unlike the other deletes, which take only a key, deleting a file record takes both its
		/// ID and a file path; the user-file delete has the same shape.
		/// </summary>
		int DelDocFilesInf(string SSysID,string SFilePath);
		int ModDocFilesInf(DocFilesInf SDocFilesInf,string SSysID);
		int ChkDocFilesInf(string SSysID);
		int ChkAllDocFilesInf(string SSysID);
		int AddDocOperLog(DocOperLog SDocOperLog);
		string GetDocDirName(string sDirID);
		int AddDocMoveDirInf(DocMoveDirInf SDocMoveDirInf);
		string GetUserTree(string pUserID);
		UserDirInf GetUserDirInf(string SDirID);
		int AddUserDirInf(UserDirInf SUserDirInf);
		int ModUserDirInf(UserDirInf SUserDirInf,string SDirID);
		int DelUserDirInf(string SDirID);
		string BuildUserDirTree(string sUserID);
		UserFilesInf GetUserFilesInf(string SSysID);
		int AddUserFilesInf(UserFilesInf SUserFilesInf);
		int ModUserFilesInf(UserFilesInf SUserFilesInf,string SSysID);
		int DelUserFilesInf(string SSysID,string SFilePath);
		int AddUserOperLog(UserOperLog SUserOperLog);
		string GetUserDirName(string sDirID);
		void SetShareUserFiles(string sFileID,string sDeptID,string sRoleCode,string sUserID);
		int AddUserMoveDirInf(UserMoveDirInf SUserMoveDirInf);
	}
}
