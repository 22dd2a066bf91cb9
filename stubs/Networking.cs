// Stand-in for the engine's UNet networking module (UnityEngine.Networking); not the engine itself. One process acts as host: messages and commands are delivered locally, nothing goes over a network.
using System;
using System.Collections.Generic;
using System.IO;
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
		public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }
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

	public class NetworkConnection
	{
		public int connectionId;
	}

	public sealed class NetworkServer
	{
		static readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
		static readonly Dictionary<NetworkInstanceId, GameObject> objects = new Dictionary<NetworkInstanceId, GameObject>();
		static uint nextId = 1;

		public static bool active { get; internal set; }
		public static List<NetworkConnection> connections { get; } = new List<NetworkConnection>();

		public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) { handlers[msgType] = handler; }

		public static void Spawn(GameObject obj)
		{
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			if (identity == null) identity = obj.AddComponent<NetworkIdentity>();
			identity.netId = new NetworkInstanceId(nextId++);
			objects[identity.netId] = obj;
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			GameObject obj;
			return objects.TryGetValue(netId, out obj) ? obj : null;
		}

		public static void DisconnectAll() { connections.Clear(); }

		public static void ClearLocalObjects() { objects.Clear(); }

		/// <summary>Test hook: a second player joins. Nothing in the game calls this.</summary>
		public static NetworkConnection TestAddConnection()
		{
			NetworkConnection conn = new NetworkConnection { connectionId = connections.Count };
			connections.Add(conn);
			return conn;
		}

		internal static void AddLocalConnection()
		{
			if (connections.Count == 0) connections.Add(new NetworkConnection());
		}

		internal static bool Deliver(short msgType, byte[] bytes)
		{
			NetworkMessageDelegate handler;
			if (!active || !handlers.TryGetValue(msgType, out handler)) return false;
			handler(new NetworkMessage { msgType = msgType, reader = new NetworkReader(bytes) });
			return true;
		}

		internal static void DestroyAll()
		{
			foreach (GameObject obj in objects.Values)
				if (obj != null) Object.Destroy(obj);
			objects.Clear();
		}
	}

	public class NetworkClient
	{
		public static bool active { get; internal set; }

		public bool Send(short msgType, MessageBase msg)
		{
			NetworkWriter writer = new NetworkWriter();
			msg.Serialize(writer);
			return NetworkServer.Deliver(msgType, writer.ToArray());
		}
	}

	public class ClientScene
	{
		public static void DestroyAllClientObjects() { NetworkServer.DestroyAll(); }
		public static GameObject FindLocalObject(NetworkInstanceId netId) { return NetworkServer.FindLocalObject(netId); }
	}

	public class NetworkCRC
	{
		public static void RegisterBehaviour(string name, int channel) { }
	}

	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;
		public NetworkClient client;

		public NetworkManager() { singleton = this; }

		public bool runInBackground { get; set; } = true;
		public string networkAddress { get; set; } = "localhost";

		public bool StartServer()
		{
			StartHost();
			return true;
		}

		public NetworkClient StartHost()
		{
			NetworkServer.active = true;
			NetworkServer.AddLocalConnection();
			return StartClient();
		}

		public NetworkClient StartClient()
		{
			client = new NetworkClient();
			NetworkClient.active = true;
			return client;
		}

		public void StopClient()
		{
			client = null;
			NetworkClient.active = false;
		}

		public void StopHost()
		{
			NetworkServer.active = false;
			NetworkServer.connections.Clear();
			StopClient();
		}

		public void StopMatchMaker() { }
	}

	/// <summary>Broadcast discovery that never hears another host.</summary>
	public class NetworkDiscovery : MonoBehaviour
	{
		public bool running { get; private set; }
		public bool isClient { get; private set; }

		public bool Initialize() { return true; }
		public bool StartAsServer() { running = true; isClient = false; return true; }
		public bool StartAsClient() { running = true; isClient = true; return true; }
		public void StopBroadcast() { running = false; isClient = false; }
		public virtual void OnReceivedBroadcast(string fromAddress, string data) { }
	}

	public sealed class NetworkIdentity : MonoBehaviour
	{
		public NetworkInstanceId netId { get; internal set; }
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

		static readonly Dictionary<int, CmdDelegate> commands = new Dictionary<int, CmdDelegate>();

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

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }

		protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func) { commands[cmdHash] = func; }

		/// <summary>Reads back the header the caller wrote (leading short, msgType, command id, netId) and runs the command here.</summary>
		protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
		{
			NetworkReader reader = new NetworkReader(writer.ToArray());
			reader.ReadInt16();
			reader.ReadInt16();
			int cmdHash = (int)reader.ReadPackedUInt32();
			reader.ReadNetworkId();
			CmdDelegate func;
			if (commands.TryGetValue(cmdHash, out func)) func(this, reader);
		}
	}

	public class NetworkTransform : NetworkBehaviour
	{
		public float sendInterval { get; set; } = 0.1f;
	}
}
