namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Report templates: the default ones shipped with the server and the custom ones saved by the client.
	/// </summary>
	public interface IUATReportTemplate
	{
		/// <summary>
		/// Names of the default or of the custom templates, as XmlSerializer(string[]).
		/// </summary>
		int GetAllTemplateNames(bool bIsDefaultTemplate, out string templateNames);

		/// <summary>
		/// The X and Y axis choices, in the shape of the client's Axis class.
		/// </summary>
		int GetAxisData(out string axisData);

		/// <summary>
		/// Saves a custom template (CReportTemplateData XML) under its name.
		/// </summary>
		int SaveCustomTemplate(string templateName, string template);

		/// <summary>
		/// A default or custom template as CReportTemplateData XML.
		/// </summary>
		int GetTemplate(string templateName, bool IsdefaultTemplate, out string template);

		/// <summary>
		/// Deletes a custom template that no saved report uses.
		/// </summary>
		int DeleteCustomTemplate(string templateName);
	}
}
