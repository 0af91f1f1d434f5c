using System.Xml.Serialization;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// The axis choices in the XML shape of the client's Axis class: root Axis with the string
	/// arrays xAxis and yAxis, whose values are keys of the client's string table.
	/// </summary>
	[XmlRoot("Axis")]
	public class CAxisData
	{
		public string[] xAxis;
		public string[] yAxis;
	}
}
