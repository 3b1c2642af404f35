/*
 * Describes one stored file as fourteen string properties, each backed by a private field with a
 * trivial getter and setter. It has pDocID and pDirID with the same names as properties in
 * DocDBInf and DocDirInf, but no code here checks that the values match. Every field starts null
 * because the class has no constructor or initialisers.
 */
namespace StructuralClass.FileManage
{
    /// <summary>
    /// 文件信息
    /// </summary>
    public class DocFilesInf
    {
        private string _SysID;
        public string pSysID
        {
            get { return _SysID; }
            set { _SysID = value; }
        }
        private string _DocID;
        public string pDocID
        {
            get { return _DocID; }
            set { _DocID = value; }
        }
        private string _DirID;
        public string pDirID
        {
            get { return _DirID; }
            set { _DirID = value; }
        }
        /// <summary>
        /// pFileID is separate from pSysID; the class neither generates nor compares either value.
        /// </summary>
        private string _FileID;
        public string pFileID
        {
            get { return _FileID; }
            set { _FileID = value; }
        }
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
        /// pFileSize is a string, so numeric work such as totals or comparisons requires the caller
        /// to parse it and handle empty or non-numeric text.
        /// </summary>
        private string _FileSize;
        public string pFileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }
        /// <summary>
        /// pState accepts any text; this class does not define which values are allowed.
        /// </summary>
        private string _State;
        public string pState
        {
            get { return _State; }
            set { _State = value; }
        }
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
