/*
 * Shows a startup window with a status line, an image and a small caption, and sets the wait
 * cursor when created; callers report progress by assigning StatusText.
 */
using System.Windows.Forms;

namespace MobiNote
{
    public class SplashScreen : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label statusBox;
        private System.Windows.Forms.Label authorLabel;

        public string StatusText
        {
            set 
            {
                // Writable only; each set repaints the label, picture and form at once, so new
                // text appears even while the caller keeps the UI thread busy.
                statusBox.Text = value;
                statusBox.Update();
                pictureBox.Update();
                this.Update();
            }
        }
        public SplashScreen(string status)
        {
            InitializeComponent();
            Cursor.Current = Cursors.WaitCursor;
            StatusText = status;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            pictureBox = new System.Windows.Forms.PictureBox();
            statusBox = new System.Windows.Forms.Label();
            authorLabel = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // pictureBox
            // 
            pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            pictureBox.BackColor = System.Drawing.Color.Transparent;
            pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            pictureBox.Location = new System.Drawing.Point(3, 126);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new System.Drawing.Size(234, 122);
            pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // statusBox
            // 
            statusBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            statusBox.BackColor = System.Drawing.Color.Transparent;
            statusBox.Location = new System.Drawing.Point(3, 0);
            statusBox.Name = "statusBox";
            statusBox.Size = new System.Drawing.Size(234, 30);
            // 
            // authorLabel
            // 
            authorLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            authorLabel.BackColor = System.Drawing.Color.White;
            authorLabel.Location = new System.Drawing.Point(3, 251);
            authorLabel.Name = "authorLabel";
            authorLabel.Size = new System.Drawing.Size(234, 18);
            authorLabel.Text = "v2.2 (16 Jul 2011)";
            authorLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SplashScreen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoScroll = true;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(240, 293);
            Controls.Add(authorLabel);
            Controls.Add(statusBox);
            Controls.Add(pictureBox);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "SplashScreen";
            Text = "MobiNote";
            ResumeLayout(false);
        }
    }
}
