/*
 * Holds one configuration row of six string properties, starting with pRoleCode and pRoleName,
 * each a plain get/set over a private field with null as the starting value.
 */
namespace StructuralClass.FileManage
{
    
    /// <summary>
    /// 文件配置表信息
    /// </summary>
    public class FileConfigInf
    {
        private string _RoleCode;
        public string pRoleCode
        {
            get { return _RoleCode; }
            set { _RoleCode = value; }
        }
        private string _RoleName;
        public string pRoleName
        {
            get { return _RoleName; }
            set { _RoleName = value; }
        }
        private string _UpLoadComm;
        public string pUpLoadComm
        {
            get { return _UpLoadComm; }
            set { _UpLoadComm = value; }
        }
        private string _UpLoadUser;
        public string pUpLoadUser
        {
            get { return _UpLoadUser; }
            set { _UpLoadUser = value; }
        }
        /// <summary>
        /// pUserSpace and pFileSize are strings, so comparing them as numbers requires parsing them
        /// first.
        /// </summary>
        private string _UserSpace;
        public string pUserSpace
        {
            get { return _UserSpace; }
            set { _UserSpace = value; }
        }
        private string _FileSize;
        public string pFileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }
    }
}
