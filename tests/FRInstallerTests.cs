using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace TELSADEX.Tests
{
	/// <summary>
	/// Runs the installer through the example host, as a setup does.
	/// </summary>
	public class FRInstallerTests
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		/// <summary>
		/// Zips Control/fr.txt and lang.txt into Source/languageFR.vdt and installs it into Target.
		/// </summary>
		private string Install()
		{
			Directory.CreateDirectory(Path.Combine(this.root, "Content", "Control"));
			Directory.CreateDirectory(Path.Combine(this.root, "Source"));
			File.WriteAllText(Path.Combine(this.root, "Content", "Control", "fr.txt"), "bonjour");
			File.WriteAllText(Path.Combine(this.root, "Content", "lang.txt"), "fr");
			new FastZip().CreateZip(Path.Combine(this.root, "Source", "languageFR.vdt"), Path.Combine(this.root, "Content"), true, "");
			string target = Path.Combine(this.root, "Target");
			this.Run("/source=" + Path.Combine(this.root, "Source"), "/target=" + target);
			return target;
		}

		/// <summary>
		/// Runs the example host with these arguments and the installer's assembly.
		/// </summary>
		private void Run(params string[] args)
		{
			string[] all = new string[args.Length + 1];
			args.CopyTo(all, 0);
			all[args.Length] = typeof(FRInstaller).Assembly.Location;
			InstallUtil.Program.Main(all);
		}

		[Fact]
		public void InstallUnpacksTheArchiveIntoTarget()
		{
			string target = this.Install();
			Assert.Equal("bonjour", File.ReadAllText(Path.Combine(target, "Control", "fr.txt")));
			Assert.Equal("fr", File.ReadAllText(Path.Combine(target, "lang.txt")));
		}

		[Fact]
		public void UninstallRemovesControlAndKeepsTheRest()
		{
			string target = this.Install();
			this.Run("/u", "/target=" + target);
			Assert.False(Directory.Exists(Path.Combine(target, "Control")));
			Assert.True(File.Exists(Path.Combine(target, "lang.txt")));
		}
	}
}
