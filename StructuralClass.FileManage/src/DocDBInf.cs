/*
 * Holds one record of ten text values about a document library entry, each kept in a private field
 * behind a public get/set property with no checks. There is no constructor, so every value starts
 * as null until a caller sets it, and an object can be filled property by property in any order.
 */
namespace StructuralClass.FileManage
{
    /// <summary>
    /// 文件库信息
    /// </summary>
    public class DocDBInf
    {
        private string _DocID;
        public string pDocID
        {
            get { return _DocID; }
            set { _DocID = value; }
        }
        private string _Title;
        public string pTitle
        {
            get { return _Title; }
            set { _Title = value; }
        }
        private string _DocType;
        public string pDocType
        {
            get { return _DocType; }
            set { _DocType = value; }
        }
        private string _Auditer;
        public string pAuditer
        {
            get { return _Auditer; }
            set { _Auditer = value; }
        }
        /// <summary>
        /// pReadDept is free text; the class neither parses nor splits it.
        /// </summary>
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
        /// Dates are plain strings here, and no format is enforced, so readers must parse whatever
        /// text the writer stored.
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
    }
}
