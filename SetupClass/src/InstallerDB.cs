/*
 * Runs as an installer custom action. Install first copies the server, user and password install
 * parameters into fields, then rewrites the web.config connection entry, then restores the
 * FileManage database from a backup, and finally calls the base Install. The web.config and backup
 * paths both come from the folder holding the running assembly. The database methods rely on those
 * fields, so they only work after Install has set them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace SetupClass
{
	/// <summary>
	/// RunInstaller(true) lets installer tools find and run this class.
	/// </summary>
	[RunInstaller(true)]
	public class InstallerDB : System.Configuration.Install.Installer
	{
		private System.ComponentModel.IContainer components = null;
		private string sServerName;
		private string sUserID;
		private string sPW;

		public InstallerDB()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Required code for installing the current instance
		/// </summary>
		/// <param name="stateSaver"></param>
		public override void Install(IDictionary stateSaver)
		{
			// A missing parameter gives null, which becomes empty text when joined into the
			// connection strings.
			sServerName = Context.Parameters["server"];
			sUserID = Context.Parameters["user"];
			sPW = Context.Parameters["pwd"];

			// ModXML runs before CreateDB, so web.config is already rewritten if the restore
			// throws.
			this.ModXML();
			this.CreateDB();
			base.Install(stateSaver);
		}

		/// <summary>
		/// 判断数据库是否存在
		/// </summary>
		/// <param name="DBName">数据库名称</param>
		/// <returns>同名数据库的个数, 出错时返回 "1"</returns>
		protected string IsExistDB(string DBName)
		{
			string strExistDB = "select count(1) from sysdatabases where name=@name";

			SqlConnection con=  new SqlConnection("user id=" + sUserID + ";password=" + sPW + ";database=master;server=" + sServerName);
			SqlCommand cmd = new SqlCommand(strExistDB, con);
			cmd.Parameters.AddWithValue("@name", DBName ?? string.Empty);

			cmd.Connection.Open();
			cmd.Connection.ChangeDatabase("master");
			// Returns the count as text, for example "0" when no database has that name; a query
			// failure returns "1". Open sits outside the try, so a connection failure throws.
			try	{ return cmd.ExecuteScalar().ToString(); }
			catch { return "1"; }
			finally { cmd.Connection.Close(); }
		}
		/// <summary>
		/// 创建数据库
		/// </summary>
		protected void CreateDB()
		{
			// Restores only when the count is exactly "0".
			if(IsExistDB("FileManage") == "0")
			{
				string strSQL;

				//获取本程序安装目录
                String strTargetDir = new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName;
            	// The backup must contain the logical files FileManage_data and FileManage_log for
            	// these move clauses to match.
            	strSQL = "restore database FileManage from disk=@bak with move 'FileManage_data' to  @mdf     ,move 'FileManage_log'   to @ldf";
			
				SqlConnection con = new SqlConnection("user id=" + sUserID + ";password=" + sPW + ";database=master;server=" + sServerName);
				SqlCommand cmd = new SqlCommand(strSQL, con);
				// With the assembly at C:\App\SetupClass.dll, this reads C:\App\bin\DataBase.bak.
				cmd.Parameters.AddWithValue("@bak", strTargetDir + @"\bin\DataBase.bak");
				cmd.Parameters.AddWithValue("@mdf", strTargetDir + @"\DataBase\FileManage_data.mdf");
				cmd.Parameters.AddWithValue("@ldf", strTargetDir + @"\DataBase\FileManage_log.ldf");

				cmd.Connection.Open();
				cmd.Connection.ChangeDatabase("master");
				// There is no catch, so a restore failure leaves Install with an exception.
				try { cmd.ExecuteNonQuery(); }
				finally { cmd.Connection.Close(); }
			}
		}


		protected void  ModXML()
		{
            String strTargetDir = new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName;
            string strFilePath = strTargetDir + @"\web.config";
			
			FileInfo fileInfo=new FileInfo(strFilePath);	
			// Without the file, a message is shown and installation continues.
			if(!fileInfo.Exists)
			{
				MessageBox.Show("没有找到配置文件,请你手动增加!");
				return;
			}

			XmlDocument doc=new XmlDocument();
			// A null resolver stops external resources from being fetched during Load.
			doc.XmlResolver = null;
			doc.Load(strFilePath);
			XmlNodeList nlist=doc.DocumentElement.ChildNodes;
			foreach (XmlNode node in nlist)
			{
				// Checks only the root's direct children, ignoring case.
				if (node.Name.ToLower()=="appsettings")
				{
					XmlNodeList nlist2=node.ChildNodes;
					foreach (XmlNode node2 in nlist2)
					{
						if (node2.GetType()==typeof(XmlElement))
						{		
							XmlElement ee = (XmlElement)node2;
							if (ee.Attributes["key"].InnerXml=="ConnectString")
							{
								// For user admin and server DBHOST, this gives "user
								// id=admin;pwd=;data source=DBHOST;initial catalog=FileManage".
								ee.Attributes["value"].Value = string.Format("user id={0};pwd=;data source={1};initial catalog=FileManage",sUserID,sServerName);
							}
						}
					}
				}
			}
			// The file is saved even when no entry matched.
			doc.Save(strFilePath);
		}
	}
}
