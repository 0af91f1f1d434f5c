using System;

namespace Obrefen.UAT.BusinessObjects
{
	/// <summary>
	/// A report's reference to its template: the template name and its type
	/// (0 standard/default, 1 custom, 2 not resolved).
	/// </summary>
	public class CTemplate
	{
		#region member variables

		public string	m_name;
		public byte		m_type;

		#endregion	// member variables

		#region constructor

		/// <summary>
		/// A parameterless constructor is required by XmlSerializer.
		/// </summary>
		public CTemplate()
		{
		}

		public CTemplate(string name, byte type)
		{
			m_name = name ;
			m_type = type ;
		}

		#endregion	// constructor
	}
}
