/*
 * Drives the form through FormDriver on the example workbook. The computed field must match the
 * analytic channel flow. Missing input or a reversed element must stop the run with a message and
 * leave Label21 empty.
 */
using System.Windows.Forms;
using Xunit;

public class CalculationTests
{
	// The example: a channel 10 mm long and 2 mm high, viscosity 1e-3 Pa·s, parabolic inflow
	// with Umax = 0.05 m/s, p = 0 at the outlet.
	private const double H = 0.002, L = 0.01, Umax = 0.05, Viscosity = 1e-3;

	[Fact]
	public void TheChannelConvergesToThePlanePoiseuilleFlow()
	{
		using (FormDriver driver = new FormDriver()) {
			driver.OpenAndInput();
			driver.Form.Button6.PerformClick();

			double[] y = driver.Field<double[]>("Y");
			double[,] cord = driver.Field<double[,]>("CORD");
			short[] nvp = driver.Field<short[]>("NVP");
			// At mid-height 0.001 m the expected velocity is 4·0.05·0.001·0.001/0.000004 = 0.05
			// m/s, and at the inlet x = 0 the expected pressure is -100·(0 - 0.01) = 1 Pa.
			double gradient = -8 * Viscosity * Umax / (H * H); // -100 Pa/m
			int dof = 0;
			// Y stores each node's unknowns one after another from index 1, with NVP giving how
			// many; only nodes with 3 carry a pressure, so dof advances by NVP to reach the next
			// node.
			for (int node = 1; node < nvp.Length; node++) {
				double height = cord[node, 2];
				Assert.Equal(4 * Umax * height * (H - height) / (H * H), y[dof + 1], 9);
				Assert.Equal(0, y[dof + 2], 9);
				if (nvp[node] == 3)
					Assert.Equal(gradient * (cord[node, 1] - L), y[dof + 3], 6);
				dof += nvp[node];
			}
			Assert.True(int.Parse(driver.Form.Label12.Text) < int.Parse(driver.Form.TextBox2.Text));
			Assert.True(double.Parse(driver.Form.Label21.Text) > 0);
			Assert.True(double.Parse(driver.Form.Label22.Text) < 0);
			Assert.Equal(Cursors.Default, driver.Form.Cursor);
		}
	}

	[Fact]
	public void CalculatingBeforeDataInputAsksForIt()
	{
		using (FormDriver driver = new FormDriver()) {
			driver.Form.Button6.PerformClick();
			Assert.Equal(new[] { "データが入力されていません.データ入力をして再度実行してください。" }, driver.Messages);
			Assert.Equal("", driver.Form.Label21.Text);
		}
	}

	[Fact]
	public void AClockwiseElementEndsTheCalculationWithAMessage()
	{
		using (FormDriver driver = new FormDriver()) {
			driver.Form.Button7.PerformClick();
			Excel.Worksheet elements = driver.Sheet(4);
			double second = FormDriver.Value(elements, 10, 3);
			// Swapping the second and third node of the first element row reverses that element's
			// turning direction.
			elements.Cells[10, 3] = FormDriver.Value(elements, 10, 4);
			elements.Cells[10, 4] = second;
			driver.Form.Button1.PerformClick();

			driver.Form.Button6.PerformClick();
			Assert.Equal(new[] { "要素1の面積が負になりました。" }, driver.Messages);
			Assert.Equal("", driver.Form.Label21.Text);
			Assert.Equal(Cursors.Default, driver.Form.Cursor);
		}
	}
}
