// A stand-in printer's BER coding (the subset SNMP v1 GET uses), written from ServerCore's discovery requests.
using System;
using System.IO;
using System.Text;

namespace Obrefen.UAT.PrinterStandIn
{
	/// <summary>
	/// Encodes and decodes the BER types of an SNMP v1 message: INTEGER, OCTET STRING, NULL,
	/// OBJECT IDENTIFIER, SEQUENCE and the PDU tags.
	/// </summary>
	public class Ber
	{
		/// <summary>Tags used by SNMP v1.</summary>
		public const byte INTEGER = 0x02, OCTET_STRING = 0x04, NULL = 0x05, OID = 0x06, SEQUENCE = 0x30,
			GET_REQUEST = 0xA0, GET_RESPONSE = 0xA2;

		/// <summary>
		/// Reads the tag and length at pos; pos moves to the first content byte. Returns false
		/// when the header does not fit in the buffer.
		/// </summary>
		public static bool ReadHeader(byte[] buffer, int end, ref int pos, out byte tag, out int length)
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

		/// <summary>
		/// Decodes an INTEGER's content.
		/// </summary>
		public static int ToInt(byte[] buffer, int pos, int length)
		{
			int value = (length > 0 && (buffer[pos] & 0x80) != 0) ? -1 : 0;
			for(int i = 0; i < length; i++)
				value = (value << 8) | buffer[pos + i];
			return value;
		}

		/// <summary>
		/// Decodes an OBJECT IDENTIFIER's content to dotted text.
		/// </summary>
		public static string ToOid(byte[] buffer, int pos, int length)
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

		/// <summary>
		/// A whole TLV from a tag and its content.
		/// </summary>
		public static byte[] Tlv(byte tag, byte[] content)
		{
			MemoryStream stream = new MemoryStream();
			stream.WriteByte(tag);
			if(content.Length < 0x80)
			{
				stream.WriteByte((byte)content.Length);
			}
			else if(content.Length < 0x100)
			{
				stream.WriteByte(0x81);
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

		/// <summary>
		/// A TLV whose content is the given TLVs one after another.
		/// </summary>
		public static byte[] Constructed(byte tag, params byte[][] parts)
		{
			MemoryStream stream = new MemoryStream();
			foreach(byte[] part in parts)
				stream.Write(part, 0, part.Length);
			return Tlv(tag, stream.ToArray());
		}

		/// <summary>
		/// An INTEGER TLV, in the fewest bytes.
		/// </summary>
		public static byte[] Integer(int value)
		{
			byte[] bytes = new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
			int start = 0;
			while(start < 3 && ((bytes[start] == 0 && (bytes[start + 1] & 0x80) == 0) || (bytes[start] == 0xFF && (bytes[start + 1] & 0x80) != 0)))
				start++;
			byte[] content = new byte[4 - start];
			Array.Copy(bytes, start, content, 0, content.Length);
			return Tlv(INTEGER, content);
		}

		/// <summary>
		/// An OBJECT IDENTIFIER TLV from dotted text.
		/// </summary>
		public static byte[] ObjectId(string oid)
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
			return Tlv(OID, stream.ToArray());
		}
	}
}
