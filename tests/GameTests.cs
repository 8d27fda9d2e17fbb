// Tests of the game's jobs.
using UnityEngine;
using Xunit;

/// <summary>
/// One class, since the engine's state is static.
/// </summary>
public class GameTests {

	[Fact]
	public void UtilsScaleFromReferenceScreen() {
		Screen.width = 1600;
		Assert.Equal(800, Utils.getX(400));
		Screen.width = 800;
	}
}
