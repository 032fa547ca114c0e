using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _2次元定常流れ解析;
using Xunit;

// The forms share one display and their modal loops, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shows the form on a copy of the example workbook, clicks its buttons as a user does and
// answers its modal dialogs: a message box with OK, the file dialog with the workbook's path.
internal sealed class FormDriver : IDisposable
{
	public readonly Form1 Form = new Form1();
	public readonly List<string> Messages = new List<string>();
	public readonly string Workbook = Path.Combine(Path.GetTempPath(), "flow-" + Guid.NewGuid() + ".xls");
	private readonly Timer timer = new Timer { Interval = 100 };

	public FormDriver()
	{
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "channel.xls"), Workbook);
		timer.Tick += AnswerDialogs;
		timer.Start();
		Form.Show();
		Application.DoEvents();
	}

	// Excelを開く on the workbook copy, then データ入力.
	public void OpenAndInput()
	{
		Form.Button7.PerformClick();
		Form.Button1.PerformClick();
	}

	public Excel.Worksheet Sheet(int index)
	{
		return (Excel.Worksheet)Field<Excel.Application>("xlApp").Worksheets[index];
	}

	public T Field<T>(string name)
	{
		return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
	}

	public static double Value(Excel.Worksheet sheet, int row, int column)
	{
		return Convert.ToDouble(((Excel.Range)sheet.Cells[row, column]).get_Value(Missing.Value));
	}

	private void AnswerDialogs(object sender, EventArgs e)
	{
		foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToArray()) {
			FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			if (text != null)
				Messages.Add((string)text.GetValue(dialog));
			else
				dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = Workbook;
			((Button)dialog.AcceptButton).PerformClick();
		}
	}

	public void Dispose()
	{
		timer.Dispose();
		Form.Dispose();
	}
}
