using UnityEngine;
using Xunit;

public class AcuarioTests : Escena
{
	GameObject Tapa()
	{
		Camara();
		var tapa = new GameObject("TapaFrontal");
		tapa.transform.position = new Vector3(0, 0, 5);
		tapa.AddComponent<Collider>().size = new Vector3(4, 4, 0.1f);
		tapa.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
		new GameObject("interface").AddComponent<InterfacePrin>();
		return tapa;
	}

	[Fact]
	public void PressOnTheTankSetsDestinoAndNoPressClearsIt()
	{
		Tapa();
		Engine.PressMouse(240, 400);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0, 4.95f), InterfacePrin.Destino);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0, 4.95f), InterfacePrin.Destino);
		Engine.ReleaseMouse();
		Engine.Frame();
		Assert.Equal(Vector3.zero, InterfacePrin.Destino);
		Engine.PressMouse(5, 5);
		Engine.Frame();
		Assert.Equal(Vector3.zero, InterfacePrin.Destino);
	}

	[Fact]
	public void SpongeRubbingTheGlassFadesItsDirt()
	{
		GameObject tapa = Tapa();
		var esponja = new GameObject("esponja").AddComponent<botonesponjalimp>();
		Engine.Frame();
		esponja.BotonPulsado();
		Engine.PressMouse(240, 400);
		Engine.Run(0.5f);
		float alfa = tapa.GetComponent<Renderer>().material.color.a;
		Assert.InRange(alfa, 0.19f, 0.21f);
		esponja.SoltamosBoton();
		Engine.Run(0.5f);
		Assert.Equal(alfa, tapa.GetComponent<Renderer>().material.color.a);
		esponja.BotonPulsado();
		Engine.Run(1);
		Assert.Equal(0, tapa.GetComponent<Renderer>().material.color.a);
	}
}
