/*
 * Exercises the ad, purchase and reward-video services through their offline outcomes, checked by
 * log lines and saved preferences.
 */
using UnityEngine;
using Xunit;

public class ServiciosTests : Escena
{
	[Fact]
	public void AquariumWithAdsOnGoesThroughTheRewardVideo()
	{
		PlayerPrefs.SetInt("MuestraPubli", 1);
		Carga("encasa1");
		GameObject.Find("Interface").GetComponent<interfaceGato>().BtnAcuario();
		Engine.Frame();
		Assert.Equal("enlacalle", Application.loadedLevelName);
		// With no video shown, the aquarium button still leads to enlacalle.
		Assert.Contains("Video: none shown", Engine.Logs);
	}

	[Fact]
	public void LockedGardenAsksThePurchaserAndStaysLocked()
	{
		Carga("encasa1");
		GameObject.Find("BotonJardin").GetComponent<botonjardin>().BotonPulsadoJardin();
		Engine.Run(1);
		Assert.Contains("Purchase garden: not paid", Engine.Logs);
		// An unpaid purchase leaves the garden locked both in memory and in the saved prefs.
		Assert.False(botonjardin.Pillada);
		Assert.Equal(0, PlayerPrefs.GetInt("Jardin"));
		Assert.False(GatoEnCasa.EnJardin);
	}

	[Fact]
	public void WatchedVideoStoresTheRewardAndShowsTheNotice()
	{
		var boton = new GameObject("BotonVideo");
		boton.AddComponent<AudioSource>();
		var video = boton.AddComponent<ganapuntosvideo>();
		video.InfoPuntos = new GameObject("InfoPuntos");
		Engine.Frame();
		Assert.False(video.InfoPuntos.activeSelf);
		video.PerformButtonPressLogic();
		Assert.Equal(95, PlayerPrefs.GetInt("PuntosGanados"));
		Assert.True(video.InfoPuntos.activeSelf);
		// The notice stays up just under five seconds and is gone by 5.1.
		Engine.Run(4.9f);
		Assert.True(video.InfoPuntos.activeSelf);
		Engine.Run(0.2f);
		Assert.False(video.InfoPuntos.activeSelf);
	}
}
