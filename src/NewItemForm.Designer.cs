using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobiNote {
    public partial class NewItemForm : Form 
    {

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewItemForm));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miSaveItem = new System.Windows.Forms.MenuItem();
            this.miMenuRoot = new System.Windows.Forms.MenuItem();
            this.miChangeCat = new System.Windows.Forms.MenuItem();
            this.miProtectedNote = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.addNotePanel = new System.Windows.Forms.Panel();
            this.fullTextBox = new System.Windows.Forms.TextBox();
            this.textLabel = new System.Windows.Forms.Label();
            this.themeTextBox = new System.Windows.Forms.TextBox();
            this.themeLabel = new System.Windows.Forms.Label();
            this.miCopy = new System.Windows.Forms.MenuItem();
            this.miPaste = new System.Windows.Forms.MenuItem();
            this.miDelete = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miTryToCall = new System.Windows.Forms.MenuItem();
            this.miOpenUrl = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miSelAll = new System.Windows.Forms.MenuItem();
            this.imageList16 = new System.Windows.Forms.ImageList();
            this.miSendSMSToNumber = new System.Windows.Forms.MenuItem();
            this.miSendAsSMS = new System.Windows.Forms.MenuItem();
            this.imageList24 = new System.Windows.Forms.ImageList();
            this.imageList32 = new System.Windows.Forms.ImageList();
            this.imageList = new System.Windows.Forms.ImageList();
            this.imageList48 = new System.Windows.Forms.ImageList();
            this.addNotePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.miSaveItem);
            this.mainMenu.MenuItems.Add(this.miMenuRoot);
            // 
            // miSaveItem
            // 
            this.miSaveItem.Text = "Save";
            this.miSaveItem.Click += new System.EventHandler(miSaveItem_Click);
            // 
            // miMenuRoot
            // 
            this.miMenuRoot.MenuItems.Add(this.miChangeCat);
            this.miMenuRoot.MenuItems.Add(this.miProtectedNote);
            this.miMenuRoot.MenuItems.Add(this.miCancel);
            this.miMenuRoot.Text = "Actions";
            // 
            // miChangeCat
            // 
            this.miChangeCat.Text = "Set category...";
            this.miChangeCat.Click += new System.EventHandler(miChangeCat_Click);
            // 
            // miProtectedNote
            // 
            this.miProtectedNote.Text = "Protected";
            this.miProtectedNote.Click += new System.EventHandler(miProtectedNote_Click);
            // 
            // miCancel
            // 
            this.miCancel.Text = "Cancel";
            this.miCancel.Click += new System.EventHandler(miCancel_Click);
            // 
            // addNotePanel
            // 
            this.addNotePanel.Controls.Add(this.fullTextBox);
            this.addNotePanel.Controls.Add(this.textLabel);
            this.addNotePanel.Controls.Add(this.themeTextBox);
            this.addNotePanel.Controls.Add(this.themeLabel);
            this.addNotePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addNotePanel.Location = new System.Drawing.Point(0, 0);
            this.addNotePanel.Name = "addNotePanel";
            this.addNotePanel.Size = new System.Drawing.Size(240, 266);
            // 
            // fullTextBox
            // 
            this.fullTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fullTextBox.Location = new System.Drawing.Point(0, 90);
            this.fullTextBox.Multiline = true;
            this.fullTextBox.Name = "fullTextBox";
            this.fullTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.fullTextBox.Size = new System.Drawing.Size(240, 175);
            this.fullTextBox.TabIndex = 2;
            // 
            // textLabel
            // 
            this.textLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textLabel.Location = new System.Drawing.Point(0, 66);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(237, 22);
            this.textLabel.Text = "Text:";
            // 
            // themeTextBox
            // 
            this.themeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.themeTextBox.Location = new System.Drawing.Point(0, 33);
            this.themeTextBox.MaxLength = 64;
            this.themeTextBox.Name = "themeTextBox";
            this.themeTextBox.Size = new System.Drawing.Size(240, 21);
            this.themeTextBox.TabIndex = 1;
            this.themeTextBox.WordWrap = false;
            this.themeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(themeTextBox_KeyDown);
            this.themeTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(themeTextBox_KeyUp);
            this.themeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(themeTextBox_KeyPress);
            // 
            // themeLabel
            // 
            this.themeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.themeLabel.Location = new System.Drawing.Point(0, 0);
            this.themeLabel.Name = "themeLabel";
            this.themeLabel.Size = new System.Drawing.Size(240, 30);
            this.themeLabel.Text = "Theme:";
            // 
            // miCopy
            // 
            this.miCopy.Text = "Copy";
            this.miCopy.Click += new System.EventHandler(miCopy_Click);
            // 
            // miPaste
            // 
            this.miPaste.Text = "Paste";
            this.miPaste.Click += new System.EventHandler(miPaste_Click);
            // 
            // miDelete
            // 
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(miDelete_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // miTryToCall
            // 
            this.miTryToCall.Text = "Try to call...";
            this.miTryToCall.Click += new System.EventHandler(miTryToCall_Click);
            // 
            // miOpenUrl
            // 
            this.miOpenUrl.Text = "Open URL";
            this.miOpenUrl.Click += new System.EventHandler(miOpenUrl_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // miSelAll
            // 
            this.miSelAll.Text = "Select all";
            this.miSelAll.Click += new System.EventHandler(miSelAll_Click);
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
            // miSendSMSToNumber
            // 
            this.miSendSMSToNumber.Text = "Send SMS...";
            this.miSendSMSToNumber.Click += new System.EventHandler(miSendSMS_Click);
            // 
            // miSendAsSMS
            // 
            this.miSendAsSMS.Text = "Send as SMS...";
            this.miSendAsSMS.Click += new System.EventHandler(miSendAsSMS_Click);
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
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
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
            // NewItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(240, 266);
            this.Controls.Add(this.addNotePanel);
            this.Menu = this.mainMenu;
            this.Name = "NewItemForm";
            this.addNotePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu;
        private MenuItem miSaveItem;
        private MenuItem miMenuRoot;
        private Panel addNotePanel;
        private TextBox fullTextBox;
        private Label textLabel;
        private TextBox themeTextBox;
        private Label themeLabel;
        private MenuItem miChangeCat;
        private MenuItem miCancel;
        private MenuItem miProtectedNote;

        private ToolBar toolBar;
        private ToolBarButton tbSave;
        private ToolBarButton tbSep0;
        private ToolBarButton tbChCat;
        private ToolBarButton tbProtect;
        private ToolBarButton tbSep1;
        private ToolBarButton tbSep2;
        private ToolBarButton tbCancel;
        private ImageList imageList16;

        private ContextMenu contextMenu;
        private MenuItem miCopy;
        private MenuItem miPaste;
        private MenuItem miDelete;
        private MenuItem menuItem4;
        private MenuItem miTryToCall;
        private MenuItem menuItem1;
        private MenuItem miSelAll;
        private MenuItem miSendSMSToNumber;
        private MenuItem miSendAsSMS;
        private MenuItem miOpenUrl;

        private ImageList imageList24;
        private ImageList imageList32;
        private ImageList imageList;
        private ImageList imageList48;

    }
}
