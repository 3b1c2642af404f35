/*
 * Holds one log entry with the same seven string properties as DocMoveDirInf, a file ID, two
 * directory IDs and operator details, all plain get/set over private fields.
 */
namespace StructuralClass.FileManage
{
    /// <summary>
    /// 文件操作日志-移动目录
    /// </summary>
    public class UserMoveDirInf
    {
        private string _SysID;
        public string pSysID
        {
            get { return _SysID; }
            set { _SysID = value; }
        }
        private string _FileID;
        public string pFileID
        {
            get { return _FileID; }
            set { _FileID = value; }
        }
        /// <summary>
        /// No check relates pBDirID to pEDirID or to any UserDirInf.pDirID; both may be null or
        /// equal.
        /// </summary>
        private string _BDirID;
        public string pBDirID
        {
            get { return _BDirID; }
            set { _BDirID = value; }
        }
        private string _EDirID;
        public string pEDirID
        {
            get { return _EDirID; }
            set { _EDirID = value; }
        }
        private string _OperName;
        public string pOperName
        {
            get { return _OperName; }
            set { _OperName = value; }
        }
        /// <summary>
        /// pOperDate keeps the writer's text as given, with no parsing or format check.
        /// </summary>
        private string _OperDate;
        public string pOperDate
        {
            get { return _OperDate; }
            set { _OperDate = value; }
        }
        private string _Remarks;
        public string pRemarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
    }
}
