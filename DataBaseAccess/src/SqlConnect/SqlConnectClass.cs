/*
 * Builds one SqlConnection from the "ConnectString" app setting and leaves it closed for callers
 * to open.
 */
using System.Configuration;
using System.Data.SqlClient;

namespace DataBaseAccess.SqlConnect
{
	public class SqlConnectClass
	{
		public SqlConnection SqlCon;
		public SqlConnectClass()
		{
			SqlCon=new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectString"]);
		}
		
	}
}
