/*
 * Shows a maximized form with a header, a caption, a text box and a note below it, and hands back
 * the entered line through Text. The caller passes a language for the menu captions, sets Title,
 * LabelText, SubLabel and, if it wants the box prefilled, Text, and then shows the form. OK copies
 * the box into the stored value and Cancel keeps the earlier one. The soft keyboard is turned on
 * when the form loads and off when it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using Microsoft.WindowsCE.Forms;

namespace CHTEditor
{
	/// <summary>
	/// Asks for one line of text under a header, a description and a tip. The entered value stays
	/// readable in Text after Dispose.
	/// </summary>
	public class CHTEditor_TextboxDialog : Form
	{
		private System.ComponentModel.IContainer components;

		private MainMenu mainMenu;
		private MenuItem mnuCancel;
		private MenuItem mnuOK;
		private InputPanel inputPanel;

		private SenseHeaderControl header;
		private Label label;
		private SenseTextboxControl textbox;
		private Label subLabel;

		/// <summary>
		/// Backs Text, so the value can still be read after the controls are disposed.
		/// </summary>
		private string mText = "";

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.mnuOK = new System.Windows.Forms.MenuItem();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.mnuCancel);
			this.mainMenu.MenuItems.Add(this.mnuOK);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "Cancel";
			this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
			// 
			// mnuOK
			// 
			this.mnuOK.Text = "OK";
			this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
			// 
			// CHTEditor_TextboxDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(480, 748);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu;
			this.Name = "CHTEditor_TextboxDialog";
			base.Text = "CHTEditor_TextboxDialog";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}

#endregion

		public string Title
		{
			get { return header.Text; }
			set { header.Text = value; }
		}

		public string LabelText
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		public string SubLabel
		{
			get { return subLabel.Text; }
			set { subLabel.Text = value; }
		}

		/// <summary>
		/// The entered value. It hides Form.Text, which InitializeComponent sets through base.
		/// It is taken from the textbox only on OK, so after Cancel it holds what was set.
		/// </summary>
		public new string Text
		{
			get { return mText; }
			set
			{
				mText = value;
				// Also fills the box, so a value set before showing appears as the starting text.
				textbox.Text = value;
			}
		}

		public CHTEditor_TextboxDialog(CHTEditor_Language Language)
		{
			// Must run first, because it creates the menu items whose captions are replaced next.
			InitializeComponent();

			mnuOK.Text = Language.OK;
			mnuCancel.Text = Language.CANCEL;

			// Setup the header control
			header = new SenseHeaderControl();
			header.Dock = DockStyle.Top;
			this.Controls.Add(header);

			label = new Label();
			label.Location = new Point(20, 95);
			label.Height = 40;
			// Leaves a 20-pixel margin on each side, matching the x of 20, taken from the form's
			// width at construction.
			label.Width = this.Width - 40;
			this.Controls.Add(label);

			textbox = new SenseTextboxControl();
			textbox.Location = new Point(20, 135);
			textbox.Width = this.Width - 40;
			textbox.ScrollBars = ScrollBars.None;
			this.Controls.Add(textbox);

			subLabel = new Label();
			subLabel.Location = new Point(20, 185);
			subLabel.Height = 80;
			subLabel.Width = this.Width - 40;
			this.Controls.Add(subLabel);

			// Closing fires for OK, Cancel and any other close, so the keyboard is always hidden
			// again.
			this.Closing += new CancelEventHandler(CHTEditor_TextboxDialog_Closing);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The soft keyboard is shown for as long as the dialog is.
			inputPanel.Enabled = true;
			textbox.Focus();
		}

		private void mnuOK_Click(object sender, EventArgs e)
		{
			mText = textbox.Text;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void mnuCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void CHTEditor_TextboxDialog_Closing(object sender, CancelEventArgs e)
		{
			inputPanel.Enabled = false;
		}
	}
}
