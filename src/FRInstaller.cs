using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;

namespace TELSADEX
{
	#region FRInstaller Class
	/// <summary>
	/// Setup tools look for this attribute to find and run the installer.
	/// </summary>
	[RunInstaller(true)]
	public class FRInstaller : System.Configuration.Install.Installer
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Installer-Konstruktor
		/// Instanziert die erforderlichen Komponenten und bindet die Events ein
		/// </summary>
		public FRInstaller()
		{
			//
			// Erforderlich für die Unterstützung des Designers
			//
			InitializeComponent();

			//
			// Zuweisungen der Events an die entsprechenden Methoden.
			//
			this.Committing+=new InstallEventHandler(this.ALADINInstallerClass_Committing);
			this.Committed+=new InstallEventHandler(this.ALADINInstallerClass_Committed);
			// Extraction is hooked to AfterInstall, so it runs only once the install stage has
			// finished.
			this.AfterInstall+=new InstallEventHandler(this.ALADINInstallerClass_Install);
			this.BeforeRollback+=new InstallEventHandler(this.ALADINInstallerClass_RollBack);
			this.BeforeUninstall+=new InstallEventHandler(this.ALADINInstallerClass_Uninstall);
		}

		/// <summary>
		/// ALADINInstallerClass_Committing
		/// </summary>
		private void ALADINInstallerClass_Committing(object sender, InstallEventArgs e)
		{
		}

		/// <summary>
		/// ALADINInstallerClass_Committed
		/// </summary>
		private void ALADINInstallerClass_Committed(object sender, InstallEventArgs e)
		{
		}

		/// <summary>
		/// ALADINInstallerClass_Install
		/// </summary>
		private void ALADINInstallerClass_Install(object sender, InstallEventArgs e)
		{
			try
			{
				string target = this.Context.Parameters["target"];
				// A missing "source" parameter comes back as null, so Path.Combine throws and the
				// error dialog below reports it.
				string source = this.Context.Parameters["source"];
				try 
				{
					// The archive must sit directly in the source folder under this fixed name.
					source = Path.Combine(source, @"languageFR.vdt");
					
					ICSharpCode.SharpZipLib.Zip.FastZip fz = new ICSharpCode.SharpZipLib.Zip.FastZip();
					fz.ExtractZip(source, target, "");
				} 
				catch(Exception ea) 
				{
					// The exception is not passed on, so the setup still completes and no rollback
					// starts when extraction fails.
					MessageBox.Show("File-Copy-Error:"+Environment.NewLine+ea.Message,"File-Copy-Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// ALADINInstallerClass_RollBack
		/// </summary>
		private void ALADINInstallerClass_RollBack(object sender, InstallEventArgs e)
		{
		}

		/// <summary>
		/// ALADINInstallerClass_Uninstall
		/// </summary>
		private void ALADINInstallerClass_Uninstall(object sender, InstallEventArgs e)
		{
			this.DeleteResources(this.Context.Parameters["target"]);
		}

		/// <summary>
		/// DeleteResources
		/// Löscht die Resourcen, die für die Installation angelegt wurden.
		/// Folder (String): Der im Skript transferierte Installationsordner
		/// </summary>
		private void DeleteResources(string folder)
		{
			try 
			{
				// baue den Ordnerpfad zusammen
				folder = Path.Combine(folder,"Control");
				// The second argument removes the folder together with all its contents.
				Directory.Delete(folder,true);
			}
			catch(Exception)
			{
			}
		}
	}
	#endregion
}
