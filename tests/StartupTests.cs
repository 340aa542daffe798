using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
	[Fact]
	public void Job02_IntroPlaysAt1_5sAndLoadsHomeAt5s ()
	{
		GameObject go = Go ("intro");
		AudioSource source = Sound (go, 3);
		go.AddComponent<intro> ();
		Engine.Run (1.4f);
		Assert.False (source.isPlaying);
		Engine.Run (0.2f);
		Assert.True (source.isPlaying);
		Engine.Run (3.3f);
		Assert.Equal ("", Application.loadedLevelName);
		Engine.Run (0.2f);
		Assert.Equal ("Home", Application.loadedLevelName);
	}
}
