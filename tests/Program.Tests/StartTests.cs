// The start as a user runs it: the example program, started twice on one preferences folder.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Program.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Runs example.dll in a child dotnet process with the frame count and preferences folder
		/// as arguments and returns everything it printed.
		/// </summary>
		private static string Start(string prefs, int frames)
		{
			var lInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
			lInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
			lInfo.ArgumentList.Add(frames.ToString());
			lInfo.ArgumentList.Add(prefs);
			using Process lProcess = Process.Start(lInfo);
			// Standard output is read to the end before WaitForExit, so a full pipe cannot leave
			// the child blocked while the test waits for it.
			string lOutput = lProcess.StandardOutput.ReadToEnd();
			lProcess.WaitForExit();
			Assert.Equal(0, lProcess.ExitCode);
			return lOutput;
		}

		[Fact]
		public void FirstStartPlaysTheIntroAndTheNextGoesToTheMainMenu()
		{
			// A new folder for each run, so the first start really finds no preferences.
			string lPrefs = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));

			string lFirst = Start(lPrefs, 200);
			Assert.Contains("+ LayerManager", lFirst);
			Assert.Contains("+ WhiteLoadingView", lFirst);
			Assert.Contains("active scene: Cinematics", lFirst);
			Assert.DoesNotContain("active scene: MainMenu", lFirst);
			Assert.DoesNotContain("- LastInputOrigin", lFirst);
			Assert.DoesNotContain("[Exception]", lFirst);

			// The second start uses the same folder, so it reads what the first one saved and
			// expects the main menu instead of the cinematics.
			string lSecond = Start(lPrefs, 200);
			Assert.Contains("+ LoadingView", lSecond);
			Assert.Contains("active scene: MainMenu", lSecond);
			Assert.DoesNotContain("active scene: Cinematics", lSecond);
			Assert.DoesNotContain("[Exception]", lSecond);
		}
	}
}
