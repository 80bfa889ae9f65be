// Stand-in for the Unity engine: the legacy networking, as a small loopback transport over TCP so
// that two programs on this machine can play server and client. An RPC carries the method's name
// and its Vector3 arguments, one line each; what arrives is delivered by the frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum NetworkConnectionError { NoError, ConnectionFailed }
	public enum RPCMode { Server, Others, All }

	public class RPC : Attribute { }

	public struct NetworkPlayer
	{
		/// <summary>
		/// Always loopback here. Unity reports the player's real address.
		/// </summary>
		public string ipAddress => IPAddress.Loopback.ToString();
	}

	public class NetworkView : Behaviour
	{
		/// <summary>
		/// The mode is ignored: every connection gets the call and this peer never does. Unity's
		/// All also runs it here.
		/// </summary>
		public void RPC(string name, RPCMode mode, params object[] args) => Network.Enviar(name, args);
	}

	public static class Network
	{
		public static NetworkPeerType peerType;
		public static bool isServer => peerType == NetworkPeerType.Server;
		public static NetworkPlayer player => new NetworkPlayer();

		static TcpListener ouvinte;
		static List<TcpClient> conexoes = new List<TcpClient>();
		internal static ConcurrentQueue<Action> fila = new ConcurrentQueue<Action>();

		public static NetworkConnectionError InitializeServer(int connections, int listenPort)
		{
			ouvinte = new TcpListener(IPAddress.Loopback, listenPort);
			ouvinte.Start(connections);
			peerType = NetworkPeerType.Server;
			TcpListener este = ouvinte;
			Task.Run(async () => {
				while (true)
					Ler(await este.AcceptTcpClientAsync());
			});
			fila.Enqueue(() => Cena.EnviarATodos("OnServerInitialized"));
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			peerType = NetworkPeerType.Connecting;
			Task.Run(() => {
				TcpClient c = new TcpClient();
				try {
					c.Connect(IP, remotePort);
				} catch (SocketException) {
					fila.Enqueue(() => {
						peerType = NetworkPeerType.Disconnected;
						Cena.EnviarATodos("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
					});
					return;
				}
				Ler(c);
				fila.Enqueue(() => {
					peerType = NetworkPeerType.Client;
					Cena.EnviarATodos("OnConnectedToServer");
				});
			});
			return NetworkConnectionError.NoError;
		}

		static void Ler(TcpClient c)
		{
			lock (conexoes)
				conexoes.Add(c);
			StreamReader leitor = new StreamReader(c.GetStream());
			Task.Run(() => {
				try {
					string linha;
					while ((linha = leitor.ReadLine()) != null) {
						string[] p = linha.Split(' ');
						object[] args = new object[(p.Length - 1) / 3];
						for (int i = 0; i < args.Length; i++)
							args[i] = new Vector3(Numero(p[3 * i + 1]), Numero(p[3 * i + 2]), Numero(p[3 * i + 3]));
						fila.Enqueue(() => Cena.ChamarRPC(p[0], args));
					}
				} catch (IOException) { } catch (ObjectDisposedException) { }
			});
		}

		static float Numero(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		internal static void Enviar(string nome, object[] args)
		{
			string linha = nome + string.Concat(args.Cast<Vector3>().Select(v =>
				string.Format(CultureInfo.InvariantCulture, " {0} {1} {2}", v.x, v.y, v.z))) + "\n";
			byte[] dados = System.Text.Encoding.UTF8.GetBytes(linha);
			lock (conexoes)
				foreach (TcpClient c in conexoes.Where(c => c.Connected))
					try { c.GetStream().Write(dados); } catch (IOException) { }
		}

		internal static void Limpar()
		{
			ouvinte?.Stop();
			ouvinte = null;
			lock (conexoes) {
				conexoes.ForEach(c => c.Close());
				conexoes.Clear();
			}
			fila.Clear();
			peerType = NetworkPeerType.Disconnected;
		}
	}
}
