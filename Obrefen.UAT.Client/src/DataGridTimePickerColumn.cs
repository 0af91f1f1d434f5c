/*
 * A DataGrid column that draws each date as text and edits it with one DateTimePicker. The picker
 * is hidden and is moved into the owning grid's Controls. Edit loads the cell's date into the
 * picker, places it over the cell and sets m_isEditing. A picker change then tells the grid that
 * editing began. Commit writes the picker value back to the row, and Abort only hides the picker.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// A DataGrid column of dates edited with a DateTimePicker. The cell value stays a DateTime,
	/// so grid[row, col].ToString() parses back with Convert.ToDateTime.
	/// </summary>
	public class DataGridTimePickerColumn : DataGridColumnStyle
	{
		private DateTimePicker m_picker = new DateTimePicker();
		/// <summary>
		/// True from Edit until Commit or Abort. It gates both the edit notification and the
		/// write-back in Commit.
		/// </summary>
		private bool m_isEditing = false;

		public DataGridTimePickerColumn()
		{
			m_picker.Visible = false;
			m_picker.Format = DateTimePickerFormat.Short;
			m_picker.ValueChanged += new EventHandler(this.picker_ValueChanged);
		}

		private void picker_ValueChanged(object sender, EventArgs e)
		{
			// Edit sets Value while this flag is false, so loading a cell does not report an edit.
			if (m_isEditing)
			{
				base.ColumnStartedEditing(m_picker);
			}
		}

		protected override void Abort(int rowNum)
		{
			m_isEditing = false;
			m_picker.Visible = false;
			Invalidate();
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			m_picker.Bounds = Rectangle.Empty;
			// If Edit never ran or returned early for read-only, nothing is written and the commit
			// counts as successful.
			if (!m_isEditing)
				return true;
			m_isEditing = false;
			try
			{
				SetColumnValueAtRow(dataSource, rowNum, m_picker.Value);
			}
			catch
			{
				// When the data source rejects the value, the picker is hidden and false tells the
				// grid that the commit failed.
				Abort(rowNum);
				return false;
			}
			m_picker.Visible = false;
			Invalidate();
			return true;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			if (readOnly || this.ReadOnly)
				return;
			object value = GetColumnValueAtRow(source, rowNum);
			// For a value that is not a DateTime, such as DBNull, the picker keeps whatever value
			// it held before.
			if (value is DateTime)
			{
				DateTime date = (DateTime)value;
				// Setting Value outside MinDate..MaxDate throws, so such dates are replaced with
				// the current time.
				if (date < m_picker.MinDate || date > m_picker.MaxDate)
					date = DateTime.Now;
				m_isEditing = false;
				m_picker.Value = date;
			}
			if (cellIsVisible)
			{
				// Insets the picker by 2 pixels on each side. For example, a cell at (10,30) of
				// size 100x20 gives a picker at (12,32) of size 96x16.
				m_picker.Bounds = new Rectangle(bounds.X + 2, bounds.Y + 2, bounds.Width - 4, bounds.Height - 4);
				m_picker.Visible = true;
				m_picker.Focus();
			}
			else
			{
				m_picker.Visible = false;
			}
			m_isEditing = true;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			// The extra 4 pixels cover the 2-pixel inset above and below the picker.
			return new Size(100, m_picker.PreferredHeight + 4);
		}

		protected override int GetMinimumHeight()
		{
			return m_picker.PreferredHeight + 4;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return m_picker.PreferredHeight + 4;
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Black, alignToRight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			object value = GetColumnValueAtRow(source, rowNum);
			// Convert.ToString turns null or DBNull into an empty string.
			string text = (value is DateTime) ? ((DateTime)value).ToShortDateString() : Convert.ToString(value);
			g.FillRectangle(backBrush, bounds);
			StringFormat format = new StringFormat();
			if (alignToRight)
				format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			format.LineAlignment = StringAlignment.Center;
			Font font = (this.DataGridTableStyle != null && this.DataGridTableStyle.DataGrid != null) ? this.DataGridTableStyle.DataGrid.Font : Control.DefaultFont;
			g.DrawString(text, font, foreBrush, bounds, format);
		}

		protected override void SetDataGridInColumn(DataGrid value)
		{
			base.SetDataGridInColumn(value);
			// Detaching first keeps the single picker inside only one grid when the column moves.
			if (m_picker.Parent != null)
			{
				m_picker.Parent.Controls.Remove(m_picker);
			}
			if (value != null)
			{
				value.Controls.Add(m_picker);
			}
		}
	}
}
