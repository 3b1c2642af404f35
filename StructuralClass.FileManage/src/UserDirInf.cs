/*
 * Carries one directory record with a pUserID value as ten string properties, each a direct
 * pass-through to a private field. It matches the layout of DocDirInf except that it has pUserID
 * where that class has pDocID and lacks pAuditer, pReadDept and pDocName.
 */
namespace StructuralClass.FileManage
{
    /// <summary>
    /// 用户目录库信息
    /// </summary>
    public class UserDirInf
    {
        private string _DirID;
        public string pDirID
        {
            get { return _DirID; }
            set { _DirID = value; }
        }
        private string _UserID;
        public string pUserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        private string _DirName;
        public string pDirName
        {
            get { return _DirName; }
            set { _DirName = value; }
        }
        /// <summary>
        /// As in DocDirInf, pParentID is not checked against any pDirID, and the class does not
        /// stop it from equalling its own pDirID.
        /// </summary>
        private string _ParentID;
        public string pParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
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
        private string _Remark;
        public string pRemark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        /// <summary>
        /// pParentName is stored separately from pParentID, so changing one does not update the
        /// other.
        /// </summary>
        private string _ParentName;
        public string pParentName
        {
            get { return _ParentName; }
            set { _ParentName = value; }
        }
    }
}
