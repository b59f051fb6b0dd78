using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace AlneRia.Tests
{
	public class UnInstallerTests
	{
		[Fact]
		public void HandsTheProductCodeToWindowsInstaller()
		{
			string record = Path.Combine(Path.GetTempPath(), "msiexec-" + Guid.NewGuid().ToString("N") + ".txt");
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "UnInstallAlneRia.dll") + "\"");
			// The stub folder goes first on PATH, so msiexec resolves to the stub instead of the
			// Windows one.
			start.Environment["PATH"] = Path.Combine(TestFiles.Root, "stubs", "msiexec") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
			start.Environment["MSIEXEC_RECORD"] = record;
			start.UseShellExecute = false;
			using (Process program = Process.Start(start))
			{
				program.WaitForExit();
				Assert.Equal(0, program.ExitCode);
			}
			// The record may appear only after the uninstaller exits, so poll for up to 100 × 100
			// ms = 10 s.
			for (int i = 0; i < 100 && !File.Exists(record); i++)
			{
				Thread.Sleep(100);
			}
			Thread.Sleep(200);
			string report = File.ReadAllText(record);
			File.Delete(record);
			Assert.Contains("called with: /x {28404C35-077F-4932-8AE0-E87809D62463}", report);
		}
	}
}
