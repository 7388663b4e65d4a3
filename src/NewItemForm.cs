/*
 * Lets the user write a new note or edit an existing one (a theme line and a body), then passes it
 * to the owning MainForm to save under a chosen category and protection flag. Each constructor
 * localizes the menu texts, then builds a toolbar and a context menu, applies the font and records
 * the mode; for Russian, setInterface must run before createToolbar, because the toolbar tooltips
 * are copied from the menu texts. When the toolbar is built it replaces the main menu, and
 * isSensible records that the toolbar exists. Opening the context menu runs two regexes over the
 * body to find a phone number or URL under the caret; the call, SMS and open-link actions then act
 * on that same match through GetWord. When the soft keyboard appears, the body is resized to fill
 * the space above it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MobiNote {
    public partial class NewItemForm : Form {
        /// <summary>
        /// Chooses whether saving calls saveNewItemAction or saveEditedItemAction on the parent.
        /// </summary>
        private enum mode {
            newItemMode = 0,
            editItemMode = 1
        }

        private MainForm parental;
        private mode curMode;
        private string curItemID;
        /// <summary>
        /// Edit mode only: the theme as loaded, compared on save to detect an unchanged note.
        /// </summary>
        private string oldTheme;
        private string oldText;
        private MainForm.InterfaceLanguage curLang;
        private bool isProtected;
        /// <summary>
        /// The body's bounds captured at construction; restored when the soft keyboard is hidden.
        /// </summary>
        private Rectangle initialRect;
        /// <summary>
        /// Set by KeyDown or KeyPress in the theme box, so KeyUp reacts only to a key that was also
        /// pressed there.
        /// </summary>
        private bool wasPressed;
        /// <summary>
        /// Stays null if creating the input panel throws, and then no keyboard resizing happens.
        /// </summary>
        private Microsoft.WindowsCE.Forms.InputPanel inpPanel;
        /// <summary>
        /// True only when createToolbar ran to its end; guards every use of toolbar buttons.
        /// </summary>
        private bool isSensible;
        private bool hasUrl;

        /// <summary>
        /// Empty until a category is chosen; saving refuses to go on while it is blank.
        /// </summary>
        private string curCat = "";
        /// <summary>
        /// Needs one to three leading digits, a three-digit group that may be in parentheses, then
        /// groups of 3, 2 and 2 digits with optional hyphens; for example "+1 (234) 567-89-01"
        /// matches as a whole.
        /// </summary>
        private string phoneMask = "\\+?(\\d{1,3})\\s?-?\\(?(\\d{3})\\)?\\s?-?(\\d{3})-?(\\d{2})-?(\\d{2})";
        /// <summary>
        /// The scheme is optional, but a host must be followed by a slash and at least two more
        /// characters, so a bare host name does not match while a run such as "a/bc" does.
        /// </summary>
        private string urlMask = "((http[s]?|ftp):\\/)?\\/?([^:\\/\\s]+)((\\/\\w+)*\\/)([\\w\\-\\.]+[^#?\\s]+)(.*)?(#[\\w\\-]+)?";

        /// <summary>
        /// Screen height minus working-area height minus 8; for example, bounds of 320 and a
        /// working area of 294 give 18, which createToolbar maps to 16-pixel icons.
        /// </summary>
        public static int tbHeight {
            get {
                Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
                return screenBounds.Height - Screen.PrimaryScreen.WorkingArea.Height - 8;
            }
        }

        /// <summary>
        /// Trims the value and updates the title; the English title shows the category in brackets,
        /// while the Russian title stays fixed.
        /// </summary>
        public string Category {
            set {
                curCat = value.Trim();
                this.Text = curLang == MainForm.InterfaceLanguage.RU ? "Новая записка" : "New note [" + curCat + "]";
            }
        }

        /// <summary>
        /// Creates the form for a new note: fields are blank, the mode is newItemMode and no
        /// category is set.
        /// </summary>
        public NewItemForm(MainForm main, MainForm.InterfaceLanguage newLang, Font newFont) {
            InitializeComponent();
            if (newLang == MainForm.InterfaceLanguage.RU) {
                setInterface();
            }
            createToolbar(false);
            CreateContextMenu();
            setFont(newFont);
            // Assigned after setInterface and createToolbar, which decide on newLang directly.
            curLang = newLang;
            parental = main;
            curMode = mode.newItemMode;
            themeTextBox.Text = "";
            fullTextBox.Text = "";
            themeTextBox.Focus();
            // Captured after InitializeComponent has laid out the body, so the keyboard handler
            // can restore this size.
            initialRect = fullTextBox.Bounds;
            try {
                inpPanel = new Microsoft.WindowsCE.Forms.InputPanel();
                inpPanel.EnabledChanged += new EventHandler(inpPanel_EnabledChanged);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Creates the form for editing: the incoming theme and text are kept as oldTheme and
        /// oldText, and the protection flag sets both the menu check and the toolbar icon.
        /// </summary>
        public NewItemForm(MainForm main, string itemID, string theme, string fullText, bool _isProtected, MainForm.InterfaceLanguage newLang, Font newFont) {
            InitializeComponent();
            if (newLang == MainForm.InterfaceLanguage.RU) {
                setInterface();
            }
            createToolbar(_isProtected);
            CreateContextMenu();
            setFont(newFont);
            curLang = newLang;
            parental = main;
            curMode = mode.editItemMode;
            themeTextBox.Text = theme;
            oldTheme = theme;
            fullTextBox.Text = fullText;
            oldText = fullText;
            curItemID = itemID;
            themeTextBox.Focus();
            miProtectedNote.Checked = isProtected = _isProtected;
            initialRect = fullTextBox.Bounds;
            try {
                inpPanel = new Microsoft.WindowsCE.Forms.InputPanel();
                inpPanel.EnabledChanged += new EventHandler(inpPanel_EnabledChanged);
            } catch (Exception) {
            }
            // With a toolbar, the protect tooltip names the action a click would take, replacing
            // the menu text copied by createToolbar.
            if (isSensible) {
                if (isProtected) {
                    tbProtect.ToolTipText = curLang == MainForm.InterfaceLanguage.RU ? "Снять защиту" : "Remove protection";
                    return;
                }
                tbProtect.ToolTipText = curLang == MainForm.InterfaceLanguage.RU ? "Защитить" : "Protect";
            }
        }

        /// <summary>
        /// Replaces the English designer texts; the constructors call it only for Russian.
        /// </summary>
        private void setInterface() {
            miSaveItem.Text = "Сохранить";
            miMenuRoot.Text = "Действия";
            miCancel.Text = "Отмена";
            miChangeCat.Text = "Сменить категорию...";
            textLabel.Text = "Текст записки";
            themeLabel.Text = "Тема записки:";
            miProtectedNote.Text = "Защитить";
            miTryToCall.Text = "Позвонить...";
            miSendSMSToNumber.Text = "Отправить SMS...";
            miSendAsSMS.Text = "Отпр. как SMS...";
            miCopy.Text = "Копировать";
            miPaste.Text = "Вставить";
            miDelete.Text = "Удалить";
            miSelAll.Text = "Выделить все";
            miOpenUrl.Text = "Открыть ссылку";
            this.Text = "Новая записка";
        }

        private void setFont(Font newFont) {
            themeLabel.Font = newFont;
            textLabel.Font = newFont;
            fullTextBox.Font = newFont;
            themeTextBox.Font = newFont;
            this.Font = newFont;
        }

        /// <summary>
        /// Builds the toolbar in code and picks an icon size from tbHeight; any exception leaves
        /// isSensible false and the main menu stays in place.
        /// </summary>
        private void createToolbar(bool isProt) {
            try {
                toolBar = new ToolBar();
                tbSave = new ToolBarButton();
                tbSep0 = new ToolBarButton();
                tbChCat = new ToolBarButton();
                tbProtect = new ToolBarButton();
                tbSep1 = new ToolBarButton();
                tbSep2 = new ToolBarButton();
                tbCancel = new ToolBarButton();
                // Six buttons are added, so indices 0, 2, 3 and 5 below are save, category,
                // protect and cancel.
                toolBar.Buttons.Add(tbSave);
                toolBar.Buttons.Add(tbSep0);
                toolBar.Buttons.Add(tbChCat);
                toolBar.Buttons.Add(tbProtect);
                toolBar.Buttons.Add(tbSep1);
                toolBar.Buttons.Add(tbCancel);
                toolBar.ImageList = imageList16;
                toolBar.Name = "toolBar";
                toolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
                // Thresholds on tbHeight: under 20 gives 16-pixel icons, under 30 gives 24, under
                // 34 gives 32, under 66 gives the 48-pixel set; at 66 or more the 16-pixel set
                // assigned above stays.
                if (tbHeight < 20) {
                    imageList.ImageSize = new Size(16, 16);
                    toolBar.ImageList = imageList16;
                } else if (tbHeight < 30) {
                    imageList.ImageSize = new Size(24, 24);
                    toolBar.ImageList = imageList24;
                } else if (tbHeight < 34) {
                    imageList.ImageSize = new Size(32, 32);
                    toolBar.ImageList = imageList32;
                } else if (tbHeight < 50) {
                    imageList.ImageSize = new Size(48, 48);
                    toolBar.ImageList = imageList48;
                } else if (tbHeight < 66) {
                    imageList.ImageSize = new Size(64, 64);
                    toolBar.ImageList = imageList48;
                }
                // Icon indices in each set: 0 save, 1 category, 2 protected, 3 cancel, 4
                // unprotected.
                tbSave.ImageIndex = 0;
                tbSep0.Style = ToolBarButtonStyle.Separator;
                tbChCat.ImageIndex = 1;
                tbProtect.ImageIndex = 4;
                tbProtect.Style = ToolBarButtonStyle.PushButton;
                tbSep1.Style = ToolBarButtonStyle.Separator;
                tbCancel.ImageIndex = 3;
                this.Controls.Add(toolBar);
                // With the toolbar in place the main menu is removed, so its items are reached
                // only through the toolbar handler.
                this.Menu = null;
                tbProtect.ImageIndex = isProt ? 2 : 4;
                isSensible = true;
            } catch (Exception) {
            }
            // Tooltips copy the menu texts, which setInterface has already localized when needed.
            if (isSensible) {
                toolBar.Buttons[0].ToolTipText = miSaveItem.Text;
                toolBar.Buttons[2].ToolTipText = miChangeCat.Text;
                toolBar.Buttons[3].ToolTipText = miProtectedNote.Text;
                toolBar.Buttons[5].ToolTipText = miCancel.Text;
            }
        }

        /// <summary>
        /// One context menu is shared by both text boxes; its items are enabled per opening in
        /// contextMenu_Popup.
        /// </summary>
        private void CreateContextMenu() {
            try {
                contextMenu = new ContextMenu();
                fullTextBox.ContextMenu = contextMenu;
                themeTextBox.ContextMenu = contextMenu;
                contextMenu.MenuItems.Add(miCopy);
                contextMenu.MenuItems.Add(miPaste);
                contextMenu.MenuItems.Add(miDelete);
                contextMenu.MenuItems.Add(menuItem4);
                contextMenu.MenuItems.Add(miTryToCall);
                contextMenu.MenuItems.Add(miSendSMSToNumber);
                contextMenu.MenuItems.Add(miSendAsSMS);
                contextMenu.MenuItems.Add(miOpenUrl);
                contextMenu.MenuItems.Add(menuItem1);
                contextMenu.MenuItems.Add(miSelAll);
                contextMenu.Popup += new EventHandler(contextMenu_Popup);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Returns true for a theme that is not blank after trimming; otherwise shows a message and
        /// returns false.
        /// </summary>
        public bool isValidData() {
            if (themeTextBox.Text.Trim().Length > 0) {
                return true;
            }
            MessageBox.Show(curLang == MainForm.InterfaceLanguage.RU ? "Значение темы не может быть пустым" : "Theme value can't be empty");
            return false;
        }

        /// <summary>
        /// The category is checked first: with none set, the picker opens and the user must press
        /// Save again.
        /// </summary>
        private void miSaveItem_Click(object sender, EventArgs e) {
            if (curCat.Trim() == "") {
                MessageBox.Show(curLang == MainForm.InterfaceLanguage.RU ? "Не выбрана категория" : "Select appropriate category first");
                miChangeCat_Click(this, e);
                return;
            }
            if (themeTextBox.Text.Trim().Length > 0) {
                if (curMode == mode.editItemMode && themeTextBox.Text.Trim() == oldTheme && fullTextBox.Text.Trim() == oldText) {
                    this.Close();
                }
                // The parent receives trimmed theme and body; the form closes only when the parent
                // reports success, and otherwise stays open after a message.
                if (curMode == mode.newItemMode && parental.saveNewItemAction(themeTextBox.Text.Trim(), fullTextBox.Text.Trim(), curCat, isProtected)) {
                    this.Close();
                    return;
                }
                if (curMode == mode.editItemMode && parental.saveEditedItemAction(curItemID, themeTextBox.Text.Trim(), fullTextBox.Text.Trim(), curCat, isProtected)) {
                    this.Close();
                    return;
                }
                MessageBox.Show(curLang == MainForm.InterfaceLanguage.RU ? "Не могу сохранить эту записку" : "Can't save this note");
                return;
            }
            MessageBox.Show(curLang == MainForm.InterfaceLanguage.RU ? "Тема не должна быть пустой" : "Theme must not be empty");
        }

        /// <summary>
        /// Cancel is the only path here that sets DialogResult explicitly.
        /// </summary>
        private void miCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Shows the category picker modally over the parent's category list; only an OK result
        /// changes Category, and with it the title.
        /// </summary>
        private void miChangeCat_Click(object sender, EventArgs e) {
            SelectCatForm selectForm = new SelectCatForm(parental, parental.CategoriesList, curLang, this.Font);
            if (selectForm.ShowDialog() == DialogResult.OK) {
                Category = selectForm.SelectedCategory;
            }
            selectForm.Close();
            selectForm.Dispose();
        }

        /// <summary>
        /// Flips the flag and the menu check together; the toolbar icon is refreshed by
        /// toolBar_ButtonClick after this call.
        /// </summary>
        private void miProtectedNote_Click(object sender, EventArgs e) {
            miProtectedNote.Checked = isProtected = !isProtected;
            if (isSensible) {
                if (isProtected) {
                    tbProtect.ToolTipText = curLang == MainForm.InterfaceLanguage.RU ? "Снять защиту" : "Remove protection";
                    return;
                }
                tbProtect.ToolTipText = curLang == MainForm.InterfaceLanguage.RU ? "Защитить" : "Protect";
            }
        }

        private void themeTextBox_KeyUp(object sender, KeyEventArgs e) {
            if (wasPressed) {
                // Keys.Enter and Keys.Return are the same value; either one, or Down, moves focus
                // from the theme to the body.
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return) {
                    fullTextBox.Focus();
                }
                wasPressed = false;
            }
        }

        /// <summary>
        /// A keyboard that appears while the body lacks focus is ignored; hiding the keyboard
        /// always restores initialRect.
        /// </summary>
        private void inpPanel_EnabledChanged(object sender, EventArgs e) {
            if (!fullTextBox.Focused && inpPanel.Enabled) {
                return;
            }
            try {
                if (inpPanel.Enabled) {
                    // The body is moved to the top over the labels and theme box, with a height of
                    // the form height minus the keyboard height.
                    fullTextBox.Top = 0;
                    fullTextBox.Height = this.Height - inpPanel.Bounds.Height;
                } else {
                    fullTextBox.Bounds = initialRect;
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Routes each button to its menu handler; clicks on separators match no branch and do
        /// nothing.
        /// </summary>
        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
            if (e.Button == tbCancel) {
                miCancel_Click(sender, e);
                return;
            }
            if (e.Button == tbChCat) {
                miChangeCat_Click(sender, e);
                return;
            }
            if (e.Button == tbProtect) {
                miProtectedNote_Click(sender, e);
                // Icon 2 shows a protected note and 4 an unprotected one, read from the check
                // state just toggled.
                tbProtect.ImageIndex = miProtectedNote.Checked ? 2 : 4;
                return;
            }
            if (e.Button == tbSave) {
                miSaveItem_Click(sender, e);
            }
        }

        private void themeTextBox_KeyDown(object sender, KeyEventArgs e) {
            wasPressed = true;
        }

        private void themeTextBox_KeyPress(object sender, KeyPressEventArgs e) {
            wasPressed = true;
        }

        /// <summary>
        /// Copies only from the focused box, and only when it has a selection; the theme box is
        /// tried first.
        /// </summary>
        private void miCopy_Click(object sender, EventArgs e) {
            if (themeTextBox.Focused && themeTextBox.SelectedText.Length > 0) {
                Clipboard.SetDataObject(themeTextBox.SelectedText);
                return;
            }
            if (fullTextBox.Focused && fullTextBox.SelectedText.Length > 0) {
                Clipboard.SetDataObject(fullTextBox.SelectedText);
            }
        }

        /// <summary>
        /// The clipboard text is inserted after the selection without replacing it: "abc" with "b"
        /// selected and "X" pasted becomes "abXc".
        /// </summary>
        private void miPaste_Click(object sender, EventArgs e) {
            string clipText = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
            if (themeTextBox.Focused) {
                themeTextBox.Text = themeTextBox.Text.Insert(themeTextBox.SelectionStart + themeTextBox.SelectionLength, clipText);
                return;
            }
            if (fullTextBox.Focused) {
                fullTextBox.Text = fullTextBox.Text.Insert(fullTextBox.SelectionStart + fullTextBox.SelectionLength, clipText);
            }
        }

        /// <summary>
        /// Only the body is scanned, even when the theme box has focus; a match counts when the
        /// caret index lies from its start up to, but not including, its end.
        /// </summary>
        private void contextMenu_Popup(object sender, EventArgs e) {
            bool hasPhone = false;
            hasUrl = false;
            foreach (Match urlMatch in Regex.Matches(fullTextBox.Text, urlMask)) {
                if (fullTextBox.SelectionStart >= urlMatch.Index && fullTextBox.SelectionStart < urlMatch.Index + urlMatch.Value.Length) {
                    hasUrl = true;
                }
            }
            foreach (Match phoneMatch in Regex.Matches(fullTextBox.Text, phoneMask)) {
                if (fullTextBox.SelectionStart >= phoneMatch.Index && fullTextBox.SelectionStart < phoneMatch.Index + phoneMatch.Value.Length) {
                    hasPhone = true;
                }
            }
            miTryToCall.Enabled = miSendSMSToNumber.Enabled = hasPhone;
            string clipText = string.Empty;
            try {
                // A failed clipboard read leaves clipText empty, so Paste is disabled.
                clipText = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
            } catch (Exception) {
            }
            miPaste.Enabled = clipText.Length > 0;
            miOpenUrl.Enabled = hasUrl;
            // && binds tighter than ||, so Copy and Delete need either box to be both focused and
            // holding a selection.
            miCopy.Enabled = miDelete.Enabled = fullTextBox.Focused && fullTextBox.SelectionLength > 0 || themeTextBox.Focused && themeTextBox.SelectionLength > 0;
        }

        /// <summary>
        /// Rebuilds the text without the selection and puts the caret where the selection began:
        /// "hello" with start 1 and length 3 becomes "ho", caret at 1.
        /// </summary>
        private void miDelete_Click(object sender, EventArgs e) {
            if (themeTextBox.Focused) {
                int themeStart = themeTextBox.SelectionStart;
                themeTextBox.Text = themeTextBox.Text.Substring(0, themeTextBox.SelectionStart) + themeTextBox.Text.Substring(themeTextBox.SelectionStart + themeTextBox.SelectionLength, themeTextBox.Text.Length - themeTextBox.SelectionStart - themeTextBox.SelectionLength);
                themeTextBox.Select(themeStart, 0);
                return;
            }
            if (fullTextBox.Focused) {
                int textStart = fullTextBox.SelectionStart;
                fullTextBox.Text = fullTextBox.Text.Substring(0, fullTextBox.SelectionStart) + fullTextBox.Text.Substring(fullTextBox.SelectionStart + fullTextBox.SelectionLength, fullTextBox.Text.Length - fullTextBox.SelectionStart - fullTextBox.SelectionLength);
                fullTextBox.Select(textStart, 0);
            }
        }

        private void miSelAll_Click(object sender, EventArgs e) {
            if (themeTextBox.Focused) {
                themeTextBox.SelectAll();
                return;
            }
            if (fullTextBox.Focused) {
                fullTextBox.SelectAll();
            }
        }

        /// <summary>
        /// Returns the first match in the body that holds tBox's caret, or string.Empty when none
        /// does; it always scans fullTextBox.Text, and every caller passes fullTextBox.
        /// </summary>
        private string GetWord(TextBox tBox, string mask) {
            foreach (Match match in Regex.Matches(fullTextBox.Text, mask)) {
                if (tBox.SelectionStart >= match.Index && tBox.SelectionStart < match.Index + match.Value.Length) {
                    return match.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Dials the matched text as written, punctuation included; a failed call is ignored.
        /// </summary>
        private void miTryToCall_Click(object sender, EventArgs e) {
            string number = GetWord(fullTextBox, phoneMask);
            try {
                OpenNETCF.Phone.Phone.MakeCall(number);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Opens the SMS compose form for the number under the caret; if the recipient cannot be
        /// added, the form still opens without one.
        /// </summary>
        private void miSendSMS_Click(object sender, EventArgs e) {
            string number = GetWord(fullTextBox, phoneMask);
            Microsoft.WindowsMobile.PocketOutlook.SmsMessage message = new Microsoft.WindowsMobile.PocketOutlook.SmsMessage();
            try {
                message.To.Add(new Microsoft.WindowsMobile.PocketOutlook.Recipient(number));
            } catch (Exception) {
            }
            try {
                Microsoft.WindowsMobile.PocketOutlook.MessagingApplication.DisplayComposeForm(message);
            } catch (Exception) {
            }
        }

        private void miSendAsSMS_Click(object sender, EventArgs e) {
            string number = GetWord(fullTextBox, phoneMask);
            Microsoft.WindowsMobile.PocketOutlook.SmsMessage message = new Microsoft.WindowsMobile.PocketOutlook.SmsMessage();
            try {
                message.To.Add(new Microsoft.WindowsMobile.PocketOutlook.Recipient(number));
            } catch (Exception) {
            }
            try {
                // The body is the theme, a dashed separator line, then the note text, all
                // untrimmed.
                message.Body = themeTextBox.Text + "\n-------\n" + fullTextBox.Text;
                Microsoft.WindowsMobile.PocketOutlook.MessagingApplication.DisplayComposeForm(message);
            } catch (Exception) {
            }
        }

        private void startHttp(string uri) {
            // The matched text is passed as the file to start, with no arguments; under Mono, whose
            // shell execute does not reach the desktop's opener, to xdg-open. A failure is ignored
            // without a message.
            ProcessStartInfo startInfo = Environment.OSVersion.Platform == PlatformID.Unix ?
                new ProcessStartInfo("xdg-open", "\"" + uri + "\"") : new ProcessStartInfo(uri, "");
            try {
                Process.Start(startInfo);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Enabled only when contextMenu_Popup found a URL at the caret, so GetWord finds the same
        /// match here.
        /// </summary>
        private void miOpenUrl_Click(object sender, EventArgs e) {
            startHttp(GetWord(fullTextBox, urlMask));
        }
    }
}
