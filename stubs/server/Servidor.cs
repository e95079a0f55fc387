// Stand-in for the game's server (not its code): a small HTTP program on 127.0.0.1 that answers
// /apis/gatitoz.php for any host, so that http_proxy can point the game's addresses at it.
// Data lives in memory while it runs.
//   grabajugador: stores the query's fields for cliente; leejugador: that player's fields as a JSON
//   array of strings, or FAIL; comprapx, grabapremium: recorded, answered OK; leeclas: records
//   nombregato and puntos for juegoid, answers that game's scores, highest first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public class Servidor
{
	readonly TcpListener escucha;
	readonly Dictionary<string, Dictionary<string, string>> jugadores = new Dictionary<string, Dictionary<string, string>>();
	readonly List<Dictionary<string, string>> clasificacion = new List<Dictionary<string, string>>();
	/// <summary>The purchase reports received, as their query strings.</summary>
	public readonly List<string> Compras = new List<string>();
	public int Puerto { get { return ((IPEndPoint)escucha.LocalEndpoint).Port; } }

	/// <summary>Listens on 127.0.0.1; port 0 takes a free one.</summary>
	public Servidor(int puerto)
	{
		escucha = new TcpListener(IPAddress.Loopback, puerto);
		escucha.Start();
		Task.Run(Acepta);
	}

	public void Para() { escucha.Stop(); }

	async Task Acepta()
	{
		while (true)
		{
			TcpClient cliente;
			try { cliente = await escucha.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Atiende(cliente));
		}
	}

	void Atiende(TcpClient cliente)
	{
		using (cliente)
		using (NetworkStream red = cliente.GetStream())
		{
			var lector = new StreamReader(red, Encoding.ASCII);
			string linea = lector.ReadLine();
			while (!string.IsNullOrEmpty(lector.ReadLine())) { }
			string[] partes = (linea ?? "").Split(' ');
			int estado = 200;
			string cuerpo;
			if (partes.Length < 2 || partes[0] != "GET") { estado = 400; cuerpo = "bad request"; }
			else
			{
				// A proxy request names the whole address; a direct one only the path.
				Uri uri = new Uri(new Uri("http://localhost/"), partes[1]);
				if (uri.AbsolutePath != "/apis/gatitoz.php") { estado = 404; cuerpo = "not found"; }
				else lock (jugadores) cuerpo = Responde(Campos(uri.Query));
			}
			byte[] datos = Encoding.UTF8.GetBytes(cuerpo);
			string cabecera = "HTTP/1.1 " + estado + (estado == 200 ? " OK" : " Error") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
				+ datos.Length + "\r\nConnection: close\r\n\r\n";
			red.Write(Encoding.ASCII.GetBytes(cabecera));
			red.Write(datos);
		}
	}

	static Dictionary<string, string> Campos(string query)
	{
		var campos = new Dictionary<string, string>();
		foreach (string par in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int i = par.IndexOf('=');
			string clave = i < 0 ? par : par.Substring(0, i), valor = i < 0 ? "" : par.Substring(i + 1);
			campos[WebUtility.UrlDecode(clave)] = WebUtility.UrlDecode(valor);
		}
		return campos;
	}

	string Responde(Dictionary<string, string> q)
	{
		string accion, id;
		q.TryGetValue("accion", out accion);
		q.TryGetValue("cliente", out id);
		switch (accion)
		{
			case "grabajugador":
				var datos = new Dictionary<string, string>(q);
				datos.Remove("accion");
				jugadores[id ?? ""] = datos;
				return "OK";
			case "leejugador":
				Dictionary<string, string> jugador;
				return id != null && jugadores.TryGetValue(id, out jugador) ? JsonSerializer.Serialize(new[] { jugador }) : "FAIL";
			case "comprapx":
			case "grabapremium":
				Compras.Add(string.Join("&", q.Select(p => p.Key + "=" + p.Value)));
				return "OK";
			case "leeclas":
				string juego = q.GetValueOrDefault("juegoid", "");
				clasificacion.Add(new Dictionary<string, string> {
					{ "juegoid", juego }, { "nombregato", q.GetValueOrDefault("nombregato", "") }, { "puntos", q.GetValueOrDefault("puntos", "0") } });
				var tabla = clasificacion.Where(r => r["juegoid"] == juego)
					.OrderByDescending(r => { long p; return long.TryParse(r["puntos"], out p) ? p : 0; })
					.Select(r => new Dictionary<string, string> { { "nombregato", r["nombregato"] }, { "puntos", r["puntos"] } });
				return JsonSerializer.Serialize(tabla);
			default:
				return "FAIL";
		}
	}

	public static void Main(string[] args)
	{
		var servidor = new Servidor(args.Length > 0 ? int.Parse(args[0]) : 8089);
		Console.WriteLine("Game server stand-in on http://127.0.0.1:" + servidor.Puerto + "/apis/gatitoz.php (use it as http_proxy)");
		Thread.Sleep(Timeout.Infinite);
	}
}
