using System;
using System.Windows.Forms;

namespace NetAPI
{
	/// <summary>
	/// Runs the test procedures: one button each, and a list of the lines they show.
	/// </summary>
	public class MainTest : Form
	{
		public delegate void DisplayLineDelegate(string line);

		private ListBox lines = new ListBox();

		public MainTest()
		{
			Text = "MainTest";
			lines.Dock = DockStyle.Fill;
			Controls.Add(lines);

			AddButton("Scanner", Scanner.TestProc);
			AddButton("Resources", Resources.TestProc);
			AddButton("Windows", CoreAPI.Windows.TestProc);
		}

		private void AddButton(string text, Action<DisplayLineDelegate> testProc)
		{
			// Docked controls are laid out from the last added, so the buttons stand below the
			// list in the order they are added.
			Button button = new Button();
			button.Text = text;
			button.Dock = DockStyle.Bottom;
			button.Click += delegate { testProc(new DisplayLineDelegate(DisplayLine)); };
			Controls.Add(button);
		}

		public void DisplayLine(string line)
		{
			lines.Items.Add(line);
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new MainTest());
		}
	}
}
