/*
 * Typed lines are fed to Program.Main through swapped console streams, and the last printed scene
 * is checked for parts that must appear or must be absent. Every case first loads the level with
 * "1", then sets input and runs frames.
 */
using System;
using System.IO;
using Xunit;

public class JobTests
{
	// Plays typed lines; each part of expected is in the last scene printed, or after a ! is not.
	[Theory]
	[InlineData("1|1 0 0 0 0 3|0 0 0 0 0 2", "playerCharacter (3.0, 0.5, 0.0) 90 ")]
	[InlineData("1|0 0 5 0 0 1|0 0 0 -100 0 1", "turretPivot (0.0, 0.8, 0.0) 90 ")]
	[InlineData("1|0 0 0 10 1 9", "explosion(Clone) (0.0, 0.8, 9.5) 0 (6.0, 6.0, 6.0)|projectile(Clone) (0.0, 0.8, 7.0)|!0.8, 5.0)|!Clone) (0.0, 0.8, 11")] // a shot per cooldown
	[InlineData("1|0 0 0 -10 1 1|0 0 0 -10 0 40", "!projectile")]
	[InlineData("1|0 0 -4 -4 1 4|0 0 -4 -4 0 5", "crate (-4.3, 0.5, -4.3)|!explosion")]
	[InlineData("1|0 1 0 0 0 6|0 0 0 0 0 6", "enemy.turretPivot (0.0, 0.8, 8.0) 180|Health: 90")]
	[InlineData("1|0 1 0 0 0 6|0 0 0 0 0 60|1 1 5 5 1 5", "gameOverPanel|(0.0, 0.5, 6.0) 0 (1.0, 1.0, 1.0) Health: 0\nplayerCharacter.turretPivot (0.0, 0.8, 6.0) 180|!projectile")]
	[InlineData("1|1 0 0 0 0 3|0 1 0 0 0 10|0 0 0 0 0 20", "enemy (1.1, 0.5, 9.5)|!projectile")] // the wall is between
	[InlineData("1|0 0 0 10 1 53", "explosion(Clone) (0.0, 0.5, 10.0) 0 (6.0, 6.0, 6.0)|gameOverPanel|!enemy")]
	[InlineData("1|0 1 0 0 0 5", "cameraRig (0.0, 0.3, 2.3)")]
	[InlineData("1|0|quit|1", "buttons|!playerCharacter")]
	public void Job(string lines, string expected)
	{
		var output = new StringWriter();
		Console.SetIn(new StringReader(lines.Replace('|', '\n')));
		Console.SetOut(output);
		Program.Main();
		// Each scene ends with a blank line, so the split leaves an empty last piece and [^2] is
		// the final scene.
		string scene = output.ToString().Split("\n\n")[^2];
		// A part holding "\n" checks two consecutive printed lines together.
		foreach (string part in expected.Split('|'))
			Assert.True(scene.Contains(part.TrimStart('!')) != part.StartsWith('!'), part + " in\n" + scene);
	}
}
