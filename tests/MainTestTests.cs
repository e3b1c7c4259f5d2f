/*
 * Drives MainTest through its buttons and checks the lines that each test procedure adds to the
 * form's list.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetAPI.Tests
{
	public class MainTestTests
	{
		/// <summary>
		/// Finds the button by its text, clicks it, and returns every line the list then holds,
		/// including lines from earlier clicks on the same form.
		/// </summary>
		static string[] Click(MainTest form, string button)
		{
			form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
			return form.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
		}

		static string[] Run(string button)
		{
			using (MainTest form = new MainTest())
			{
				// PerformClick raises Click only when the button can be selected, which needs the
				// form shown.
				form.Show();
				return Click(form, button);
			}
		}

		[Fact]
		public void StartOpensWithAButtonPerProcedureThatShowsItsLines()
		{
			using (MainTest form = new MainTest())
			{
				form.Show();
				// Controls keeps the buttons in the order they were added, so their texts come
				// back in that order.
				Assert.Equal(new[] { "Scanner", "Resources", "Windows" }, form.Controls.OfType<Button>().Select(b => b.Text));
				Assert.Equal("Creating a Resources object", Click(form, "Resources").First());
			}
		}

		[Fact]
		public void ScannerButtonRunsTheScannerTestToTheEnd()
		{
			string[] lines = Run("Scanner");
			Assert.Contains("Scanner Type is: Symbol955", lines);
			Assert.DoesNotContain(lines, line => line.StartsWith("FAILURE"));
			Assert.Equal("Test completed.", lines.Last());
		}

		[Fact]
		public void ResourcesButtonLoadsTheFormatUnderItsAlias()
		{
			Assert.Equal(new[] { "Creating a Resources object", "Loading LNT", "0" }, Run("Resources"));
			// A separate ResourcesAPI still finds Alias after the form is disposed, so the
			// button's load outlives the form.
			Assert.Equal(0, new ResourcesAPI("Tests").CheckLNT("Alias"));
		}

		[Fact]
		public void WindowsButtonGivesItsVerdictAndClosesTheForm()
		{
			// The stand-in for coredll.dll keeps no windows, so neither call finds the form.
			Assert.Equal(new[]
			{
				"Creating invisible test form...",
				"FindWindow: 0",
				"GetCapture: 0",
				"FAILURE: Invalid HWND detected",
				"Closing test form..."
			}, Run("Windows"));
		}
	}
}
