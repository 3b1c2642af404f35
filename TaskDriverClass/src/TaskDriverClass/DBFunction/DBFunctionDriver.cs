/*
 * Chooses the database operation class at run time: the DataBaseType app setting, compared without
 * regard to case, selects SqlFunction for "sqlserver" or AccessFunction for "access", loads it
 * from the DataBaseAccess assembly by reflection and returns it as DBFunctionInterface; any other
 * value yields null.
 */
using System;
using System.Reflection;
using InterfaceClass.DBFunction;
using System.Data.SqlClient;
using System.Configuration;

namespace TaskDriverClass.DBFunction
{
	//通过接口类以及反射机制来获得数据库操作类
	public class DBFunctionDriver
	{
		public DBFunctionDriver()
		{}
		/// <summary>
		/// 获取数据库处理类
		/// </summary>
        public DBFunctionInterface DriveFunClass()
        {
            // A missing key leaves this null, so the ToLower call below throws
            // NullReferenceException.
            string  DataBaseType = ConfigurationSettings.AppSettings["DataBaseType"];//取得配置文件中的数据库类型
            if (DataBaseType.ToLower() == "sqlserver")
                return (DBFunctionInterface)Assembly.Load("DataBaseAccess").CreateInstance("DataBaseAccess.DBFunction.SqlFunction", false);   
            else if (DataBaseType.ToLower() == "access")
                return (DBFunctionInterface)Assembly.Load("DataBaseAccess").CreateInstance("DataBaseAccess.DBFunction.AccessFunction", false); 
            else
                return null;
        }
	}
}
