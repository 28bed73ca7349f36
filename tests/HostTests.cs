/*
 * Replays the README's indented command example on a fresh game and checks that it ends on a
 * completed Level1 timed at six to nine seconds.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class HostTests
{
	// README's example, typed as a new player would from the start.
	[Fact]
	public void ReadmeExampleTakesANewPlayerFromTheMenuToACompletedLevelOne()
	{
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "README.md")))
			dir = dir.Parent;
		// Keeps the block from the wait 2.5 line up to the first line lacking four leading spaces,
		// trimmed into separate commands.
		var example = File.ReadAllLines(Path.Combine(dir.FullName, "README.md"))
			.SkipWhile(l => l != "    wait 2.5").TakeWhile(l => l.StartsWith("    ")).Select(l => l.Trim()).ToArray();
		Play.Start();
		Play.Do(example);
		Assert.Contains("scene Level1", Play.Output);
		Assert.Contains("LevelCompleted active", Play.Output);
		Assert.Matches("YourTime active .* text \"00:0[6-9]\"", Play.Output);
	}
}
