/*
 * A WinForms demo that moves its own button between this form and a panel inside another
 * application's window, using Win32 window-handle calls. Choosing "Embedded" walks down a fixed
 * chain of window classes from a top-level window, reparents the button into the panel it finds,
 * and centers it horizontally there. Choosing "Not embedded" reparents the button back to this
 * form.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SLX_EmbedButton_Demo
{
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton optNotEmbed;
		private System.Windows.Forms.RadioButton optEmbed;
		private System.Windows.Forms.LinkLabel lnkBlog;
		private System.Windows.Forms.Button btnCustom;

		[DllImport("user32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		public static extern IntPtr FindWindow(string ClassName, string WindowText);
		
		[DllImport("user32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		public static extern IntPtr FindWindowEx(IntPtr hWndParent, IntPtr hwndChildAfter, string ClassName, string WindowText);

		[DllImport("user32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
		
		/// <summary>
		/// Fields follow the Win32 RECT order (left, top, right, bottom) that GetWindowRect fills,
		/// so Width and Height are worked out by subtraction.
		/// </summary>
		public struct Rect
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public int Width
			{
				get { return right - left; }
			}
			public int Height
			{
				get{ return bottom - top;}
			}
		}

		[DllImport("user32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		public static extern bool GetWindowRect(IntPtr hWnd, ref Rect rectangle);

		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
				if (components != null) components.Dispose();

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.optNotEmbed = new System.Windows.Forms.RadioButton();
			this.optEmbed = new System.Windows.Forms.RadioButton();
			this.lnkBlog = new System.Windows.Forms.LinkLabel();
			this.btnCustom = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// optNotEmbed
			// 
			this.optNotEmbed.Checked = true;
			this.optNotEmbed.Location = new System.Drawing.Point(24, 24);
			this.optNotEmbed.Name = "optNotEmbed";
			this.optNotEmbed.Size = new System.Drawing.Size(104, 16);
			this.optNotEmbed.TabIndex = 0;
			this.optNotEmbed.TabStop = true;
			this.optNotEmbed.Text = "Not embedded";
			this.optNotEmbed.CheckedChanged += new System.EventHandler(this.optNotEmbed_CheckedChanged);
			// 
			// optEmbed
			// 
			this.optEmbed.Location = new System.Drawing.Point(152, 24);
			this.optEmbed.Name = "optEmbed";
			this.optEmbed.Size = new System.Drawing.Size(88, 16);
			this.optEmbed.TabIndex = 1;
			this.optEmbed.Text = "Embedded";
			this.optEmbed.CheckedChanged += new System.EventHandler(this.optEmbed_CheckedChanged);
			// 
			// lnkBlog
			// 
			this.lnkBlog.Location = new System.Drawing.Point(24, 128);
			this.lnkBlog.Name = "lnkBlog";
			this.lnkBlog.Size = new System.Drawing.Size(160, 16);
			this.lnkBlog.TabIndex = 2;
			this.lnkBlog.TabStop = true;
			this.lnkBlog.Text = "Courtesy crmtips.example";
			this.lnkBlog.Click += new System.EventHandler(this.lnkBlog_Click);
			// 
			// btnCustom
			// 
			this.btnCustom.Location = new System.Drawing.Point(40, 64);
			this.btnCustom.Name = "btnCustom";
			this.btnCustom.Size = new System.Drawing.Size(192, 24);
			this.btnCustom.TabIndex = 3;
			this.btnCustom.Text = "My Custom Button";
			this.btnCustom.Click += new System.EventHandler(this.btnCustom_Click);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(264, 155);
			this.Controls.Add(this.btnCustom);
			this.Controls.Add(this.lnkBlog);
			this.Controls.Add(this.optEmbed);
			this.Controls.Add(this.optNotEmbed);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.Text = "SLX Embedded Button Demo";
			this.ResumeLayout(false);
		}

		[STAThread]
		static void Main()
		{
			System.Windows.Forms.Application.Run(new MainForm());
		}

		//------------Event Handlers:

		private void lnkBlog_Click(object sender, System.EventArgs e)
		{
			Process.Start("http://www.crmtips.example/");
		}

		private void optNotEmbed_CheckedChanged(object sender, System.EventArgs e)
		{
			SetParent(btnCustom.Handle, this.Handle);
			// Embedding moves the button, so its designer position is set again here.
			btnCustom.Location = new System.Drawing.Point(40, 64);
		}

		private void optEmbed_CheckedChanged(object sender, System.EventArgs e)
		{
			//Get a handle to the SLX MDI window:
			IntPtr SLX = FindWindow("TmdiMain", null);

			// Each FindWindowEx step runs only if the previous level was found; if any level is
			// missing, the handle stays zero and the button is not moved.
			if (!SLX.Equals(IntPtr.Zero))
			{
				//Get a handle to the MDIClient child window:
				SLX = FindWindowEx(SLX, IntPtr.Zero, "MDIClient", null);

				//Then the main view inside it:
				if (!SLX.Equals(IntPtr.Zero))
					SLX = FindWindowEx(SLX, IntPtr.Zero, "TwndMainView2", null);

				//And the panel inside the main view:
				if (!SLX.Equals(IntPtr.Zero))
					SLX = FindWindowEx(SLX, IntPtr.Zero, "TPanel", null);

				//If we found that, put the button in it:
				if (!SLX.Equals(IntPtr.Zero))
				{
					SetParent(btnCustom.Handle, SLX);

					//Put the button in the horizontal center of the SLX form client:
					Rect r = new Rect();
					GetWindowRect(SLX, ref r);
					// GetWindowRect gives the panel's outer width. For example, a 600-wide panel
					// and the 192-wide button give x = 300 - 96 = 204, placed 3 pixels from the
					// top.
					btnCustom.Location = new System.Drawing.Point(r.Width / 2 - btnCustom.Size.Width / 2, 3);
				}
			}
		}

		private void btnCustom_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("You clicked me!");
		}
	}
}
