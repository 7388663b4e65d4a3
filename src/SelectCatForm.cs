/*
 * Lets the user pick one category from a sorted list shown as a flat tree, and add, rename or
 * delete categories from the same dialog. Each change is first passed to the owning MainForm, and
 * it is mirrored into allCats only when that call returns true. allCats is the list the caller
 * passed in, so the caller sees these edits and the in-place sort. Every change rebuilds the tree
 * through the SelectedCategory setter, and setEnabled then greys the commands that need a
 * selection. When the toolbar can be built, it replaces the menu and forwards its buttons to the
 * same handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MobiNote
{
	public class SelectCatForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner whose AddCategory, RenameCategory and RemoveCategory results decide whether an
		/// add, rename or delete is kept in allCats.
		/// </summary>
		private MainForm parental = null;
		private MainForm.InterfaceLanguage curLang;
		private bool hasChanged = false;
		/// <summary>
		/// True only after createToolbar finished without an exception; it guards every toolbar
		/// access elsewhere in the form.
		/// </summary>
		private bool isSensible = false;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miSelect;
		private System.Windows.Forms.MenuItem miActions;
		private System.Windows.Forms.MenuItem miNewCat;
		private System.Windows.Forms.MenuItem miRenameCat;
		private System.Windows.Forms.MenuItem miDeleteCat;
		private System.Windows.Forms.MenuItem miDiv0;
		private System.Windows.Forms.MenuItem miCancel;
        private System.Windows.Forms.TreeView catsTreeView;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCatForm));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miSelect = new System.Windows.Forms.MenuItem();
            this.miActions = new System.Windows.Forms.MenuItem();
            this.miNewCat = new System.Windows.Forms.MenuItem();
            this.miRenameCat = new System.Windows.Forms.MenuItem();
            this.miDeleteCat = new System.Windows.Forms.MenuItem();
            this.miDiv0 = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.catsTreeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList();
            this.imageList16 = new System.Windows.Forms.ImageList();
            this.imageList24 = new System.Windows.Forms.ImageList();
            this.imageList32 = new System.Windows.Forms.ImageList();
            this.imageList48 = new System.Windows.Forms.ImageList();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.miSelect);
            this.mainMenu.MenuItems.Add(this.miActions);
            // 
            // miSelect
            // 
            this.miSelect.Text = "Select";
            this.miSelect.Click += new System.EventHandler(this.miSelect_Click);
            // 
            // miActions
            // 
            this.miActions.MenuItems.Add(this.miNewCat);
            this.miActions.MenuItems.Add(this.miRenameCat);
            this.miActions.MenuItems.Add(this.miDeleteCat);
            this.miActions.MenuItems.Add(this.miDiv0);
            this.miActions.MenuItems.Add(this.miCancel);
            this.miActions.Text = "Actions";
            this.miActions.Popup += new System.EventHandler(this.miActions_Popup);
            // 
            // miNewCat
            // 
            this.miNewCat.Text = "New category...";
            this.miNewCat.Click += new System.EventHandler(this.miNewCat_Click);
            // 
            // miRenameCat
            // 
            this.miRenameCat.Text = "Rename category...";
            this.miRenameCat.Click += new System.EventHandler(this.miRenameCat_Click);
            // 
            // miDeleteCat
            // 
            this.miDeleteCat.Text = "Delete category";
            this.miDeleteCat.Click += new System.EventHandler(this.miDeleteCat_Click);
            // 
            // miDiv0
            // 
            this.miDiv0.Text = "-";
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
            // 
            // catsTreeView
            // 
            this.catsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.catsTreeView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.catsTreeView.Indent = 23;
            this.catsTreeView.Location = new System.Drawing.Point(0, 0);
            this.catsTreeView.Name = "catsTreeView";
            this.catsTreeView.Size = new System.Drawing.Size(240, 268);
            this.catsTreeView.TabIndex = 0;
            this.catsTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.catsTreeView_KeyDown);
            this.catsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.catsTreeView_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // imageList16
            // 
            this.imageList16.Images.Clear();
            this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
            this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
            this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
            this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource3"))));
            this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource4"))));
            // 
            // imageList24
            // 
            this.imageList24.ImageSize = new System.Drawing.Size(24, 24);
            this.imageList24.Images.Clear();
            this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource5"))));
            this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource6"))));
            this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource7"))));
            this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource8"))));
            this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource9"))));
            // 
            // imageList32
            // 
            this.imageList32.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList32.Images.Clear();
            this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource10"))));
            this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource11"))));
            this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource12"))));
            this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource13"))));
            this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource14"))));
            // 
            // imageList48
            // 
            this.imageList48.ImageSize = new System.Drawing.Size(48, 48);
            this.imageList48.Images.Clear();
            this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource15"))));
            this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource16"))));
            this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource17"))));
            this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource18"))));
            this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource19"))));
            // 
            // SelectCatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.catsTreeView);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.Name = "SelectCatForm";
            this.Text = "Select category";
            this.ResumeLayout(false);

		}
		#endregion

		#region Toolbar
        private System.Windows.Forms.ToolBar toolBar;
        private System.Windows.Forms.ToolBarButton tbSelect;
        private System.Windows.Forms.ToolBarButton tbSep0;
        private System.Windows.Forms.ToolBarButton tbNewCat;
        private System.Windows.Forms.ToolBarButton tbRenameCat;
        private System.Windows.Forms.ToolBarButton tbDelCat;
        private System.Windows.Forms.ToolBarButton tbCancel;
        private System.Windows.Forms.ToolBarButton tbSep1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ImageList imageList16;
        private System.Windows.Forms.ImageList imageList24;
        private System.Windows.Forms.ImageList imageList32;
        private System.Windows.Forms.ImageList imageList48;

        /// <summary>
        /// Screen height not covered by the working area, minus 8. For example, bounds 320 high and
        /// a working area 294 high give 18, which selects the 16-pixel icons.
        /// </summary>
        private int tbHeight
        {
            get
            {
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                return rect.Height - Screen.PrimaryScreen.WorkingArea.Height - 8;
            }
        }

        private void setInterface()
        {
            this.miSelect.Text = "Выбрать";
            this.miDeleteCat.Text = "Удалить";
            this.miRenameCat.Text = "Переименовать...";
            this.miNewCat.Text = "Создать...";
            this.miCancel.Text = "Отмена";
            this.miActions.Text = "Действия";
            this.Text = "Выбрать категорию";
        }

        /// <summary>
        /// Chooses the icon set from tbHeight: below 20 the 16-pixel list, below 30 the 24-pixel
        /// list, below 34 the 32-pixel list, below 50 the 48-pixel list, and below 66 the 32-pixel
        /// list again. At 66 or more no list is assigned. Any exception is swallowed, which leaves
        /// the menu in place and isSensible false.
        /// </summary>
        private void createToolbar()
		{
			try
			{
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCatForm));
                this.toolBar = new System.Windows.Forms.ToolBar();
                this.tbSelect = new System.Windows.Forms.ToolBarButton();
                this.tbSep0 = new System.Windows.Forms.ToolBarButton();
                this.tbNewCat = new System.Windows.Forms.ToolBarButton();
                this.tbRenameCat = new System.Windows.Forms.ToolBarButton();
                this.tbDelCat = new System.Windows.Forms.ToolBarButton();
                this.tbCancel = new System.Windows.Forms.ToolBarButton();
                this.tbSep1 = new System.Windows.Forms.ToolBarButton();

                this.toolBar.Scale(new SizeF(0.95f, 0.95f));

                if (tbHeight < 20)
                {
                    this.imageList.ImageSize = new Size(16, 16);
                    this.toolBar.ImageList = this.imageList16;
                }
                else if (tbHeight < 30)
                {
                    this.imageList.ImageSize = new Size(24, 24);
                    this.toolBar.ImageList = this.imageList24;
                }
                else if (tbHeight < 34)
                {
                    this.imageList.ImageSize = new Size(32, 32);
                    this.toolBar.ImageList = this.imageList32;
                }
                else if (tbHeight < 50)
                {
                    this.imageList.ImageSize = new Size(48, 48);
                    this.toolBar.ImageList = this.imageList48;
                }
                else if (tbHeight < 66)
                {
                    this.imageList.ImageSize = new Size(64, 64);
                    this.toolBar.ImageList = this.imageList32;
                }
                toolBar.Buttons.Add(this.tbSelect);
                toolBar.Buttons.Add(this.tbSep0);
                toolBar.Buttons.Add(this.tbNewCat);
                toolBar.Buttons.Add(this.tbRenameCat);
                toolBar.Buttons.Add(this.tbDelCat);
                toolBar.Buttons.Add(this.tbSep1);
                toolBar.Buttons.Add(this.tbCancel);
                this.toolBar.Name = "toolBar";
                this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
                this.tbSelect.ImageIndex = 0;
                this.tbSep0.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
                this.tbNewCat.ImageIndex = 1;
                this.tbRenameCat.ImageIndex = 2;
                this.tbDelCat.ImageIndex = 3;
                this.tbCancel.ImageIndex = 4;
                this.tbSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
                this.Controls.Add(this.toolBar);
                // The toolbar becomes the only command surface, but the menu items still exist:
                // their Text feeds the tooltips and setEnabled keeps updating them.
                this.Menu = null;
                isSensible = true;
            }
			catch(Exception) {}
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Each button reuses its menu handler, so the button and the menu item behave the
			// same.
			if (e.Button == this.tbCancel) miCancel_Click(sender, e);
			else if (e.Button == this.tbSelect) miSelect_Click(sender, e);
			else if (e.Button == this.tbNewCat) miNewCat_Click(sender, e);
			else if (e.Button == this.tbRenameCat) miRenameCat_Click(sender, e);
			else if (e.Button == this.tbDelCat) miDeleteCat_Click(sender, e);
		}
		#endregion

		/// <summary>
		/// curCat holds the value last given to the SelectedCategory setter; selectedCat follows
		/// the node the tree actually selected.
		/// </summary>
		private string curCat = "";
		private string selectedCat = "";
		private List<string> allCats = new List<string>();
		public SelectCatForm(MainForm parent, List<string> existingCats, MainForm.InterfaceLanguage newLang, Font newFont)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, because the image lists it assigns are created
			// there.
			createToolbar();
            catsTreeView.Font = newFont;
            this.Font = newFont;
            parental = parent;
			curLang = newLang;
			// Translation runs before the tooltips are copied, so the tooltips take the translated
			// texts.
			if (this.curLang == MainForm.InterfaceLanguage.RU) setInterface();
			if (isSensible)
			{
				// Indices 1 and 5 are separators and get no tooltip.
				toolBar.Buttons[0].ToolTipText = this.miSelect.Text;
				toolBar.Buttons[2].ToolTipText = this.miNewCat.Text;
				toolBar.Buttons[3].ToolTipText = this.miRenameCat.Text;
				toolBar.Buttons[4].ToolTipText = this.miDeleteCat.Text;
				toolBar.Buttons[6].ToolTipText = this.miCancel.Text;
			}
			allCats = existingCats;
			this.SelectedCategory = "";				// default
			setEnabled();
		}

		public string SelectedCategory
		{
			get
			{ 
				// Returns an empty string when nothing is selected. Kept as the selection moves, since
				// the tree's SelectedNode is not reliable once the dialog has closed.
				return this.catsTreeView.Nodes.Count > 0 ? this.selectedCat : "";
			}

			// Rebuilds the tree from the sorted allCats, so each node's Index equals its name's
			// position in allCats, which the key handler relies on. If nothing matches, the setter
			// calls itself with allCats[0]. For example, {b, a} with value x sorts to {a, b},
			// matches nothing, and the second pass selects a. Selecting a node raises AfterSelect,
			// which updates selectedCat.
			set
			{
				this.curCat = value.Trim();
				this.catsTreeView.Nodes.Clear();
				TreeNode selNode = null;
				allCats.Sort();
				foreach(string entry in allCats)
				{
					if (this.curCat == entry) selNode = this.catsTreeView.Nodes.Add(entry);
					else this.catsTreeView.Nodes.Add(entry);
				}
				if (selNode != null) this.catsTreeView.SelectedNode = selNode;
				else if (allCats.Count > 0) this.SelectedCategory = allCats[0];
			}
		}

		private void catsTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Mono moves the selection before it raises KeyDown: hasChanged tells the key handler
			// that this key has already moved it.
			hasChanged = true;
			this.selectedCat = e.Node.Text;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// A key starts here, before the tree moves.
			hasChanged = false;
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void miCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void miSelect_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a form shown with ShowDialog closes it, so no Close call is
			// needed.
			if (this.catsTreeView.Nodes.Count > 0) this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Enter or 5 confirms. 8 moves to the next category and 2 to the previous one, both
		/// wrapping at the ends. Down on the last node and Up on the first also wrap, but only when
		/// hasChanged shows the tree has not already moved for this key.
		/// </summary>
		private void catsTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Enter || e.KeyCode == Keys.D5) && this.catsTreeView.Nodes.Count > 0)
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				int topmostIndex = this.catsTreeView.Nodes.Count - 1;
				// A single entry has nowhere to move, so navigation stops here.
				if (topmostIndex == 0) return;
				try
				{
					if (e.KeyCode == Keys.D8)
					{
						// With three categories, index 2 selected gives allCats[0], and index 0
						// selected gives allCats[1].
						if (this.catsTreeView.SelectedNode.Index == topmostIndex) this.SelectedCategory = allCats[0];
						else this.SelectedCategory = allCats[this.catsTreeView.SelectedNode.Index + 1];
					}
					else if (e.KeyCode == Keys.D2)
					{
						if (this.catsTreeView.SelectedNode.Index == 0) this.SelectedCategory = allCats[topmostIndex];
						else this.SelectedCategory = allCats[this.catsTreeView.SelectedNode.Index - 1];
					}
					else if (e.KeyCode == Keys.Down && !hasChanged) 
					{
						if (this.catsTreeView.SelectedNode.Index == topmostIndex) this.SelectedCategory = allCats[0];
					}
					else if (e.KeyCode == Keys.Up && !hasChanged) 
					{
						if (this.catsTreeView.SelectedNode.Index == 0) this.SelectedCategory = allCats[topmostIndex];
					}
				}
				catch(Exception) {}
			}
			hasChanged = false;
		}

		/// <summary>
		/// The setter runs whether or not AddCategory accepted the name: an accepted name is
		/// selected, and a name absent from allCats falls back to the first category.
		/// </summary>
		private void miNewCat_Click(object sender, System.EventArgs e)
		{
			string s = this.curLang == MainForm.InterfaceLanguage.RU ? "Новая категория" : "New category";
			string t = this.curLang == MainForm.InterfaceLanguage.RU ? "Название категории" : "Category title";
			InputBox cib = new InputBox(s, t, this.curLang, this.Font);
			if (cib.ShowDialog() == DialogResult.OK)
			{
				if (parental.AddCategory(cib.WhatToSearch)) allCats.Add(cib.WhatToSearch);
				this.SelectedCategory = cib.WhatToSearch;
				setEnabled();
			}
			cib.Dispose();
		}

		private void setEnabled()
		{
			// Commands that act on a selection are disabled while the tree is empty.
			this.miRenameCat.Enabled = this.miDeleteCat.Enabled = this.miSelect.Enabled = this.catsTreeView.Nodes.Count > 0;
			if (isSensible)  tbRenameCat.Enabled = tbDelCat.Enabled = tbSelect.Enabled = this.catsTreeView.Nodes.Count > 0;
		}

		private void miRenameCat_Click(object sender, System.EventArgs e)
		{
			if (this.catsTreeView.Nodes.Count > 0)
			{
				string s = this.curLang == MainForm.InterfaceLanguage.RU ? "Переименовать категорию" : "Rename category";
				string t = this.curLang == MainForm.InterfaceLanguage.RU ? "Новое название" : "New title";
				InputBox cib = new InputBox(s, t, this.curLang, this.Font);
				// The current name pre-fills the prompt, and an unchanged name skips
				// RenameCategory. On success the old entry is replaced and the setter re-sorts and
				// selects the new name.
				string curCat = this.catsTreeView.SelectedNode.Text;
				cib.DefaultValue = curCat;
				if (cib.ShowDialog() == DialogResult.OK)
				{
					if (curCat != cib.WhatToSearch && parental.RenameCategory(curCat, cib.WhatToSearch))
					{
						allCats.Remove(curCat);
						allCats.Add(cib.WhatToSearch);
						this.SelectedCategory = cib.WhatToSearch;
					}	
				}
				cib.Dispose();
			}
		}

		/// <summary>
		/// Refreshes the enabled states each time the Actions menu opens.
		/// </summary>
		private void miActions_Popup(object sender, System.EventArgs e)
		{
			setEnabled();
		}

		private void miDeleteCat_Click(object sender, System.EventArgs e)
		{
			if (this.catsTreeView.Nodes.Count > 0)
			{
				// After a successful delete, the empty value makes the setter pick the first
				// remaining category, and setEnabled then disables the commands if none remain.
				string curCat = this.catsTreeView.SelectedNode.Text;
				if (parental.RemoveCategory(curCat))
				{
					allCats.Remove(curCat);
					this.SelectedCategory = "";
				}
			}
			setEnabled();
		}
	}
}
