/*
 * Holds one log entry with the same five string properties as DocOperLog, each a plain
 * pass-through to a private field that stays null until set.
 */
namespace StructuralClass.FileManage
{
    /// <summary>
    /// 文件操作日志信息
    /// </summary>
    public class UserOperLog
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
        /// pType and pOperName accept any text, including empty strings; nothing here restricts
        /// their values.
        /// </summary>
        private string _Type;
        public string pType
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private string _OperName;
        public string pOperName
        {
            get { return _OperName; }
            set { _OperName = value; }
        }
        private string _OperDate;
        public string pOperDate
        {
            get { return _OperDate; }
            set { _OperDate = value; }
        }
    }
}
