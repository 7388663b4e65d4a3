/*
 * A modal font picker that fills its style box with localized style names mapped to byte codes and
 * preselects the caller's current font name, size and style. On Select it rebuilds a Font from the
 * three fields, exposes it through SelectedFont and sets DialogResult to OK. Cancel only sets
 * DialogResult, so SelectedFont stays null unless Select ran first. The per-instance fontStyles
 * map turns the shown style text back into a code, so the combo items must come from its keys.
 */
namespace MobiNote
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FontDialog : Form
    {
        /// <summary>
        /// Codes 0 to 3 are used both as fontStyles values and as combo box indexes, so items must
        /// be added in this order.
        /// </summary>
        private enum FontStyles { REGULAR, BOLD, ITALIC, ITALIC_BOLD }; 
        /// <summary>
        /// A shared static map that is filled lazily on the first read of FontStylesNames.
        /// </summary>
        private static Dictionary<string, FontStyle> fontStylesNames = new Dictionary<string, FontStyle>(4);
        private Dictionary<String, byte> fontStyles = new Dictionary<string, byte>(4);
        private IContainer components;
        private MainMenu mainMenu;
        private MenuItem miSelectFont;
        private MenuItem miCancel;
        private ComboBox cbFontName;
        private Label nameLabel;
        private Label heightLabel;
        private ComboBox cbFontSize;
        private ComboBox cbStyle;
        private Label styleLabel;
        private Font newFont;
        private MainForm.InterfaceLanguage curLang;

        public FontDialog(MainForm.InterfaceLanguage newLang, Font curFont)
        {
            // The controls must exist before the labels and style items below are set.
            this.InitializeComponent();
            curLang = newLang;
            // Every language other than RU gets English style names. RU also relabels the menu,
            // the labels and the title.
            if (curLang != MainForm.InterfaceLanguage.RU)
            {
                this.fontStyles.Add("Regular", (byte)FontStyles.REGULAR);
                this.fontStyles.Add("Bold", (byte)FontStyles.BOLD);
                this.fontStyles.Add("Italic", (byte)FontStyles.ITALIC);
                this.fontStyles.Add("Italic bold", (byte)FontStyles.ITALIC_BOLD);
            }
            else
                this.setInterface();
            foreach (string s in this.fontStyles.Keys)
                cbStyle.Items.Add(s);
            // These equality tests match only exact flag combinations. A style with extra flags,
            // such as Underline, falls through to Regular.
            if (curFont.Style == FontStyle.Italic)
                cbStyle.SelectedIndex = (byte)FontStyles.ITALIC;
            else if (curFont.Style == FontStyle.Bold)
                cbStyle.SelectedIndex = (byte)FontStyles.BOLD;
            else if (curFont.Style == (FontStyle.Bold | FontStyle.Italic))
                cbStyle.SelectedIndex = (byte)FontStyles.ITALIC_BOLD;
            else
                cbStyle.SelectedIndex = (byte)FontStyles.REGULAR;
            // The size is stored as text formatted with the current culture and is parsed back on
            // Select.
            this.cbFontSize.Text = curFont.Size.ToString();
            // Only the current name is listed, so any other name has to be typed into the box.
            this.cbFontName.Items.Add(curFont.Name);
            this.cbFontName.Text = curFont.Name;
        }

        public static Dictionary<string, FontStyle> FontStylesNames
        {
            get
            {
                // A count of zero means the map is not yet filled. Because the map is static, it
                // is filled once for the whole process.
                if (fontStylesNames.Count == 0)
                {
                    fontStylesNames.Add("Bold", FontStyle.Bold);
                    fontStylesNames.Add("Regular", FontStyle.Regular);
                    fontStylesNames.Add("Italic", FontStyle.Italic);
                    fontStylesNames.Add("Bold, Italic", FontStyle.Bold | FontStyle.Italic);
                }
                return fontStylesNames;
            }
        }

        public Font SelectedFont { get { return this.newFont; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void setInterface()
        {
            this.miSelectFont.Text = "Выбрать";
            this.miCancel.Text = "Отмена";
            this.nameLabel.Text = "Имя";
            this.heightLabel.Text = "Размер";
            this.styleLabel.Text = "Стиль";
            this.Text = "Шрифт";
            this.fontStyles.Add("Обычный", (byte)FontStyles.REGULAR);
            this.fontStyles.Add("Полужирный", (byte)FontStyles.BOLD);
            this.fontStyles.Add("Курсив", (byte)FontStyles.ITALIC);
            this.fontStyles.Add("Полужирный курсив", (byte)FontStyles.ITALIC_BOLD);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontDialog));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miSelectFont = new System.Windows.Forms.MenuItem();
            this.miCancel = new System.Windows.Forms.MenuItem();
            this.cbFontName = new System.Windows.Forms.ComboBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.heightLabel = new System.Windows.Forms.Label();
            this.cbFontSize = new System.Windows.Forms.ComboBox();
            this.cbStyle = new System.Windows.Forms.ComboBox();
            this.styleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // mainMenu
            //
            this.mainMenu.MenuItems.Add(this.miSelectFont);
            this.mainMenu.MenuItems.Add(this.miCancel);
            //
            // miSelectFont
            //
            this.miSelectFont.Text = "Select";
            this.miSelectFont.Click += new System.EventHandler(this.miSelectFont_Click);
            //
            // miCancel
            //
            this.miCancel.Text = "Cancel";
            this.miCancel.Click += new System.EventHandler(this.miCancel_Click);
            //
            // cbFontName
            //
            this.cbFontName.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.cbFontName.Location = new System.Drawing.Point(0, 33);
            this.cbFontName.Name = "cbFontName";
            this.cbFontName.Size = new System.Drawing.Size(240, 30);
            this.cbFontName.TabIndex = 0;
            //
            // nameLabel
            //
            this.nameLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.nameLabel.Location = new System.Drawing.Point(0, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(240, 30);
            this.nameLabel.Text = "Name:";
            //
            // heightLabel
            //
            this.heightLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.heightLabel.Location = new System.Drawing.Point(0, 66);
            this.heightLabel.Name = "heightLabel";
            this.heightLabel.Size = new System.Drawing.Size(240, 30);
            this.heightLabel.Text = "Height:";
            //
            // cbFontSize
            //
            this.cbFontSize.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.cbFontSize.Items.Add("8");
            this.cbFontSize.Items.Add("9");
            this.cbFontSize.Items.Add("10");
            this.cbFontSize.Items.Add("11");
            this.cbFontSize.Items.Add("12");
            this.cbFontSize.Items.Add("13");
            this.cbFontSize.Items.Add("14");
            this.cbFontSize.Items.Add("15");
            this.cbFontSize.Items.Add("16");
            this.cbFontSize.Location = new System.Drawing.Point(0, 99);
            this.cbFontSize.Name = "cbFontSize";
            this.cbFontSize.Size = new System.Drawing.Size(240, 30);
            this.cbFontSize.TabIndex = 3;
            //
            // cbStyle
            //
            this.cbStyle.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.cbStyle.Location = new System.Drawing.Point(0, 165);
            this.cbStyle.Name = "cbStyle";
            this.cbStyle.Size = new System.Drawing.Size(240, 30);
            this.cbStyle.TabIndex = 5;
            //
            // styleLabel
            //
            this.styleLabel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.styleLabel.Location = new System.Drawing.Point(0, 132);
            this.styleLabel.Name = "styleLabel";
            this.styleLabel.Size = new System.Drawing.Size(240, 30);
            this.styleLabel.Text = "Style:";
            //
            // FontDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 266);
            this.Controls.Add(this.cbStyle);
            this.Controls.Add(this.styleLabel);
            this.Controls.Add(this.cbFontSize);
            this.Controls.Add(this.heightLabel);
            this.Controls.Add(this.cbFontName);
            this.Controls.Add(this.nameLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.Name = "FontDialog";
            this.Text = "Font options";
            this.ResumeLayout(false);

        }

        private void miCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog and returns Cancel to the caller.
            this.DialogResult = DialogResult.Cancel;
        }

        private void miSelectFont_Click(object sender, EventArgs e)
        {
            FontStyle style;
            // Indexing by the shown text throws KeyNotFoundException if the text is not a
            // fontStyles key, for example after typing into the style box.
            switch (this.fontStyles[this.cbStyle.Text])
            {
                case (byte)FontStyles.BOLD:
                    {
                        style = FontStyle.Bold;
                        break;
                    }
                case (byte)FontStyles.ITALIC:
                    {
                        style = FontStyle.Italic;
                        break;
                    }
                case (byte)FontStyles.ITALIC_BOLD:
                    {
                        style = FontStyle.Italic | FontStyle.Bold;
                        break;
                    }
                default:
                    {
                        style = FontStyle.Regular;
                        break;
                    }
            }
            // float.Parse uses the current culture and throws on non-numeric size text before
            // DialogResult is set.
            this.newFont = new Font(this.cbFontName.Text, float.Parse(this.cbFontSize.Text), style);
            // Setting DialogResult closes the dialog and hands OK back to ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
