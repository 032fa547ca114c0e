/*
 * Checks what Button1 reads from the workbook opened by Button7 and shows in nine labels. It
 * covers the example, an absent workbook and emptied tables, and it checks that the band width
 * does not depend on which place an element's smallest corner holds.
 */
using System;
using _2次元定常流れ解析;
using Xunit;

public class DataInputTests
{
	/// <summary>
	/// Keeps the labels in one fixed order so that each test compares all of them against a single
	/// array.
	/// </summary>
	private static string[] Shown(Form1 form)
	{
		return new[] { form.Label8.Text, form.Label27.Text, form.Label14.Text, form.Label16.Text, form.Label18.Text,
			form.Label9.Text, form.Label10.Text, form.Label11.Text, form.Label33.Text };
	}

	[Fact]
	public void OpeningTheExampleAndReadingItShowsTheModel()
	{
		using (FormDriver driver = new FormDriver()) {
			driver.Form.Button7.PerformClick();
			Assert.Same(driver.Sheet(1), driver.Field<Excel.Worksheet>("xlsheet"));
			Assert.True(driver.Field<Excel.Application>("xlApp").Visible);

			driver.Form.Button1.PerformClick();
			Assert.Equal(new[] { "55", "128", "0.001", "1000", "0.0001", "20", "53", "2", "62" }, Shown(driver.Form));
			Assert.Empty(driver.Messages);
		}
	}

	[Fact]
	public void ReadingWithNoWorkbookOpenAsksToOpenOne()
	{
		using (FormDriver driver = new FormDriver()) {
			driver.Form.Button1.PerformClick();
			Assert.Equal(new[] { "Excelが開かれていません.Excelを開いて再度実行してください。" }, driver.Messages);
			Assert.All(Shown(driver.Form), text => Assert.Equal("", text));
		}
	}

	[Fact]
	public void ReadingEmptyTablesShowsZeroCounts()
	{
		using (FormDriver driver = new FormDriver()) {
			driver.Form.Button7.PerformClick();
			// Only the header rows stay, so End(xlDown) from each header reaches the sheet bottom.
			driver.Sheet(2).get_Range("A12:H200").set_Value(Type.Missing, "");
			foreach (int sheet in new[] { 4, 5, 6 })
				driver.Sheet(sheet).get_Range("A10:H200").set_Value(Type.Missing, "");
			driver.Form.Button1.PerformClick();
			// The counts drop to zero while the labels showing 0.001, 1000 and 0.0001 keep their
			// values, since only table rows were cleared.
			Assert.Equal(new[] { "0", "0", "0.001", "1000", "0.0001", "0", "0", "0", "0" }, Shown(driver.Form));
			Assert.Empty(driver.Messages);
		}
	}

	[Fact]
	public void BandWidthCountsFromTheSmallestCornerWhicheverPlaceItHas()
	{
		using (FormDriver driver = new FormDriver()) {
			driver.Form.Button7.PerformClick();
			// Each element's corners and midside nodes turned by one place: (c1, c2, c3, m4, m5, m6)
			// becomes (c2, c3, c1, m5, m6, m4), still counter-clockwise, the smallest corner third.
			Excel.Worksheet elements = driver.Sheet(4);
			// Rows 10 to 29 are the 20 elements that the example shows in Label9.
			for (int row = 10; row <= 29; row++) {
				double[] nodes = new double[6];
				for (int k = 0; k < 6; k++)
					nodes[k] = FormDriver.Value(elements, row, k + 2);
				for (int k = 0; k < 6; k++)
					elements.Cells[row, k + 2] = nodes[k < 3 ? (k + 1) % 3 : 3 + (k - 2) % 3];
			}
			driver.Form.Button1.PerformClick();
			Assert.Equal("62", driver.Form.Label33.Text);

			driver.Form.Button6.PerformClick();
			Assert.True(double.Parse(driver.Form.Label21.Text) > 0);
		}
	}
}
