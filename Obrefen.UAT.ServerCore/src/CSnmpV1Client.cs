using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Obrefen.UAT.ServerCore
{
	/// <summary>
	/// Sends SNMP v1 GetRequests over UDP and reads the GetResponses, with the few BER types
	/// that a v1 GET uses (INTEGER, OCTET STRING, NULL, OBJECT IDENTIFIER, SEQUENCE).
	/// No SNMP library is served for net48 here, so the coding is written out.
	/// </summary>
	public class CSnmpV1Client
	{
		/// <summary>sysObjectID.0</summary>
		public const string OID_SYS_OBJECT_ID = "1.3.6.1.2.1.1.2.0";
		/// <summary>hrDeviceDescr.1, the printer's model name</summary>
		public const string OID_MODEL_NAME = "1.3.6.1.2.1.25.3.2.1.3.1";
		/// <summary>sysName.0, the printer's name</summary>
		public const string OID_PRINTER_NAME = "1.3.6.1.2.1.1.5.0";
		/// <summary>ifPhysAddress.1, the printer's MAC address</summary>
		public const string OID_MAC_ADDRESS = "1.3.6.1.2.1.2.2.1.6.1";

		private const byte BER_INTEGER = 0x02, BER_OCTET_STRING = 0x04, BER_NULL = 0x05, BER_OID = 0x06,
			BER_SEQUENCE = 0x30, PDU_GET_REQUEST = 0xA0, PDU_GET_RESPONSE = 0xA2;

		private string m_community;
		private int m_port;
		private int m_timeout;

		/// <summary>
		/// A client for agents on the given UDP port, waiting timeout milliseconds for answers
		/// after the last request.
		/// </summary>
		public CSnmpV1Client(string community, int port, int timeout)
		{
			m_community = community;
			m_port = port;
			m_timeout = timeout;
		}

		/// <summary>
		/// Sends one GET of the given OIDs to every target, then collects the answers until the
		/// timeout (or, without broadcast, until every target has answered). Returns address text → object[] of the values in OID order (string for an
		/// OBJECT IDENTIFIER, byte[] for an OCTET STRING, int for an INTEGER). Agents that answer
		/// with an error or do not answer are left out. With broadcast, one target may answer
		/// from several addresses.
		/// </summary>
		public Hashtable Get(IPAddress[] targets, string[] oids, bool broadcast)
		{
			Hashtable answers = new Hashtable();
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			try
			{
				if(broadcast)
					socket.EnableBroadcast = true;
				socket.Bind(new IPEndPoint(IPAddress.Any, 0));
				for(int i = 0; i < targets.Length; i++)
				{
					byte[] request = EncodeGetRequest(m_community, i + 1, oids);
					try
					{
						socket.SendTo(request, new IPEndPoint(targets[i], m_port));
					}
					catch(SocketException)
					{
						// an address that cannot be reached gives no answer
					}
				}
				byte[] buffer = new byte[65536];
				DateTime deadline = DateTime.Now.AddMilliseconds(m_timeout);
				while(true)
				{
					int wait = (int)(deadline - DateTime.Now).TotalMilliseconds;
					if(wait <= 0 || !socket.Poll(wait * 1000, SelectMode.SelectRead))
						break;
					EndPoint from = new IPEndPoint(IPAddress.Any, 0);
					int length;
					try
					{
						length = socket.ReceiveFrom(buffer, ref from);
					}
					catch(SocketException)
					{
						continue;
					}
					int requestId;
					object[] values = DecodeGetResponse(buffer, length, oids.Length, out requestId);
					if(values != null && requestId >= 1 && requestId <= targets.Length)
						answers[((IPEndPoint)from).Address.ToString()] = values;
					if(!broadcast && answers.Count == targets.Length)
						break;	// every address asked has answered
				}
			}
			finally
			{
				socket.Close();
			}
			return answers;
		}

		/// <summary>
		/// A v1 GetRequest message for the OIDs with NULL values.
		/// </summary>
		public static byte[] EncodeGetRequest(string community, int requestId, string[] oids)
		{
			byte[][] binds = new byte[oids.Length][];
			for(int i = 0; i < oids.Length; i++)
				binds[i] = Constructed(BER_SEQUENCE, EncodeOid(oids[i]), new byte[] { BER_NULL, 0 });
			return Constructed(BER_SEQUENCE, EncodeInteger(0), Tlv(BER_OCTET_STRING, Encoding.ASCII.GetBytes(community)),
				Constructed(PDU_GET_REQUEST, EncodeInteger(requestId), EncodeInteger(0), EncodeInteger(0),
				Constructed(BER_SEQUENCE, binds)));
		}

		/// <summary>
		/// The values of a v1 GetResponse without error that holds count bindings, or null.
		/// </summary>
		public static object[] DecodeGetResponse(byte[] buffer, int end, int count, out int requestId)
		{
			requestId = 0;
			int pos = 0;
			byte tag;
			int length;
			if(!ReadHeader(buffer, end, ref pos, out tag, out length) || tag != BER_SEQUENCE)
				return null;
			if(!ReadHeader(buffer, end, ref pos, out tag, out length) || tag != BER_INTEGER || ToInt(buffer, pos, length) != 0)
				return null;
			pos += length;
			if(!ReadHeader(buffer, end, ref pos, out tag, out length) || tag != BER_OCTET_STRING)
				return null;
			pos += length;
			if(!ReadHeader(buffer, end, ref pos, out tag, out length) || tag != PDU_GET_RESPONSE)
				return null;
			if(!ReadHeader(buffer, end, ref pos, out tag, out length) || tag != BER_INTEGER)
				return null;
			requestId = ToInt(buffer, pos, length);
			pos += length;
			if(!ReadHeader(buffer, end, ref pos, out tag, out length) || tag != BER_INTEGER || ToInt(buffer, pos, length) != 0)
				return null;	// error-status: the agent lacks a value
			pos += length;
			if(!ReadHeader(buffer, end, ref pos, out tag, out length))
				return null;
			pos += length;
			int listLength;
			if(!ReadHeader(buffer, end, ref pos, out tag, out listLength) || tag != BER_SEQUENCE)
				return null;
			int listEnd = pos + listLength;
			ArrayList values = new ArrayList();
			while(pos < listEnd)
			{
				if(!ReadHeader(buffer, listEnd, ref pos, out tag, out length) || tag != BER_SEQUENCE)
					return null;
				int bindEnd = pos + length;
				if(!ReadHeader(buffer, bindEnd, ref pos, out tag, out length) || tag != BER_OID)
					return null;
				pos += length;
				if(!ReadHeader(buffer, bindEnd, ref pos, out tag, out length))
					return null;
				if(tag == BER_OID)
					values.Add(ToOid(buffer, pos, length));
				else if(tag == BER_INTEGER)
					values.Add(ToInt(buffer, pos, length));
				else
				{
					byte[] bytes = new byte[length];
					Array.Copy(buffer, pos, bytes, 0, length);
					values.Add(bytes);
				}
				pos = bindEnd;
			}
			if(values.Count != count)
				return null;
			return values.ToArray();
		}

		private static bool ReadHeader(byte[] buffer, int end, ref int pos, out byte tag, out int length)
		{
			tag = 0;
			length = 0;
			if(pos + 2 > end)
				return false;
			tag = buffer[pos++];
			int first = buffer[pos++];
			if(first < 0x80)
			{
				length = first;
			}
			else
			{
				int count = first & 0x7F;
				if(count > 3 || pos + count > end)
					return false;
				for(int i = 0; i < count; i++)
					length = (length << 8) | buffer[pos++];
			}
			return pos + length <= end;
		}

		private static int ToInt(byte[] buffer, int pos, int length)
		{
			int value = (length > 0 && (buffer[pos] & 0x80) != 0) ? -1 : 0;
			for(int i = 0; i < length; i++)
				value = (value << 8) | buffer[pos + i];
			return value;
		}

		private static string ToOid(byte[] buffer, int pos, int length)
		{
			if(length == 0)
				return "";
			StringBuilder text = new StringBuilder();
			text.Append(buffer[pos] / 40).Append('.').Append(buffer[pos] % 40);
			long arc = 0;
			for(int i = 1; i < length; i++)
			{
				arc = (arc << 7) | (uint)(buffer[pos + i] & 0x7F);
				if((buffer[pos + i] & 0x80) == 0)
				{
					text.Append('.').Append(arc);
					arc = 0;
				}
			}
			return text.ToString();
		}

		private static byte[] Tlv(byte tag, byte[] content)
		{
			MemoryStream stream = new MemoryStream();
			stream.WriteByte(tag);
			if(content.Length < 0x80)
			{
				stream.WriteByte((byte)content.Length);
			}
			else
			{
				stream.WriteByte(0x82);
				stream.WriteByte((byte)(content.Length >> 8));
				stream.WriteByte((byte)content.Length);
			}
			stream.Write(content, 0, content.Length);
			return stream.ToArray();
		}

		private static byte[] Constructed(byte tag, params byte[][] parts)
		{
			MemoryStream stream = new MemoryStream();
			foreach(byte[] part in parts)
				stream.Write(part, 0, part.Length);
			return Tlv(tag, stream.ToArray());
		}

		private static byte[] EncodeInteger(int value)
		{
			byte[] bytes = new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
			int start = 0;
			while(start < 3 && ((bytes[start] == 0 && (bytes[start + 1] & 0x80) == 0) || (bytes[start] == 0xFF && (bytes[start + 1] & 0x80) != 0)))
				start++;
			byte[] content = new byte[4 - start];
			Array.Copy(bytes, start, content, 0, content.Length);
			return Tlv(BER_INTEGER, content);
		}

		private static byte[] EncodeOid(string oid)
		{
			string[] arcs = oid.Split('.');
			MemoryStream stream = new MemoryStream();
			stream.WriteByte((byte)(Convert.ToInt32(arcs[0]) * 40 + Convert.ToInt32(arcs[1])));
			for(int i = 2; i < arcs.Length; i++)
			{
				long arc = Convert.ToInt64(arcs[i]);
				byte[] groups = new byte[10];
				int count = 0;
				do
				{
					groups[count++] = (byte)(arc & 0x7F);
					arc >>= 7;
				} while(arc != 0);
				for(int j = count - 1; j >= 0; j--)
					stream.WriteByte((byte)(groups[j] | (j > 0 ? 0x80 : 0)));
			}
			return Tlv(BER_OID, stream.ToArray());
		}
	}
}
