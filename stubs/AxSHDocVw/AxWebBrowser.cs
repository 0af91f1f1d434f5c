// Stand-in for AxSHDocVw.AxWebBrowser (the IE browser control), written from its caller (BrowserThread): shows the page as text.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
	/// <summary>
	/// A plain control that shows the local HTML page it is navigated to: the first image on top,
	/// the page's text below in a fixed-width font, each table row a line with its cells in
	/// columns (an empty cell keeps its place).
	/// </summary>
	public class AxWebBrowser : UserControl
	{
		private TextBox m_text;
		private PictureBox m_picture;

		/// <summary>
		/// Creates the empty control.
		/// </summary>
		public AxWebBrowser()
		{
			m_text = new TextBox();
			m_text.Multiline = true;
			m_text.ReadOnly = true;
			m_text.WordWrap = false;
			m_text.ScrollBars = ScrollBars.Both;
			m_text.Font = new Font(FontFamily.GenericMonospace, 9);
			m_text.Dock = DockStyle.Fill;
			m_picture = new PictureBox();
			m_picture.Dock = DockStyle.Top;
			m_picture.SizeMode = PictureBoxSizeMode.Zoom;
			m_picture.Visible = false;
			Controls.Add(m_text);
			Controls.Add(m_picture);
		}

		/// <summary>
		/// Shows the page at url (a local file path or file: URL). The other arguments are
		/// accepted as the browser takes them and not used. May be called from any thread.
		/// </summary>
		public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
		{
			if (InvokeRequired)
			{
				Invoke(new ShowPageDelegate(ShowPage), new object[] { url });
			}
			else
			{
				ShowPage(url);
			}
		}

		private delegate void ShowPageDelegate(string url);

		private void ShowPage(string url)
		{
			string path = url;
			if (path.StartsWith("file:"))
			{
				path = new Uri(path).LocalPath;
			}
			path = path.Replace('\\', Path.DirectorySeparatorChar);
			string html = File.ReadAllText(path);

			m_picture.Visible = false;
			Match image = Regex.Match(html, "<img[^>]*\\ssrc\\s*=\\s*[\"']([^\"']+)[\"']", RegexOptions.IgnoreCase);
			if (image.Success)
			{
				string imagePath = Path.Combine(Path.GetDirectoryName(path), WebUtility.HtmlDecode(image.Groups[1].Value).Replace('\\', Path.DirectorySeparatorChar));
				if (File.Exists(imagePath))
				{
					using (Image loaded = Image.FromFile(imagePath))
					{
						m_picture.Image = new Bitmap(loaded);
					}
					m_picture.Height = Math.Min(m_picture.Image.Height, Math.Max(Height / 2, 100));
					m_picture.Visible = true;
				}
			}
			m_text.Text = HtmlToText(html);
		}

		private static string HtmlToText(string html)
		{
			string text = Regex.Replace(html, "<(script|style|head)[^>]*>.*?</\\1\\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			StringBuilder page = new StringBuilder();
			int start = 0;
			foreach (Match table in Regex.Matches(text, "<table[^>]*>(.*?)</table\\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				page.Append(PlainText(text.Substring(start, table.Index - start))).Append("\r\n");
				page.Append(TableText(table.Groups[1].Value)).Append("\r\n");
				start = table.Index + table.Length;
			}
			page.Append(PlainText(text.Substring(start)));
			return Regex.Replace(page.ToString(), "(\r\n){3,}", "\r\n\r\n").Trim();
		}

		/// <summary>
		/// Text of a piece of page outside tables: one line per paragraph, heading or break.
		/// </summary>
		private static string PlainText(string html)
		{
			string text = Regex.Replace(html, "\\s+", " ");
			text = Regex.Replace(text, "<br\\s*/?>|</(p|div|h[1-6]|li)\\s*>", "\r\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "<[^>]*>", "");
			text = WebUtility.HtmlDecode(text);
			text = Regex.Replace(text, "[ ]*\r\n[ ]*", "\r\n");
			return text.Trim();
		}

		/// <summary>
		/// A table's rows as lines, each cell (an empty one too) padded to its column's width.
		/// </summary>
		private static string TableText(string html)
		{
			ArrayList rows = new ArrayList();
			ArrayList widths = new ArrayList();
			foreach (Match row in Regex.Matches(html, "<tr[^>]*>(.*?)</tr\\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				ArrayList cells = new ArrayList();
				foreach (Match cell in Regex.Matches(row.Groups[1].Value, "<t[dh][^>]*/>|<t[dh][^>]*>(.*?)</t[dh]\\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
				{
					string value = PlainText(cell.Groups[1].Value).Replace("\r\n", " ");
					if (cells.Count == widths.Count)
						widths.Add(0);
					widths[cells.Count] = Math.Max((int)widths[cells.Count], value.Length);
					cells.Add(value);
				}
				rows.Add(cells);
			}
			StringBuilder text = new StringBuilder();
			foreach (ArrayList cells in rows)
			{
				string line = "";
				for (int index = 0; index < cells.Count; index++)
					line += ((string)cells[index]).PadRight((int)widths[index] + 2);
				text.Append(line.TrimEnd()).Append("\r\n");
			}
			return text.ToString();
		}
	}
}
