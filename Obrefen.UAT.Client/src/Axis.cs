using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Shape of the axis-options XML: two string arrays, either of which may be absent and so null
	/// after reading.
	/// </summary>
	public class Axis
	{
		#region member variables

		public string[]	xAxis;
		public string[]	yAxis;

		#endregion	// member variables

		#region constructor

		/// <summary>
		/// A parameterless constructor is required by XmlSerializer.
		/// </summary>
		public Axis()
		{
		}

		public Axis(string[] xData, string[] yData)
		{
			xAxis = xData ;
			yAxis = yData ;
		}

		#endregion	// constructor

		#region public methods

		/// <summary>
		///  Serialize the axis data into an xml file if input <paramref name="fileName"/>
		///  is non-empty string and return the serialized data as a string.
		/// </summary>
		/// <param name="fileName">Name and path of the serialize file.</param>
		/// <returns>
		///  <para> A string containing the seralized xml of this axis object.</para>
		/// </returns>
		public string Serialize(string fileName)
		{
			XmlSerializer	xmls1		= null ;
			TextWriter		wr			= null ;
			StringBuilder	sBuilder	= null ;
			StringWriter	strWr		= null ;

			try
			{
				xmls1 = new XmlSerializer(typeof(Axis));

				if((fileName != null) && (fileName != ""))
				{
					// Writes to the file first and then builds the returned string, so a file
					// failure produces no string and is rethrown as a SerializationException.
					wr = new StreamWriter(fileName);
					xmls1.Serialize(wr, this) ;
					wr.Close() ;
					wr = null ;
				}

				sBuilder = new StringBuilder() ;
				strWr = new StringWriter(sBuilder) ;
				xmls1.Serialize(strWr, this);
				string strData = strWr.ToString() ;
				strWr.Close() ;
				strWr = null ;
				return strData ;
			}
			catch(System.Exception excep)
			{
				if(wr != null)
					wr.Close() ;

				if(strWr != null)
					strWr.Close() ;

				UATException uatexcep = new UATException(enErrorCodes.SerializationException, excep.Message) ;
				throw uatexcep ;
			}
		}	// end of Serialize method


		/// <summary>
		/// DeSerialize the axis data to yield an axis object if input <paramref
		/// name="isFile"/> is true and input string is non-empty string else it DeSerializes from a string.
		/// </summary>
		/// <param name="str">
		/// Name and path of the file or a string containing the serialized xml.
		/// </param>
		/// <param name="isFile">
		/// Flag indication input <paramref name="str"/>	is a file name or not.
		/// </param>
		/// <returns>
		///  <para>An axis object or null if the input is empty.</para>
		/// </returns>
		public static Axis DeSerialize(string str, bool isFile)
		{
			// Make sure that the string is not empty
			if((str == null) || (str == ""))
				return null ;

			XmlSerializer xmls1 = null ;
			XmlTextReader rdr = null ;
			System.IO.StringReader strRdr = null ;

			try
			{
				xmls1 = new XmlSerializer(typeof(Axis));

				Axis axisData	= null ;

				if(isFile)
				{
					rdr = new XmlTextReader(str);
					// A null resolver stops the reader from fetching external DTDs or entities
					// that the file references.
					rdr.XmlResolver = null ;
					axisData = (Axis) xmls1.Deserialize(rdr) ;
					rdr.Close();
					rdr = null ;
				}
				else
				{
					strRdr = new System.IO.StringReader(str) ;
					axisData = (Axis) xmls1.Deserialize(strRdr) ;
					strRdr.Close() ;
					strRdr = null ;
				}

				return axisData ;
			}
			catch(System.Exception excep)
			{
				// Readers are set to null after a successful close, so only a reader still open
				// when the failure happened is closed here.
				if(rdr != null)
					rdr.Close() ;

				if(strRdr != null)
					strRdr.Close() ;

				// Any failure, including a missing file, is reported as a SerializationException
				// carrying only the message; the original stack is lost.
				UATException uatexcep = new UATException(enErrorCodes.SerializationException, excep.Message) ;
				throw uatexcep ;
			}
		}	// end of DeSerialize method

		#endregion	// public methods

	}	// end of Axis
}
