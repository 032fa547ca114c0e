// Stand-in for Excel, which cannot run here. It has no window: it keeps the opened .xls
// workbook in memory (read and written by NPOI) and saves it back to its file when the
// program exits. Only the members the program calls are here.
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Excel
{
	public enum XlDirection { xlDown = -4121 }

	public class Application
	{
		public Application()
		{
			Workbooks = new Workbooks(this);
		}

		public Workbooks Workbooks { get; private set; }

		public Sheets Worksheets { get; internal set; }

		public bool Visible { get; set; }
	}

	public class Workbooks
	{
		private readonly Application application;

		internal Workbooks(Application application)
		{
			this.application = application;
		}

		public Workbook Open(string filename)
		{
			Workbook book = new Workbook(application, filename);
			application.Worksheets = book.Worksheets;
			return book;
		}
	}

	public class Workbook
	{
		private readonly HSSFWorkbook book;
		private readonly string path;

		internal Workbook(Application application, string filename)
		{
			path = Path.GetFullPath(filename);
			using (FileStream stream = File.OpenRead(path))
				book = new HSSFWorkbook(stream);
			Worksheet[] sheets = new Worksheet[book.NumberOfSheets];
			for (int i = 0; i < sheets.Length; i++)
				sheets[i] = new Worksheet(application, book.GetSheetAt(i));
			Worksheets = new Sheets(sheets);
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save();
		}

		public Sheets Worksheets { get; private set; }

		private void Save()
		{
			using (FileStream stream = File.Create(path))
				book.Write(stream);
		}
	}

	public class Sheets
	{
		private readonly Worksheet[] sheets;

		internal Sheets(Worksheet[] sheets)
		{
			this.sheets = sheets;
		}

		// 1-based, as in Excel.
		public object this[int index]
		{
			get { return sheets[index - 1]; }
		}
	}

	public class Worksheet
	{
		private readonly ISheet Sheet;

		internal Worksheet(Application application, ISheet sheet)
		{
			Application = application;
			Sheet = sheet;
			Cells = new Range(this, new CellRangeAddress(0, LastRow, 0, SpreadsheetVersion.EXCEL97.LastColumnIndex));
		}

		internal static int LastRow
		{
			get { return SpreadsheetVersion.EXCEL97.LastRowIndex; }
		}

		public Application Application { get; private set; }

		public Range Cells { get; private set; }

		public Range get_Range(string address)
		{
			return new Range(this, CellRangeAddress.ValueOf(address));
		}

		internal object GetValue(int row, int column)
		{
			IRow cells = Sheet.GetRow(row);
			ICell cell = cells == null ? null : cells.GetCell(column);
			if (cell == null)
				return null;
			CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
			switch (type) {
				case CellType.Numeric:
					return cell.NumericCellValue;
				case CellType.String:
					return cell.StringCellValue == "" ? null : cell.StringCellValue;
				case CellType.Boolean:
					return cell.BooleanCellValue;
				default:
					return null;
			}
		}

		internal void SetValue(int row, int column, object value)
		{
			IRow cells = Sheet.GetRow(row);
			if (value == null || value as string == "") {
				ICell blank = cells == null ? null : cells.GetCell(column);
				if (blank != null)
					cells.RemoveCell(blank);
				return;
			}
			if (cells == null)
				cells = Sheet.CreateRow(row);
			ICell cell = cells.GetCell(column) ?? cells.CreateCell(column);
			if (value is string)
				cell.SetCellValue((string)value);
			else
				cell.SetCellValue(Convert.ToDouble(value));
		}
	}

	public class Range
	{
		private readonly Worksheet sheet;
		private readonly CellRangeAddress address;

		internal Range(Worksheet sheet, CellRangeAddress address)
		{
			this.sheet = sheet;
			this.address = address;
		}

		// 1-based row of the range's first cell.
		public int Row
		{
			get { return address.FirstRow + 1; }
		}

		// A cell relative to the range (1-based): get gives its Range, set writes its value.
		public object this[int row, int column]
		{
			get { return Cell(address.FirstRow + row - 1, address.FirstColumn + column - 1); }
			set { sheet.SetValue(address.FirstRow + row - 1, address.FirstColumn + column - 1, value); }
		}

		// From a filled cell whose next cell down is filled: the last filled cell of that run;
		// otherwise the next filled cell below, or the sheet's last row.
		public Range get_End(XlDirection direction)
		{
			int row = address.FirstRow;
			int column = address.FirstColumn;
			if (Filled(row) && Filled(row + 1)) {
				while (row < Worksheet.LastRow && Filled(row + 1))
					row++;
			} else {
				do
					row++;
				while (row < Worksheet.LastRow && !Filled(row));
			}
			return Cell(row, column);
		}

		// The value of the range's first cell: a double, a string, or null when blank.
		public object get_Value(object rangeValueDataType)
		{
			return sheet.GetValue(address.FirstRow, address.FirstColumn);
		}

		public void set_Value(object rangeValueDataType, object value)
		{
			for (int row = address.FirstRow; row <= address.LastRow; row++)
				for (int column = address.FirstColumn; column <= address.LastColumn; column++)
					sheet.SetValue(row, column, value);
		}

		private bool Filled(int row)
		{
			return row <= Worksheet.LastRow && sheet.GetValue(row, address.FirstColumn) != null;
		}

		private Range Cell(int row, int column)
		{
			return new Range(sheet, new CellRangeAddress(row, row, column, column));
		}
	}
}
