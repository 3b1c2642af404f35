/*
 * Checks which classes the two drivers build for a given DataBaseType value. DriveWith writes a
 * configuration file holding only that setting and creates an application domain that uses it. It
 * runs Probe.Drive inside that domain and then unloads the domain and deletes the file, even when
 * the call throws.
 */
using System;
using System.IO;
using TaskDriverClass.DBFunction;
using TaskDriverClass.FileManage;
using Xunit;

namespace FileManage.Tests
{
	public class DriverTests
	{
		// The drivers read DataBaseType once per application domain, so each value gets a domain of its own.
		public class Probe : MarshalByRefObject
		{
			/// <summary>
			/// Runs inside the new domain, so both drivers see that domain's configuration file.
			/// </summary>
			public string[] Drive()
			{
				object fun = new DBFunctionDriver().DriveFunClass();
				object fmanage = new FileManageDriver().DriveFManageClass();
				// Only type names come back, which cross the domain boundary as plain strings;
				// null stands for a driver that built nothing.
				return new[] { fun == null ? null : fun.GetType().FullName, fmanage == null ? null : fmanage.GetType().FullName };
			}
		}

		static string[] DriveWith(string dataBaseType)
		{
			string config = Path.GetTempFileName();
			File.WriteAllText(config, "<configuration><appSettings><add key=\"DataBaseType\" value=\"" + dataBaseType + "\"/></appSettings></configuration>");
			AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
			AppDomain domain = AppDomain.CreateDomain(dataBaseType, null, setup);
			try { return ((Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName)).Drive(); }
			finally { AppDomain.Unload(domain); File.Delete(config); }
		}

		[Theory]
		[InlineData("SqlServer")]
		[InlineData("SQLSERVER")]
		public void SqlServerInAnyCaseGivesTheSqlClasses(string value)
		{
			Assert.Equal(new[] { "DataBaseAccess.DBFunction.SqlFunction", "DataBaseAccess.FileManage.SqlFileManage" }, DriveWith(value));
		}

		[Fact]
		public void AnotherDataBaseTypeGivesNull()
		{
			Assert.Equal(new string[] { null, null }, DriveWith("Oracle"));
		}
	}
}
