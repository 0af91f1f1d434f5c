// A stand-in printer's SNMP v1 agent, written from ServerCore's discovery: answers GET for the four values discovery asks.
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Obrefen.UAT.PrinterStandIn
{
	/// <summary>
	/// Answers SNMP v1 GetRequests that carry the right community with sysObjectID, sysName,
	/// hrDeviceDescr (the model) and ifPhysAddress (the MAC); other OIDs get noSuchName, other
	/// communities no answer, as an agent does.
	/// </summary>
	public class SnmpAgent
	{
		private UdpClient m_socket;
		private string m_community;
		private Hashtable m_values = new Hashtable();
		private Thread m_thread;

		/// <summary>
		/// Binds the agent's UDP port on the given address.
		/// </summary>
		public SnmpAgent(IPAddress address, int port, string community, string sysObjectId, string model, string name, string mac)
		{
			m_community = community;
			m_values["1.3.6.1.2.1.1.2.0"] = Ber.ObjectId(sysObjectId);
			m_values["1.3.6.1.2.1.1.5.0"] = Ber.Tlv(Ber.OCTET_STRING, Encoding.ASCII.GetBytes(name));
			m_values["1.3.6.1.2.1.25.3.2.1.3.1"] = Ber.Tlv(Ber.OCTET_STRING, Encoding.ASCII.GetBytes(model));
			string[] pairs = mac.Split(':', '-');
			byte[] macBytes = new byte[pairs.Length];
			for(int i = 0; i < pairs.Length; i++)
				macBytes[i] = Convert.ToByte(pairs[i], 16);
			m_values["1.3.6.1.2.1.2.2.1.6.1"] = Ber.Tlv(Ber.OCTET_STRING, macBytes);
			m_socket = new UdpClient(new IPEndPoint(address, port));
		}

		/// <summary>
		/// Answers requests on a background thread.
		/// </summary>
		public void Start()
		{
			m_thread = new Thread(new ThreadStart(Serve));
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		/// <summary>
		/// Closes the port.
		/// </summary>
		public void Stop()
		{
			m_socket.Close();
		}

		private void Serve()
		{
			while(true)
			{
				IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
				byte[] request;
				try
				{
					request = m_socket.Receive(ref sender);
				}
				catch(ObjectDisposedException)
				{
					return;
				}
				catch(SocketException)
				{
					continue;
				}
				byte[] response = Answer(request);
				if(response != null)
					m_socket.Send(response, response.Length, sender);
			}
		}

		/// <summary>
		/// The GetResponse to a request, or null when the request is malformed, not a v1 GET,
		/// or carries another community.
		/// </summary>
		private byte[] Answer(byte[] buffer)
		{
			int end = buffer.Length;
			int pos = 0;
			byte tag;
			int length;
			if(!Ber.ReadHeader(buffer, end, ref pos, out tag, out length) || tag != Ber.SEQUENCE)
				return null;
			if(!Ber.ReadHeader(buffer, end, ref pos, out tag, out length) || tag != Ber.INTEGER || Ber.ToInt(buffer, pos, length) != 0)
				return null;
			pos += length;
			if(!Ber.ReadHeader(buffer, end, ref pos, out tag, out length) || tag != Ber.OCTET_STRING)
				return null;
			string community = Encoding.ASCII.GetString(buffer, pos, length);
			pos += length;
			if(community != m_community)
				return null;
			if(!Ber.ReadHeader(buffer, end, ref pos, out tag, out length) || tag != Ber.GET_REQUEST)
				return null;
			if(!Ber.ReadHeader(buffer, end, ref pos, out tag, out length) || tag != Ber.INTEGER)
				return null;
			int requestId = Ber.ToInt(buffer, pos, length);
			pos += length;
			for(int i = 0; i < 2; i++)		// error-status and error-index of the request
			{
				if(!Ber.ReadHeader(buffer, end, ref pos, out tag, out length))
					return null;
				pos += length;
			}
			int listLength;
			if(!Ber.ReadHeader(buffer, end, ref pos, out tag, out listLength) || tag != Ber.SEQUENCE)
				return null;
			int listEnd = pos + listLength;
			ArrayList oids = new ArrayList();
			while(pos < listEnd)
			{
				if(!Ber.ReadHeader(buffer, listEnd, ref pos, out tag, out length) || tag != Ber.SEQUENCE)
					return null;
				int bindEnd = pos + length;
				if(!Ber.ReadHeader(buffer, bindEnd, ref pos, out tag, out length) || tag != Ber.OID)
					return null;
				oids.Add(Ber.ToOid(buffer, pos, length));
				pos = bindEnd;
			}

			int errorStatus = 0;
			int errorIndex = 0;
			byte[][] binds = new byte[oids.Count][];
			for(int i = 0; i < oids.Count; i++)
			{
				byte[] value = (byte[])m_values[oids[i]];
				if(value == null && errorStatus == 0)
				{
					errorStatus = 2;	// noSuchName
					errorIndex = i + 1;
				}
				binds[i] = Ber.Constructed(Ber.SEQUENCE, Ber.ObjectId((string)oids[i]), value != null ? value : new byte[] { Ber.NULL, 0 });
			}
			if(errorStatus != 0)
			{
				// A v1 agent that fails a GET returns the request's variable bindings unchanged.
				for(int i = 0; i < oids.Count; i++)
					binds[i] = Ber.Constructed(Ber.SEQUENCE, Ber.ObjectId((string)oids[i]), new byte[] { Ber.NULL, 0 });
			}
			return Ber.Constructed(Ber.SEQUENCE, Ber.Integer(0), Ber.Tlv(Ber.OCTET_STRING, Encoding.ASCII.GetBytes(community)),
				Ber.Constructed(Ber.GET_RESPONSE, Ber.Integer(requestId), Ber.Integer(errorStatus), Ber.Integer(errorIndex),
				Ber.Constructed(Ber.SEQUENCE, binds)));
		}
	}
}
