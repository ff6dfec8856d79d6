// Stand-in for Aspose.Cells (a licensed spreadsheet library): only the members the order export
// pages use (Workbook, Worksheet, Cells, Cell.PutValue/SetStyle, Style), writing a real .xls
// (BIFF8) through NPOI's HSSF.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public enum TextAlignmentType
    {
        General,
        Left,
        Center,
        Right,
        Justify
    }

    public class Font
    {
        public bool IsBold { get; set; }
    }

    public class Style
    {
        private readonly Font font = new Font();

        public TextAlignmentType HorizontalAlignment { get; set; }

        public Font Font
        {
            get { return font; }
        }
    }

    public class Workbook
    {
        internal readonly HSSFWorkbook Book = new HSSFWorkbook();
        private readonly WorksheetCollection worksheets;

        public Workbook()
        {
            worksheets = new WorksheetCollection();
            worksheets.Add(new Worksheet(this, Book.CreateSheet("Sheet1")));
        }

        public WorksheetCollection Worksheets
        {
            get { return worksheets; }
        }

        /// <summary>保存为 .xls 文件</summary>
        public void Save(string fileName)
        {
            // This stub always writes BIFF8 .xls through NPOI, whatever extension fileName has,
            // while Aspose.Cells Save(string) picks the output format from the file extension.
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Book.Write(fs);
            }
        }

        private readonly Dictionary<Style, ICellStyle> styles = new Dictionary<Style, ICellStyle>();

        internal ICellStyle GetCellStyle(Style style)
        {
            ICellStyle cs;
            // The NPOI style is cached by Style reference, so in this stub changing alignment or
            // bold on a Style after its first SetStyle does not reach later SetStyle calls;
            // Aspose.Cells applies the style's settings as they are at each call.
            if (styles.TryGetValue(style, out cs))
                return cs;
            cs = Book.CreateCellStyle();
            switch (style.HorizontalAlignment)
            {
                case TextAlignmentType.Left: cs.Alignment = HorizontalAlignment.Left; break;
                case TextAlignmentType.Center: cs.Alignment = HorizontalAlignment.Center; break;
                case TextAlignmentType.Right: cs.Alignment = HorizontalAlignment.Right; break;
                case TextAlignmentType.Justify: cs.Alignment = HorizontalAlignment.Justify; break;
            }
            if (style.Font.IsBold)
            {
                IFont f = Book.CreateFont();
                f.IsBold = true;
                cs.SetFont(f);
            }
            styles[style] = cs;
            return cs;
        }

        private ICellStyle dateStyle;

        internal ICellStyle DateStyle
        {
            get
            {
                if (dateStyle == null)
                {
                    dateStyle = Book.CreateCellStyle();
                    dateStyle.DataFormat = Book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
                }
                return dateStyle;
            }
        }
    }

    public class WorksheetCollection : List<Worksheet>
    {
        internal WorksheetCollection()
        {
        }
    }

    public class Worksheet
    {
        private readonly Cells cells;

        internal Worksheet(Workbook book, ISheet sheet)
        {
            cells = new Cells(book, sheet);
        }

        public Cells Cells
        {
            get { return cells; }
        }
    }

    public class Cells
    {
        private readonly Workbook book;
        private readonly ISheet sheet;

        internal Cells(Workbook book, ISheet sheet)
        {
            this.book = book;
            this.sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get
            {
                IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
                ICell c = r.GetCell(column) ?? r.CreateCell(column);
                return new Cell(book, c);
            }
        }

        /// <summary>行高（磅）</summary>
        public void SetRowHeight(int row, double height)
        {
            IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
            r.HeightInPoints = (float)height;
        }

        /// <summary>列宽（像素）</summary>
        public void SetColumnWidthPixel(int column, int pixels)
        {
            // 以默认字体下一个字符约7像素换算为 1/256 字符宽
            sheet.SetColumnWidth(column, Math.Min(255 * 256, pixels * 256 / 7));
        }
    }

    public class Cell
    {
        private readonly Workbook book;
        private readonly ICell cell;

        internal Cell(Workbook book, ICell cell)
        {
            this.book = book;
            this.cell = cell;
        }

        public void SetStyle(Style style)
        {
            cell.CellStyle = book.GetCellStyle(style);
        }

        public void PutValue(object value)
        {
            if (value == null || value is DBNull)
            {
                cell.SetBlank();
            }
            else if (value is DateTime)
            {
                cell.SetCellValue((DateTime)value);
                cell.CellStyle = book.DateStyle;
            }
            else if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else if (value is int || value is long || value is short || value is byte || value is decimal || value is double || value is float)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }
    }
}
