using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

public class TransferTests
{
	// 計算 on the example, then 転送 with 最小値 and 最大値 as given.
	private static FormDriver Transferred(string minimum, string maximum)
	{
		FormDriver driver = new FormDriver();
		driver.OpenAndInput();
		driver.Form.Button6.PerformClick();
		driver.Form.TextBox1.Text = minimum;
		driver.Form.TextBox5.Text = maximum;
		driver.Form.Button8.PerformClick();
		return driver;
	}

	// The isobar segments on sheet 8 as (x1, y1, x2, y2) in mm, up to the first blank row.
	private static List<double[]> Segments(FormDriver driver)
	{
		Excel.Worksheet sheet = driver.Sheet(8);
		List<double[]> segments = new List<double[]>();
		for (int row = 3; ((Excel.Range)sheet.Cells[row, 1]).get_Value(Type.Missing) != null; row++)
			segments.Add(new[] { FormDriver.Value(sheet, row, 1), FormDriver.Value(sheet, row, 2), FormDriver.Value(sheet, row, 3), FormDriver.Value(sheet, row, 4) });
		return segments;
	}

	// The example's pressure falls linearly from 1 Pa at the inlet to 0 at x = 10 mm.
	private static double Pressure(double xInMillimetres)
	{
		return (10 - xInMillimetres) / 10;
	}

	[Fact]
	public void NodeResultsAndIsobarsGoToSheets7And8()
	{
		using (FormDriver driver = Transferred("", "")) {
			double[] y = driver.Field<double[]>("Y");
			double[,] cord = driver.Field<double[,]>("CORD");
			short[] nvp = driver.Field<short[]>("NVP");
			Excel.Worksheet nodes = driver.Sheet(7);
			int dof = 0;
			for (int node = 1; node < nvp.Length; node++) {
				Assert.Equal(new[] { node, cord[node, 1], cord[node, 2] },
					new[] { FormDriver.Value(nodes, node + 2, 1), FormDriver.Value(nodes, node + 2, 2), FormDriver.Value(nodes, node + 2, 3) });
				for (int k = 1; k <= nvp[node]; k++)
					Assert.Equal(y[dof + k], FormDriver.Value(nodes, node + 2, k + 3));
				dof += nvp[node];
			}
			Assert.Null(((Excel.Range)nodes.Cells[nvp.Length + 2, 1]).get_Value(Type.Missing));

			// 20 levels between 0 and the largest pressure, 1 Pa: each segment is vertical where
			// the pressure is a multiple of 0.05 Pa.
			List<double[]> segments = Segments(driver);
			Assert.NotEmpty(segments);
			foreach (double[] segment in segments) {
				Assert.Equal(segment[0], segment[2], 9);
				double level = Pressure(segment[0]) / 0.05;
				Assert.Equal(Math.Round(level), level, 6);
			}
			Assert.Equal(new[] { "計算が終了するまで、Excel、AutoCadをアクティブにさせないでください。", "転送が終了しました。" }, driver.Messages);
		}
	}

	[Fact]
	public void IsobarsStayInsideATypedRange()
	{
		using (FormDriver driver = Transferred("0.25", "0.65")) {
			List<double[]> segments = Segments(driver);
			Assert.NotEmpty(segments);
			foreach (double[] segment in segments)
				foreach (double x in new[] { segment[0], segment[2] })
					Assert.InRange(Pressure(x), 0.25, 0.65);
		}
	}

	[Fact]
	public void TransferringWithNoWorkbookOpenAsksToOpenOne()
	{
		using (FormDriver driver = new FormDriver()) {
			driver.Form.Button8.PerformClick();
			Assert.Equal(new[] { "Excelが開かれていません.Excelを開いて再度実行してください。" }, driver.Messages);
			Assert.Equal(Cursors.Default, driver.Form.Cursor);
		}
	}

	[Fact]
	public void AnEmptyRangeEndsTheTransferAfterTheNodeResults()
	{
		using (FormDriver driver = Transferred("0.5", "0.5")) {
			Assert.Equal(1, FormDriver.Value(driver.Sheet(7), 3, 1));
			Assert.Empty(Segments(driver));
			Assert.Equal(new[] { "計算が終了するまで、Excel、AutoCadをアクティブにさせないでください。" }, driver.Messages);
		}
	}
}
