/*
 * A grid button column whose cells can be switched off: a cell with Enabled false is drawn as a
 * greyed button and the grid's content click still arrives, so the handler checks Enabled. Used
 * for the task grid's start/stop column and its delete column.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace DraneTro.rControls
{
    internal class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }

    internal class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        private bool enabledValue = true;

        public bool Enabled
        {
            get { return enabledValue; }
            set
            {
                enabledValue = value;
                if (this.DataGridView != null && this.RowIndex >= 0)
                    this.DataGridView.InvalidateCell(this);
            }
        }

        public override object Clone()
        {
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = this.Enabled;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (enabledValue)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            // A switched-off cell: background and border as usual, then a flat grey button with the
            // text in the disabled colour.
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                using (SolidBrush back = new SolidBrush(cellStyle.BackColor))
                    graphics.FillRectangle(back, cellBounds);
            }
            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            Rectangle buttonArea = cellBounds;
            Rectangle adjust = BorderWidths(advancedBorderStyle);
            buttonArea.X += adjust.X;
            buttonArea.Y += adjust.Y;
            buttonArea.Height -= adjust.Height;
            buttonArea.Width -= adjust.Width;
            ButtonRenderer.DrawButton(graphics, buttonArea, PushButtonState.Disabled);
            string text = formattedValue as string;
            if (!string.IsNullOrEmpty(text))
                TextRenderer.DrawText(graphics, text, this.DataGridView.Font, buttonArea, SystemColors.GrayText);
        }
    }
}
