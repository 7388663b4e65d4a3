/*
 * Shows a modal one-line text prompt and reports how it closed through DialogResult. The
 * constructor sets the caption and label text and clears the field, and callers read the trimmed
 * entry from WhatToSearch after ShowDialog returns OK. OK, or an Enter key that went both down and
 * up in the text box, closes with OK only when the trimmed text is not empty. Otherwise a message
 * in the current language appears and the box stays open, while Cancel closes with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobiNote
{
	public class InputBox : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miOK;
		private System.Windows.Forms.MenuItem miCancel;
		private System.Windows.Forms.Label whatLabel;
		private System.Windows.Forms.TextBox whatTextBox;
		private MainForm.InterfaceLanguage curLang;
		// to manage KeyUp Event only after KeyDowm
		private bool pressedDown = false;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputBox));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miOK = new System.Windows.Forms.MenuItem();
			this.miCancel = new System.Windows.Forms.MenuItem();
			this.whatLabel = new System.Windows.Forms.Label();
			this.whatTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.miOK);
			this.mainMenu.MenuItems.Add(this.miCancel);
			// 
			// miOK
			// 
			this.miOK.Text = "OK";
			this.miOK.Click += new System.EventHandler(this.miOK_Click);
			// 
			// miCancel
			// 
			this.miCancel.Text = "Cancel";
			this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
			// 
			// whatLabel
			// 
			this.whatLabel.Location = new System.Drawing.Point(3, 0);
			this.whatLabel.Name = "whatLabel";
			this.whatLabel.Size = new System.Drawing.Size(234, 30);
			this.whatLabel.Text = "what:";
			// 
			// whatTextBox
			// 
			this.whatTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.whatTextBox.Location = new System.Drawing.Point(3, 33);
			this.whatTextBox.MaxLength = 64;
			this.whatTextBox.Name = "whatTextBox";
			this.whatTextBox.Size = new System.Drawing.Size(234, 21);
			this.whatTextBox.TabIndex = 1;
			this.whatTextBox.WordWrap = false;
			this.whatTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(whatTextBox_KeyDown);
			this.whatTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(whatTextBox_KeyUp);
			// 
			// InputBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 266);
			this.Controls.Add(this.whatTextBox);
			this.Controls.Add(this.whatLabel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "InputBox";
			this.ResumeLayout(false);
		}
		#endregion

		public void MaskField()
		{
			// Each typed character is displayed as an asterisk, but WhatToSearch still returns the
			// real text.
			whatTextBox.PasswordChar = '*';
		}

		public string WhatToSearch
		{
			get { return this.whatTextBox.Text.Trim(); }
		}

		public string DefaultValue
		{
			set
			{
				this.whatTextBox.Text = value.Trim();
			}
		}

		public InputBox(string caption, string text, MainForm.InterfaceLanguage newLang, Font newFont)
		{
			this.curLang = newLang;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Font = newFont;
			this.whatLabel.Font = newFont;
			this.whatTextBox.Font = newFont;
			// Only the Cancel label is translated; OK keeps the same text in both languages.
			if (curLang == MainForm.InterfaceLanguage.RU)  miCancel.Text = "Отмена";
			this.Text = caption.Trim();
			this.whatLabel.Text = text.Trim();
			DefaultValue = "";
		}

		private void miOK_Click(object sender, System.EventArgs e)
		{
			// Whitespace-only input counts as empty, which matches the trimmed value WhatToSearch
			// returns.
			if (this.whatTextBox.Text.Trim().Length > 0)
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
			else MessageBox.Show(this.curLang == MainForm.InterfaceLanguage.RU ? "Пустое значение не допустимо" : "Empty value is not accepted");
		}

		private void miCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void whatTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Submits only when a KeyDown was seen first, so an Enter pressed elsewhere and
			// released here does nothing; the flag is cleared after every KeyUp.
			if (pressedDown)
			{
				if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
				{
					miOK_Click(sender, e);
				}
			}
			pressedDown = false;
		}

		private void whatTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			pressedDown = true;
		}
	}
}
