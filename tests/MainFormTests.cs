/*
 * Tests MainForm by clicking its controls and checking what follows: the message shown for the
 * custom button, and where the embed and not-embed options put that button. The embed test starts
 * an "slx" process, waits for its TmdiMain window, finds a TPanel inside it and kills the process
 * at the end. The helpers pump messages with DoEvents so clicks and layout take effect before
 * anything is measured.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SLX_EmbedButton_Demo.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void CustomButtonShowsYouClickedMe()
		{
			string text = null;

			using (MainForm form = ShowForm())
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
			{
				//Read and close the message box from its own modal loop:
				timer.Interval = 100;
				// The tick runs inside the message box's modal loop while PerformClick is blocked;
				// the first open form with a non-public instance field msgbox_text is taken as the
				// box.
				timer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms)
					{
						FieldInfo field = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						if (field != null)
						{
							timer.Stop();
							text = (string)field.GetValue(open);
							open.Close();
							return;
						}
					}
				};
				timer.Start();
				((Button)form.Controls["btnCustom"]).PerformClick();
			}
			// text stays null if no such form was found.
			Assert.Equal("You clicked me!", text);
		}

		[Fact]
		public void EmbeddedCentresTheButtonInTheSlxPanelAndNotEmbeddedBringsItBack()
		{
			Process slx = Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "slx"));
			try
			{
				// Up to 100 tries of 50 ms each, about five seconds.
				for (int i = 0; i < 100 && MainForm.FindWindow("TmdiMain", null).Equals(IntPtr.Zero); i++)
					Thread.Sleep(50);
				// Goes down MDIClient, TwndMainView2, then TPanel, taking the first child of each
				// class.
				IntPtr panel = MainForm.FindWindowEx(MainForm.FindWindow("TmdiMain", null), IntPtr.Zero, "MDIClient", null);
				panel = MainForm.FindWindowEx(panel, IntPtr.Zero, "TwndMainView2", null);
				panel = MainForm.FindWindowEx(panel, IntPtr.Zero, "TPanel", null);
				MainForm.Rect r = new MainForm.Rect();
				Assert.True(MainForm.GetWindowRect(panel, ref r));

				using (MainForm form = ShowForm())
				{
					Button button = (Button)form.Controls["btnCustom"];
					Click(form, "optEmbed");
					// A 400-wide panel and a 75-wide button give x = 200 - 37 = 163, with integer
					// division.
					Assert.Equal(new Point(r.Width / 2 - button.Width / 2, 3), PlaceIn(panel, button));
					Click(form, "optNotEmbed");
					Assert.Equal(new Point(40, 64), PlaceIn(form.Handle, button));
				}
			}
			finally
			{
				slx.Kill();
				slx.WaitForExit();
				// Waits for the window to close so the test with no slx window finds none left
				// over.
				for (int i = 0; i < 100 && !MainForm.FindWindow("TmdiMain", null).Equals(IntPtr.Zero); i++)
					Thread.Sleep(50);
			}
		}

		[Fact]
		public void EmbeddedWithNoSlxWindowLeavesTheButtonInTheForm()
		{
			using (MainForm form = ShowForm())
			{
				Click(form, "optEmbed");
				//Where "Not embedded", as it is unchecked, puts it:
				Assert.Equal(new Point(40, 64), PlaceIn(form.Handle, (Button)form.Controls["btnCustom"]));
			}
		}

		private static MainForm ShowForm()
		{
			MainForm form = new MainForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static void Click(MainForm form, string name)
		{
			((RadioButton)form.Controls[name]).PerformClick();
			Application.DoEvents();
		}

		//The button's place on the screen, less that of the window:
		private static Point PlaceIn(IntPtr window, Button button)
		{
			MainForm.Rect outer = new MainForm.Rect(), inner = new MainForm.Rect();
			// Both rectangles are in screen coordinates, so subtracting gives the button's offset
			// from the window's outer corner.
			MainForm.GetWindowRect(window, ref outer);
			MainForm.GetWindowRect(button.Handle, ref inner);
			return new Point(inner.left - outer.left, inner.top - outer.top);
		}
	}
}
