// Stand-in for the engine's UNet networking module (UnityEngine.Networking); not the engine itself. It carries the game's traffic between
// programs on this machine: discovery by UDP datagrams to this machine's loopback address, then one TCP connection from each client to the
// server, each polled once a frame. A message is its length, its msgType and the bytes that its Serialize wrote.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute { }

	public class MsgType
	{
		public const short Command = 5;
		// The stand-in's own messages from server to client (the game's own start at 32).
		internal const short ObjectDestroy = 1, ObjectSpawn = 3, UpdateVars = 8;
	}

	public struct NetworkInstanceId
	{
		public NetworkInstanceId(uint value) { Value = value; }
		public uint Value { get; }
		public override string ToString() { return Value.ToString(); }
	}

	/// <summary>In-memory byte stream; every Write has a Read in NetworkReader that returns the same value.</summary>
	public class NetworkWriter
	{
		readonly MemoryStream stream = new MemoryStream();
		readonly BinaryWriter w;
		public NetworkWriter() { w = new BinaryWriter(stream, Encoding.UTF8); }
		public byte[] ToArray() { w.Flush(); return stream.ToArray(); }
		public void Write(int value) { w.Write(value); }
		public void Write(short value) { w.Write(value); }
		public void Write(bool value) { w.Write(value); }
		public void Write(float value) { w.Write(value); }
		public void Write(string value) { w.Write(value ?? ""); }
		public void Write(Vector3 value) { w.Write(value.x); w.Write(value.y); w.Write(value.z); }
		internal void Write(Quaternion value) { w.Write(value.x); w.Write(value.y); w.Write(value.z); w.Write(value.w); }
		public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }
		/// <summary>
		/// Seven bits per byte, low bits first, with the high bit set on every byte but the last:
		/// 300 gives 0xAC then 0x02. UNet packs integers in another byte layout, so only this
		/// stub's ReadPackedUInt32 reads these bytes back.
		/// </summary>
		public void WritePackedUInt32(uint value)
		{
			while (value >= 0x80) { w.Write((byte)(value | 0x80)); value >>= 7; }
			w.Write((byte)value);
		}
	}

	public class NetworkReader
	{
		readonly BinaryReader r;
		public NetworkReader(byte[] buffer) { r = new BinaryReader(new MemoryStream(buffer), Encoding.UTF8); }
		public int ReadInt32() { return r.ReadInt32(); }
		public short ReadInt16() { return r.ReadInt16(); }
		public bool ReadBoolean() { return r.ReadBoolean(); }
		public float ReadSingle() { return r.ReadSingle(); }
		public string ReadString() { return r.ReadString(); }
		public Vector3 ReadVector3() { return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
		internal Quaternion ReadQuaternion() { return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
		public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId(ReadPackedUInt32()); }
		public uint ReadPackedUInt32()
		{
			uint value = 0;
			for (int shift = 0; ; shift += 7)
			{
				byte b = r.ReadByte();
				value |= (uint)(b & 0x7F) << shift;
				if (b < 0x80) return value;
			}
		}
	}

	public abstract class MessageBase
	{
		public virtual void Serialize(NetworkWriter writer) { }
		public virtual void Deserialize(NetworkReader reader) { }
	}

	public class NetworkMessage
	{
		public short msgType;
		public NetworkReader reader;
		public MSG ReadMessage<MSG>() where MSG : MessageBase, new()
		{
			MSG msg = new MSG();
			msg.Deserialize(reader);
			return msg;
		}
	}

	public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

	/// <summary>One TCP connection: messages out through a queue (the peer may not be reading yet), whole messages in.</summary>
	public class NetworkConnection
	{
		public int connectionId;
		internal GameObject player;
		internal bool closed;
		readonly Socket socket;
		readonly List<byte> sending = new List<byte>(), received = new List<byte>();

		internal NetworkConnection(Socket socket)
		{
			this.socket = socket;
			socket.NoDelay = true;
			socket.Blocking = false;
		}

		internal void Send(short msgType, byte[] bytes)
		{
			sending.AddRange(BitConverter.GetBytes(bytes.Length));
			sending.AddRange(BitConverter.GetBytes(msgType));
			sending.AddRange(bytes);
			Flush();
		}

		internal void Flush()
		{
			if (closed || sending.Count == 0) return;
			try { sending.RemoveRange(0, socket.Send(sending.ToArray())); }
			catch (SocketException x) { closed = x.SocketErrorCode != SocketError.WouldBlock; }
		}

		/// <summary>The whole messages that have arrived; closed is set once the other side has gone.</summary>
		internal List<NetworkMessage> Receive()
		{
			var messages = new List<NetworkMessage>();
			if (closed) return messages;
			try
			{
				var buffer = new byte[8192];
				while (socket.Available > 0) received.AddRange(buffer.Take(socket.Receive(buffer)));
				closed = socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0;
			}
			catch (SocketException) { closed = true; }
			while (received.Count >= 6)
			{
				int length = BitConverter.ToInt32(received.GetRange(0, 4).ToArray());
				if (received.Count < 6 + length) break;
				short msgType = BitConverter.ToInt16(received.GetRange(4, 2).ToArray());
				messages.Add(new NetworkMessage { msgType = msgType, reader = new NetworkReader(received.GetRange(6, length).ToArray()) });
				received.RemoveRange(0, 6 + length);
			}
			return messages;
		}

		internal void Close()
		{
			closed = true;
			socket.Close();
		}
	}

	public sealed class NetworkServer
	{
		// State goes to the clients at most this often (seconds), as the engine's default send interval.
		const float SyncInterval = 0.1f;
		static readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
		static readonly Dictionary<NetworkInstanceId, GameObject> objects = new Dictionary<NetworkInstanceId, GameObject>();
		static uint nextId = 1;
		static TcpListener listener;
		static float synced;

		public static bool active { get; private set; }
		/// <summary>Slot 0 is a host's own client, empty on a plain server as here; each client that connects adds one.</summary>
		public static List<NetworkConnection> connections { get; } = new List<NetworkConnection>();

		public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) { handlers[msgType] = handler; }

		internal static bool Listen(int port)
		{
			// Listens over TCP on the loopback address only. UNet listens through its own
			// UDP-based transport and, by default, on all addresses.
			listener = new TcpListener(IPAddress.Loopback, port);
			try { listener.Start(); }
			catch (SocketException x)
			{
				Debug.LogError("NetworkServer.Listen: port " + port + ": " + x.Message);
				return false;
			}
			active = true;
			connections.Add(null);
			return true;
		}

		/// <summary>Gives the object a netId and makes it, from the same template, on every client.</summary>
		public static void Spawn(GameObject obj)
		{
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			identity.netId = new NetworkInstanceId(nextId++);
			objects[identity.netId] = obj;
			foreach (NetworkConnection conn in connections) if (conn != null) SendSpawn(conn, obj);
		}

		// Template, netId, pose, then each NetworkBehaviour's whole state.
		static void SendSpawn(NetworkConnection conn, GameObject obj)
		{
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			var writer = new NetworkWriter();
			writer.Write(identity.assetId);
			writer.Write(identity.netId);
			writer.Write(obj.transform.position);
			writer.Write(obj.transform.rotation);
			foreach (NetworkBehaviour b in NetworkBehaviour.On(obj)) b.OnSerialize(writer, true);
			conn.Send(MsgType.ObjectSpawn, writer.ToArray());
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			GameObject obj;
			return objects.TryGetValue(netId, out obj) ? obj : null;
		}

		public static void DisconnectAll()
		{
			foreach (NetworkConnection conn in connections) conn?.Close();
			connections.Clear();
		}

		public static void ClearLocalObjects() { objects.Clear(); }

		internal static void Shutdown()
		{
			listener?.Stop();
			listener = null;
			active = false;
			DisconnectAll();
		}

		/// <summary>Once a frame: new clients, their messages and commands, objects gone, then changed state at the send interval.</summary>
		internal static void Poll()
		{
			if (!active) return;
			while (listener.Pending()) Accept(listener.AcceptSocket());
			foreach (NetworkConnection conn in connections.ToArray())
			{
				if (conn == null) continue;
				foreach (NetworkMessage msg in conn.Receive()) Handle(msg);
				if (!conn.closed) continue;
				connections.Remove(conn);
				if (conn.player != null) Object.Destroy(conn.player);
				conn.Close();
			}
			bool due = Time.time >= synced + SyncInterval;
			if (due) synced = Time.time;
			foreach (KeyValuePair<NetworkInstanceId, GameObject> pair in objects.ToArray())
			{
				if (pair.Value == null)
				{
					objects.Remove(pair.Key);
					var gone = new NetworkWriter();
					gone.Write(pair.Key);
					SendToAll(MsgType.ObjectDestroy, gone);
				}
				else if (due)
				{
					NetworkBehaviour[] behaviours = NetworkBehaviour.On(pair.Value);
					for (int i = 0; i < behaviours.Length; i++)
					{
						var writer = new NetworkWriter();
						writer.Write(pair.Key);
						writer.WritePackedUInt32((uint)i);
						if (behaviours[i].OnSerialize(writer, false)) SendToAll(MsgType.UpdateVars, writer);
						behaviours[i].ClearDirtyBits();
					}
				}
			}
			foreach (NetworkConnection conn in connections) conn?.Flush();
		}

		static void SendToAll(short msgType, NetworkWriter writer)
		{
			byte[] bytes = writer.ToArray();
			foreach (NetworkConnection conn in connections) conn?.Send(msgType, bytes);
		}

		// A client's player object: the NetworkManager's player template, made on the server and on the clients.
		static void Accept(Socket socket)
		{
			var conn = new NetworkConnection(socket) { connectionId = connections.Count };
			connections.Add(conn);
			foreach (GameObject obj in objects.Values) if (obj != null) SendSpawn(conn, obj);
			GameObject template = NetworkManager.singleton.playerPrefab;
			if (template == null) return;
			conn.player = (GameObject)Object.Instantiate(template, Vector3.zero, Quaternion.identity);
			Spawn(conn.player);
		}

		// A command (the header that MP_Player's CallCmd* wrote) runs on the server's copy of its object.
		static void Handle(NetworkMessage msg)
		{
			NetworkMessageDelegate handler;
			if (msg.msgType == MsgType.Command)
			{
				msg.reader.ReadInt16();
				msg.reader.ReadInt16();
				int cmdHash = (int)msg.reader.ReadPackedUInt32();
				GameObject obj = FindLocalObject(msg.reader.ReadNetworkId());
				if (obj != null) NetworkBehaviour.Invoke(obj, cmdHash, msg.reader);
			}
			else if (handlers.TryGetValue(msg.msgType, out handler)) handler(msg);
		}
	}

	public class NetworkClient
	{
		public static bool active { get; internal set; }
		internal NetworkConnection connection;

		public void Connect(string serverIp, int serverPort)
		{
			var socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
			try
			{
				socket.Connect(serverIp, serverPort);
				connection = new NetworkConnection(socket);
			}
			catch (SocketException x) { Debug.LogError("NetworkClient.Connect: " + serverIp + ":" + serverPort + ": " + x.Message); }
		}

		public bool Send(short msgType, MessageBase msg)
		{
			if (connection == null || connection.closed) return false;
			NetworkWriter writer = new NetworkWriter();
			msg.Serialize(writer);
			connection.Send(msgType, writer.ToArray());
			return true;
		}

		internal void Disconnect() { connection?.Close(); }

		/// <summary>Once a frame: what the server sent; when it has gone, the client stops as the NetworkManager's does.</summary>
		internal void Poll()
		{
			if (connection == null) return;
			foreach (NetworkMessage msg in connection.Receive()) ClientScene.Handle(msg);
			connection.Flush();
			if (connection.closed) NetworkManager.singleton.StopClient();
		}
	}

	public class ClientScene
	{
		static readonly Dictionary<NetworkInstanceId, GameObject> objects = new Dictionary<NetworkInstanceId, GameObject>();

		public static void DestroyAllClientObjects()
		{
			foreach (GameObject obj in objects.Values) if (obj != null) Object.Destroy(obj);
			objects.Clear();
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			GameObject obj;
			return objects.TryGetValue(netId, out obj) ? obj : null;
		}

		internal static void Handle(NetworkMessage msg)
		{
			NetworkReader reader = msg.reader;
			if (msg.msgType == MsgType.ObjectSpawn)
			{
				string assetId = reader.ReadString();
				// First throws when no template's assetId matches. UNet logs an error and skips
				// the spawn instead.
				GameObject template = NetworkManager.singleton.Templates().First(t => t.GetComponent<NetworkIdentity>().assetId == assetId);
				NetworkInstanceId netId = reader.ReadNetworkId();
				var obj = (GameObject)Object.Instantiate(template, reader.ReadVector3(), reader.ReadQuaternion());
				obj.GetComponent<NetworkIdentity>().netId = netId;
				objects[netId] = obj;
				foreach (NetworkBehaviour b in NetworkBehaviour.On(obj)) b.OnDeserialize(reader, true);
			}
			else if (msg.msgType == MsgType.UpdateVars)
			{
				GameObject obj = FindLocalObject(reader.ReadNetworkId());
				int index = (int)reader.ReadPackedUInt32();
				if (obj != null) NetworkBehaviour.On(obj)[index].OnDeserialize(reader, false);
			}
			else if (msg.msgType == MsgType.ObjectDestroy)
			{
				NetworkInstanceId netId = reader.ReadNetworkId();
				GameObject obj = FindLocalObject(netId);
				if (obj != null) Object.Destroy(obj);
				objects.Remove(netId);
			}
		}
	}

	public class NetworkCRC
	{
		/// <summary>
		/// Records nothing. UNet keeps these script entries for its check that server and client
		/// scripts match.
		/// </summary>
		public static void RegisterBehaviour(string name, int channel) { }
	}

	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;
		public NetworkClient client;
		/// <summary>Scene values: the joining player's template and the templates the server spawns.</summary>
		public GameObject playerPrefab;
		public List<GameObject> spawnPrefabs = new List<GameObject>();

		public NetworkManager() { singleton = this; }

		public bool runInBackground { get; set; } = true;
		public string networkAddress { get; set; } = "localhost";
		/// <summary>
		/// Defaults to 0 here. UNet's NetworkManager defaults to port 7777.
		/// </summary>
		public int networkPort { get; set; }

		internal IEnumerable<GameObject> Templates() => spawnPrefabs.Append(playerPrefab).Where(t => t != null);

		// A template's assetId is its name, on the server and on the clients.
		void RegisterTemplates()
		{
			foreach (GameObject t in Templates()) t.GetComponent<NetworkIdentity>().assetId = t.name;
		}

		public bool StartServer()
		{
			RegisterTemplates();
			return NetworkServer.Listen(networkPort);
		}

		public NetworkClient StartClient()
		{
			RegisterTemplates();
			client = new NetworkClient();
			NetworkClient.active = true;
			client.Connect(networkAddress, networkPort);
			return client;
		}

		public void StopClient()
		{
			client?.Disconnect();
			client = null;
			NetworkClient.active = false;
			ClientScene.DestroyAllClientObjects();
		}

		public void StopHost()
		{
			NetworkServer.Shutdown();
			StopClient();
		}

		/// <summary>
		/// Does nothing here. UNet's version stops its matchmaking client.
		/// </summary>
		public void StopMatchMaker() { }
	}

	/// <summary>A server sends broadcastData to broadcastPort on this machine every broadcastInterval ms; a client listening there hears it.</summary>
	public class NetworkDiscovery : MonoBehaviour
	{
		UdpClient socket;
		float sent;

		public int broadcastPort { get; set; }
		public int broadcastInterval { get; set; } = 1000;
		public string broadcastData { get; set; } = "HELLO";
		public bool running { get; private set; }
		public bool isClient { get; private set; }

		/// <summary>
		/// Always returns true without checking the broadcast settings or opening any socket.
		/// StartAsServer and StartAsClient open the sockets instead.
		/// </summary>
		public bool Initialize() { return true; }

		public bool StartAsServer()
		{
			socket = new UdpClient();
			sent = float.MinValue;
			running = true;
			isClient = false;
			return true;
		}

		public bool StartAsClient()
		{
			socket = new UdpClient();
			socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			socket.Client.Bind(new IPEndPoint(IPAddress.Loopback, broadcastPort));
			running = true;
			isClient = true;
			return true;
		}

		public void StopBroadcast()
		{
			socket?.Close();
			socket = null;
			running = false;
			isClient = false;
		}

		public virtual void OnReceivedBroadcast(string fromAddress, string data) { }

		void Update()
		{
			if (!running) return;
			if (!isClient && Time.time >= sent + broadcastInterval / 1000f)
			{
				sent = Time.time;
				byte[] data = Encoding.UTF8.GetBytes(broadcastData);
				// Sent only to this machine's loopback address. UNet's discovery broadcasts on the
				// local network, so peers on other machines never hear this one.
				socket.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, broadcastPort));
			}
			while (isClient && socket != null && socket.Available > 0)
			{
				IPEndPoint from = null;
				byte[] data = socket.Receive(ref from);
				OnReceivedBroadcast(from.Address.ToString(), Encoding.UTF8.GetString(data));
			}
		}
	}

	public sealed class NetworkIdentity : MonoBehaviour
	{
		internal string assetId = "";
		public NetworkInstanceId netId { get; internal set; }
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

		static readonly Dictionary<int, (Type invokeClass, CmdDelegate func)> commands = new Dictionary<int, (Type, CmdDelegate)>();

		/// <summary>
		/// True for every behaviour whenever the server is active. In UNet it also depends on
		/// whether the object itself was spawned by that server.
		/// </summary>
		public bool isServer { get { return NetworkServer.active; } }

		public NetworkInstanceId netId
		{
			get
			{
				NetworkIdentity identity = GetComponent<NetworkIdentity>();
				return identity != null ? identity.netId : new NetworkInstanceId();
			}
		}

		protected uint syncVarDirtyBits { get; private set; }

		protected bool SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
		{
			if (Equals(fieldValue, value)) return false;
			fieldValue = value;
			syncVarDirtyBits |= dirtyBit;
			return true;
		}

		internal void ClearDirtyBits() { syncVarDirtyBits = 0; }

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }

		// An object's NetworkBehaviours in component order, the same on the server and the clients.
		internal static NetworkBehaviour[] On(GameObject obj) => obj.components.OfType<NetworkBehaviour>().Where(b => !b.destroyed).ToArray();

		internal static void Invoke(GameObject obj, int cmdHash, NetworkReader reader)
		{
			(Type invokeClass, CmdDelegate func) command;
			if (!commands.TryGetValue(cmdHash, out command)) return;
			NetworkBehaviour target = On(obj).FirstOrDefault(b => command.invokeClass.IsInstanceOfType(b));
			if (target != null) command.func(target, reader);
		}

		protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func) { commands[cmdHash] = (invokeClass, func); }

		/// <summary>Sends the command the caller wrote (leading short, msgType, command id, netId, arguments) to the server.</summary>
		protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
		{
			// channelId and cmdName are ignored here. UNet picks the channel from channelId and
			// uses the name in its log messages.
			NetworkConnection conn = NetworkManager.singleton.client?.connection;
			if (conn != null) conn.Send(MsgType.Command, writer.ToArray());
		}
	}

	/// <summary>Sends its object's position and rotation when they have changed; a client's copy takes them.</summary>
	public class NetworkTransform : NetworkBehaviour
	{
		Vector3 sentPosition;
		Quaternion sentRotation;

		/// <summary>
		/// Read by nothing here. NetworkServer.Poll sends state at its own fixed interval for every
		/// object, whatever this value is.
		/// </summary>
		public float sendInterval { get; set; } = 0.1f;

		public override bool OnSerialize(NetworkWriter writer, bool initialState)
		{
			Quaternion r = transform.rotation;
			if (!initialState && transform.position == sentPosition && r.Equals(sentRotation)) return false;
			sentPosition = transform.position;
			sentRotation = r;
			writer.Write(sentPosition);
			writer.Write(sentRotation);
			return true;
		}

		public override void OnDeserialize(NetworkReader reader, bool initialState)
		{
			// A client's copy jumps straight to the received pose, without the interpolation that
			// UNet's NetworkTransform applies.
			transform.position = reader.ReadVector3();
			transform.rotation = reader.ReadQuaternion();
		}
	}
}
