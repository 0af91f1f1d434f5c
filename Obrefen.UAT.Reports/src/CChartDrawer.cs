using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Obrefen.UAT.Reports
{
	/// <summary>
	/// Draws a report chart with System.Drawing and gives it back as JPEG bytes. The chart types are
	/// the values of enChartType: 1 bar, 2 area, 3 step, 4 pie, 5 stacked bar, 6 stacked area,
	/// 7 stacked step.
	/// </summary>
	public class CChartDrawer
	{
		private const int WIDTH = 800;
		private const int HEIGHT = 500;
		private const int LEFT = 80;
		private const int TOP = 50;
		private const int RIGHT = 200;
		private const int BOTTOM = 90;

		/// <summary>
		/// Height of the chart being drawn: taller than HEIGHT when the legend needs it.
		/// </summary>
		private int m_height;

		private static readonly Color[] m_colors = new Color[] {
			Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple,
			Color.DarkOrange, Color.Teal, Color.SlateGray, Color.OliveDrab, Color.Crimson };

		/// <summary>
		/// Draws the chart.
		/// </summary>
		/// <param name="title">Title written above the chart.</param>
		/// <param name="chartType">enChartType value.</param>
		/// <param name="categories">X-axis categories (pie: ignored).</param>
		/// <param name="seriesNames">One name per series.</param>
		/// <param name="values">values[series][category]; for pie only values[series][0] is used.</param>
		/// <returns>The JPEG bytes.</returns>
		public byte[] DrawChart(string title, int chartType, string[] categories, string[] seriesNames, double[][] values)
		{
			m_height = Math.Max(HEIGHT, TOP + seriesNames.Length * 16 + 20);
			Bitmap bitmap = new Bitmap(WIDTH, m_height);
			Graphics g = Graphics.FromImage(bitmap);
			Font font = new Font(FontFamily.GenericSansSerif, 8);
			Font titleFont = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
			try
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.Clear(Color.White);
				g.DrawString(title, titleFont, Brushes.Black, LEFT, 15);
				if(chartType == 4)
					DrawPie(g, font, seriesNames, values);
				else
					DrawXY(g, font, chartType, categories, seriesNames, values);
				DrawLegend(g, font, seriesNames);

				MemoryStream stream = new MemoryStream();
				bitmap.Save(stream, ImageFormat.Jpeg);
				return stream.ToArray();
			}
			finally
			{
				font.Dispose();
				titleFont.Dispose();
				g.Dispose();
				bitmap.Dispose();
			}
		}

		/// <summary>
		/// One slice per series, its size the series' first value.
		/// </summary>
		private void DrawPie(Graphics g, Font font, string[] seriesNames, double[][] values)
		{
			double total = 0;
			for(int s = 0; s < values.Length; s++)
				total += Math.Max(0, values[s][0]);
			int size = Math.Min(m_height - TOP - BOTTOM + 40, WIDTH - LEFT - RIGHT - 20);
			Rectangle area = new Rectangle(LEFT, TOP, size, size);
			if(total <= 0)
			{
				g.DrawEllipse(Pens.Gray, area);
				return;
			}
			float start = -90;
			for(int s = 0; s < values.Length; s++)
			{
				float sweep = (float)(Math.Max(0, values[s][0]) * 360 / total);
				using(Brush brush = new SolidBrush(m_colors[s % m_colors.Length]))
					g.FillPie(brush, area, start, sweep);
				g.DrawPie(Pens.White, area, start, sweep);
				start += sweep;
			}
		}

		/// <summary>
		/// Bars, areas or steps over the categories, side by side or stacked.
		/// </summary>
		private void DrawXY(Graphics g, Font font, int chartType, string[] categories, string[] seriesNames, double[][] values)
		{
			bool stacked = chartType >= 5;
			int plotW = WIDTH - LEFT - RIGHT;
			int plotH = m_height - TOP - BOTTOM;
			int n = Math.Max(1, categories.Length);

			// The top of the scale is the largest value, or the largest stacked sum.
			double max = 0;
			for(int c = 0; c < categories.Length; c++)
			{
				double sum = 0;
				for(int s = 0; s < values.Length; s++)
				{
					sum += Math.Max(0, values[s][c]);
					if(!stacked)
						max = Math.Max(max, values[s][c]);
				}
				if(stacked)
					max = Math.Max(max, sum);
			}
			if(max <= 0)
				max = 1;

			// Grid lines with their values.
			for(int i = 0; i <= 5; i++)
			{
				float y = TOP + plotH - plotH * i / 5f;
				g.DrawLine(Pens.LightGray, LEFT, y, LEFT + plotW, y);
				g.DrawString((max * i / 5).ToString("0.##"), font, Brushes.Black, 5, y - 6);
			}
			g.DrawLine(Pens.Black, LEFT, TOP, LEFT, TOP + plotH);
			g.DrawLine(Pens.Black, LEFT, TOP + plotH, LEFT + plotW, TOP + plotH);

			float slot = plotW / (float)n;
			for(int c = 0; c < categories.Length; c++)
			{
				g.TranslateTransform(LEFT + slot * c + slot / 2, TOP + plotH + 5);
				g.RotateTransform(45);
				g.DrawString(categories[c], font, Brushes.Black, 0, 0);
				g.ResetTransform();
			}

			double[] baseLine = new double[categories.Length];
			for(int s = 0; s < values.Length; s++)
			{
				Color color = m_colors[s % m_colors.Length];
				using(Brush brush = new SolidBrush(chartType == 1 || chartType == 5 ? color : Color.FromArgb(stacked ? 255 : 140, color)))
				{
					if(chartType == 1 || chartType == 5)
					{
						for(int c = 0; c < categories.Length; c++)
						{
							float h = (float)(Math.Max(0, values[s][c]) * plotH / max);
							float b = (float)(baseLine[c] * plotH / max);
							float barW = stacked ? slot * 0.6f : slot * 0.8f / values.Length;
							float x = stacked ? LEFT + slot * c + slot * 0.2f : LEFT + slot * c + slot * 0.1f + barW * s;
							g.FillRectangle(brush, x, TOP + plotH - b - h, barW, h);
						}
					}
					else
					{
						// Area and step charts are filled polygons over the categories' centres.
						bool step = chartType == 3 || chartType == 7;
						System.Collections.ArrayList top = new System.Collections.ArrayList();
						for(int c = 0; c < categories.Length; c++)
						{
							float y = TOP + plotH - (float)((baseLine[c] + Math.Max(0, values[s][c])) * plotH / max);
							if(step)
							{
								top.Add(new PointF(LEFT + slot * c, y));
								top.Add(new PointF(LEFT + slot * (c + 1), y));
							}
							else
								top.Add(new PointF(LEFT + slot * c + slot / 2, y));
						}
						if(top.Count > 0)
						{
							System.Collections.ArrayList polygon = new System.Collections.ArrayList(top);
							for(int c = categories.Length - 1; c >= 0; c--)
							{
								float y = TOP + plotH - (float)(baseLine[c] * plotH / max);
								if(step)
								{
									polygon.Add(new PointF(LEFT + slot * (c + 1), y));
									polygon.Add(new PointF(LEFT + slot * c, y));
								}
								else
									polygon.Add(new PointF(LEFT + slot * c + slot / 2, y));
							}
							PointF[] points = (PointF[])polygon.ToArray(typeof(PointF));
							g.FillPolygon(brush, points);
							using(Pen pen = new Pen(color, 2))
								g.DrawLines(pen, (PointF[])top.ToArray(typeof(PointF)));
						}
					}
				}
				if(stacked)
					for(int c = 0; c < categories.Length; c++)
						baseLine[c] += Math.Max(0, values[s][c]);
			}
		}

		/// <summary>
		/// Names of the series beside their colours, right of the plot.
		/// </summary>
		private void DrawLegend(Graphics g, Font font, string[] seriesNames)
		{
			for(int s = 0; s < seriesNames.Length; s++)
			{
				float y = TOP + s * 16;
				using(Brush brush = new SolidBrush(m_colors[s % m_colors.Length]))
					g.FillRectangle(brush, WIDTH - RIGHT + 15, y, 10, 10);
				g.DrawString(seriesNames[s], font, Brushes.Black, WIDTH - RIGHT + 30, y - 2);
			}
		}
	}
}
