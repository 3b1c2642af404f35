/*
 * Returns the file management class named by the DataBaseType app setting: "access" gives
 * AccessFileManage and "sqlserver" gives SqlFileManage, both created by reflection from the
 * DataBaseAccess assembly and cast to FileManageInterface; other values give null.
 */
using System;
using System.Reflection;
using InterfaceClass.FileManage;
using System.Data.SqlClient;
using System.Configuration;

namespace TaskDriverClass.FileManage
{
	//通过接口类以及反射机制来获得数据库操作类
	public class FileManageDriver
	{
		public FileManageDriver()
		{}

		/// <summary>
		/// 获取数据库处理类
		/// </summary>
        public FileManageInterface DriveFManageClass()
        {
            string  DataBaseType = ConfigurationSettings.AppSettings["DataBaseType"];//取得配置文件中的数据库类型
            // CreateInstance matches the type name case-sensitively and returns null when no such
            // type exists, and the cast lets that null through.
            if (DataBaseType.ToLower() == "access")
                return (FileManageInterface)Assembly.Load("DataBaseAccess").CreateInstance("DataBaseAccess.FileManage.AccessFileManage", false);
            else
                if (DataBaseType.ToLower() == "sqlserver")
                    return (FileManageInterface)Assembly.Load("DataBaseAccess").CreateInstance("DataBaseAccess.FileManage.SqlFileManage", false); 
                else 
                    return null;
        }
	}
}
