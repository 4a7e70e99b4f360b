// Stands in for the setup host (InstallUtil): Mono's own installutil passes no /name=value
// parameters to an installer, and Mono's Installer.Install raises no events.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

namespace InstallUtil
{
	/// <summary>
	/// InstallUtil.exe [/u] [/name=value ...] ASSEMBLY.dll
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Creates each installer marked [RunInstaller(true)] in the assembly, hands it the
		/// parameters as given, and runs the install stages, or with /u the uninstall stages.
		/// </summary>
		public static void Main(string[] args)
		{
			InstallContext context = new InstallContext();
			bool uninstall = false;
			foreach (string arg in args)
			{
				int equals = arg.IndexOf('=');
				if (arg == "/u")
				{
					uninstall = true;
				}
				else if (arg.StartsWith("/") && equals > 0)
				{
					context.Parameters[arg.Substring(1, equals - 1)] = arg.Substring(equals + 1);
				}
			}
			string[] stages = uninstall
				? new[] { "OnBeforeUninstall", "Uninstall", "OnAfterUninstall" }
				: new[] { "OnBeforeInstall", "Install", "OnAfterInstall", "OnCommitting", "Commit", "OnCommitted" };
			foreach (Type type in Assembly.LoadFrom(args[args.Length - 1]).GetTypes())
			{
				RunInstallerAttribute attribute = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
				if (attribute == null || !attribute.RunInstaller)
				{
					continue;
				}
				Installer installer = (Installer)Activator.CreateInstance(type);
				installer.Context = context;
				Hashtable savedState = new Hashtable();
				foreach (string stage in stages)
				{
					typeof(Installer).GetMethod(stage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(installer, new object[] { savedState });
				}
			}
		}
	}
}
