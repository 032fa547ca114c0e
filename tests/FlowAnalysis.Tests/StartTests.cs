/*
 * Runs Main and, from a WinForms timer tick, reads the single open form's title and four button
 * captions.
 */
using System.Linq;
using System.Windows.Forms;
using _2次元定常流れ解析;
using Xunit;

public class StartTests
{
	[Fact]
	public void MainOpensTheFormWithItsButtons()
	{
		string title = null;
		string[] buttons = null;
		// The tick runs on Main's message loop once that loop starts. Stopping the timer first
		// makes it fire only once, and closing the only form lets Main return.
		Timer timer = new Timer { Interval = 100 };
		timer.Tick += (sender, e) => {
			timer.Stop();
			Form form = Application.OpenForms.Cast<Form>().Single();
			title = form.Text;
			buttons = new[] { "Button7", "Button1", "Button6", "Button8" }
				.Select(name => form.Controls.Find(name, true).Single().Text).ToArray();
			form.Close();
		};
		timer.Start();
		Form1.Main();
		timer.Dispose();
		Assert.Equal("2次元非圧縮性定常流れ解析", title);
		Assert.Equal(new[] { "Excelを開く", "データ入力", "計算", "転送" }, buttons);
	}
}
