/*
 * Carries one directory record as thirteen string properties, each a direct pass-through to its
 * private field with no validation and null as the starting value. Besides the IDs it keeps
 * pDocName and pParentName as extra text alongside pDocID and pParentID, and nothing here keeps
 * those names in step with the IDs. No property reads or sets another, so consistency is left to
 * the code that fills the object.
 */
namespace StructuralClass.FileManage
{
    /// <summary>
    /// 文件目录信息
    /// </summary>
    public class DocDirInf
    {
        private string _DirID;
        public string pDirID
        {
            get { return _DirID; }
            set { _DirID = value; }
        }
        private string _DocID;
        public string pDocID
        {
            get { return _DocID; }
            set { _DocID = value; }
        }
        private string _DirName;
        public string pDirName
        {
            get { return _DirName; }
            set { _DirName = value; }
        }
        /// <summary>
        /// Nothing ties pParentID to any pDirID or stops it from equalling this record's own
        /// pDirID, so code that follows parents cannot rely on this class to prevent cycles.
        /// </summary>
        private string _ParentID;
        public string pParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }
        private string _Auditer;
        public string pAuditer
        {
            get { return _Auditer; }
            set { _Auditer = value; }
        }
        private string _ReadDept;
        public string pReadDept
        {
            get { return _ReadDept; }
            set { _ReadDept = value; }
        }
        private string _Creater;
        public string pCreater
        {
            get { return _Creater; }
            set { _Creater = value; }
        }
        /// <summary>
        /// pCreateDate and pModifyDate are stored as text in whatever format the setter received.
        /// </summary>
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
        private string _Remark;
        public string pRemark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        private string _DocName;
        public string pDocName
        {
            get { return _DocName; }
            set { _DocName = value; }
        }
        private string _ParentName;
        public string pParentName
        {
            get { return _ParentName; }
            set { _ParentName = value; }
        }
    }
}
