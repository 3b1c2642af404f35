/*
 * Describes one file entry as twelve string properties with trivial accessors and null defaults.
 * Its members match DocFilesInf except that it has no pDocID or pState, so a copy between the two
 * classes has no place here for those values.
 */
namespace StructuralClass.FileManage
{
    /// <summary>
    /// 用户文件信息
    /// </summary>
    public class UserFilesInf
    {
        private string _SysID;
        public string pSysID
        {
            get { return _SysID; }
            set { _SysID = value; }
        }
        private string _DirID;
        public string pDirID
        {
            get { return _DirID; }
            set { _DirID = value; }
        }
        private string _FileID;
        public string pFileID
        {
            get { return _FileID; }
            set { _FileID = value; }
        }
        /// <summary>
        /// pFileImage is a string; the class holds whatever text it is given and does not read or
        /// load anything from it.
        /// </summary>
        private string _FileImage;
        public string pFileImage
        {
            get { return _FileImage; }
            set { _FileImage = value; }
        }
        private string _FileName;
        public string pFileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        /// <summary>
        /// pFileSize is text, so summing sizes needs parsing and a plan for empty or non-numeric
        /// values.
        /// </summary>
        private string _FileSize;
        public string pFileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }
        /// <summary>
        /// pCreateID and pCreater are set independently; nothing here keeps them consistent.
        /// </summary>
        private string _CreateID;
        public string pCreateID
        {
            get { return _CreateID; }
            set { _CreateID = value; }
        }
        private string _Creater;
        public string pCreater
        {
            get { return _Creater; }
            set { _Creater = value; }
        }
        private string _CreateDate;
        public string pCreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
        private string _Modifyer;
        public string pModifyer
        {
            get { return _Modifyer; }
            set { _Modifyer = value; }
        }
        private string _ModifyDate;
        public string pModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }
        private string _Remarks;
        public string pRemarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
    }
}
