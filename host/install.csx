// Installs the database the way installutil runs SetupClass.InstallerDB, with the parameters
// given after "--" (server=... user=... pwd=...). Mono's installutil hands an installer no
// parameters, so Mono's C# shell drives it: csharp -r:web/SetupClass.dll -r:System.Configuration.Install host/install.csx -- server=127.0.0.1 user=sa pwd=
var installer = new SetupClass.InstallerDB();
installer.Context = new System.Configuration.Install.InstallContext(null, Args);
installer.Install(new System.Collections.Hashtable());
