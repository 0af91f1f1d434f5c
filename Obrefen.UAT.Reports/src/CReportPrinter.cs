using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Xml;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Prints a generated report on the default printer: the chart first, then the lines of the
	/// report (title, period, and per section its columns, records and totals), page after page.
	/// </summary>
	public class CReportPrinter
	{
		private ArrayList m_lines = new ArrayList();
		private Image m_chart;
		private int m_nextLine;
		private Font m_font;

		/// <summary>
		/// Prints the report; false when this machine has no printer.
		/// </summary>
		public bool Print(CReportBuilder builder)
		{
			if(PrinterSettings.InstalledPrinters.Count == 0)
				return false;
			ReadLines(builder.m_xml);
			if(builder.m_chart != null)
				m_chart = Image.FromStream(new MemoryStream(builder.m_chart));
			m_font = new Font(FontFamily.GenericMonospace, 8);
			PrintDocument document = new PrintDocument();
			try
			{
				document.DocumentName = (string)m_lines[0];
				document.PrintPage += new PrintPageEventHandler(OnPrintPage);
				document.Print();
			}
			finally
			{
				document.Dispose();
				m_font.Dispose();
				if(m_chart != null)
					m_chart.Dispose();
			}
			return true;
		}

		/// <summary>
		/// The report XML as text lines, columns padded to a common width per section.
		/// </summary>
		private void ReadLines(string reportXml)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(reportXml);
			XmlElement root = document.DocumentElement;
			m_lines.Add(root["title"].InnerText);
			m_lines.Add(root["from"].InnerText + " - " + root["to"].InnerText);
			foreach(XmlElement section in root.SelectNodes("section"))
			{
				m_lines.Add("");
				m_lines.Add(section.GetAttribute("name"));
				ArrayList table = new ArrayList();
				XmlNodeList columns = section.SelectNodes("columns/column");
				if(columns.Count > 0)
				{
					table.Add(columns);
					foreach(XmlElement row in section.SelectNodes("row"))
						table.Add(row.SelectNodes("value"));
				}
				int[] widths = new int[columns.Count];
				foreach(XmlNodeList cells in table)
					for(int index = 0; index < cells.Count && index < widths.Length; index++)
						widths[index] = Math.Max(widths[index], cells[index].InnerText.Length);
				foreach(XmlNodeList cells in table)
				{
					string line = "";
					for(int index = 0; index < cells.Count && index < widths.Length; index++)
						line += cells[index].InnerText.PadRight(widths[index] + 2);
					m_lines.Add(line);
				}
				foreach(XmlElement total in section.SelectNodes("summary/total"))
					m_lines.Add(total.GetAttribute("name") + ": " + total.InnerText);
			}
		}

		/// <summary>
		/// Draws the page on a bitmap in hundredths of an inch (at twice that resolution) and prints
		/// the bitmap into the margins: Mono's printer graphics place text and images at different
		/// scales.
		/// </summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle margins = e.MarginBounds;
			Bitmap page = new Bitmap(margins.Width * 2, margins.Height * 2);
			Graphics g = Graphics.FromImage(page);
			try
			{
				g.Clear(Color.White);
				g.ScaleTransform(2, 2);
				float y = 0;
				if(m_nextLine == 0 && m_chart != null)
				{
					float scale = Math.Min(1f, margins.Width / (float)m_chart.Width);
					g.DrawImage(m_chart, 0, y, m_chart.Width * scale, m_chart.Height * scale);
					y += m_chart.Height * scale + 10;
				}
				if(m_nextLine == 0)
					FitFont(g, margins.Width);
				float height = m_font.GetHeight(g);
				while(m_nextLine < m_lines.Count && y + height <= margins.Height)
				{
					g.DrawString((string)m_lines[m_nextLine], m_font, Brushes.Black, 0, y);
					y += height;
					m_nextLine++;
				}
				e.Graphics.DrawImage(page, margins);
			}
			finally
			{
				g.Dispose();
				page.Dispose();
			}
			e.HasMorePages = m_nextLine < m_lines.Count;
		}

		/// <summary>
		/// Makes the font smaller, if need be, so that the widest line fits the width (in steps:
		/// text widths do not follow the font size evenly).
		/// </summary>
		private void FitFont(Graphics g, int width)
		{
			while(true)
			{
				float widest = 0;
				foreach(string line in m_lines)
					widest = Math.Max(widest, g.MeasureString(line, m_font).Width);
				if(widest <= width)
					return;
				Font font = new Font(m_font.FontFamily, m_font.Size * Math.Min(0.95f, width / widest));
				m_font.Dispose();
				m_font = font;
			}
		}
	}
}
