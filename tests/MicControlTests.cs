/*
 * Feeds simulated speech to the microphone component and checks its static loudness: zero with no
 * input or all-zero samples, two for samples alternating ±0.02.
 */
using UnityEngine;
using Xunit;

public class MicControlTests : Escena
{
	[Fact]
	public void LoudSamplesRaiseLoudnessAndSilenceGivesZero()
	{
		new GameObject("micro").AddComponent<MicControl>();
		Engine.Frame();
		Assert.Equal(0, MicControl.loudness);
		var voz = new float[512];
		for (int i = 0; i < voz.Length; i++) voz[i] = i % 2 == 0 ? 0.02f : -0.02f;
		Engine.Speak(voz);
		Engine.Frame();
		Assert.Equal(2f, MicControl.loudness, 3);
		Engine.Speak(new float[256]);
		Engine.Frame();
		Assert.Equal(0, MicControl.loudness);
	}
}
