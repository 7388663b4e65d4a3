/*
 * Asks for a password in one of two modes and hands the result to the owning MainForm. In getPass
 * mode the typed text is hashed by the parent's MD5Hash and compared with the hash given to the
 * constructor. A match closes the form with DialogResult.OK and clears the parent's
 * isNeedPassword, while running out of tries or pressing Cancel ends the whole process. In setPass
 * mode the new hash goes to the parent's writePasswdHash, and Cancel calls its cancelPassword
 * instead. Enter in the text box acts like the OK menu item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobiNote
{
    public class PasswordForm : System.Windows.Forms.Form
    {
        #region variable declerations
        MainForm parental;
        /// <summary>
        /// Attempts allowed in getPass mode; with tryCount starting at 1, the third wrong entry
        /// exits the program.
        /// </summary>
        private int NUMBER_OF_TRIES = 3;
        private string existingHash;
        private int tryCount = 1;
        private MainForm.InterfaceLanguage curLang;
        private FormMode curMode;
        /// <summary>
        /// Set on key-down in the text box and cleared on every key-up, so only a key whose press
        /// began in the box can submit.
        /// </summary>
        private bool wasPressed;
        
        #endregion

        #region public consts
        public enum FormMode
        {
            getPass, setPass
        };
        #endregion

        #region Form initialization and dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            mainMenu = new System.Windows.Forms.MainMenu();
            miOK = new System.Windows.Forms.MenuItem();
            miCancel = new System.Windows.Forms.MenuItem();
            passwordLabel = new System.Windows.Forms.Label();
            passwordTextBox = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // mainMenu
            // 
            mainMenu.MenuItems.Add(miOK);
            mainMenu.MenuItems.Add(miCancel);
            // 
            // miOK
            // 
            miOK.Text = "OK";
            miOK.Click += new System.EventHandler(this.miOK_Click);
            // 
            // miCancel
            // 
            miCancel.Text = "Cancel";
            miCancel.Click += new System.EventHandler(this.miCancel_Click);
            // 
            // passwordLabel
            // 
            passwordLabel.Location = new System.Drawing.Point(0, 0);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new System.Drawing.Size(240, 30);
            passwordLabel.Text = "Enter password:";
            // 
            // passwordTextBox
            // 
            passwordTextBox.Anchor =
                ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right);
            passwordTextBox.Location = new System.Drawing.Point(3, 33);
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.PasswordChar = '*';
            passwordTextBox.Size = new System.Drawing.Size(234, 21);
            passwordTextBox.TabIndex = 1;
            passwordTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.passwordTextBox_KeyDown);
            passwordTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.passwordTextBox_KeyUp);
            // 
            // PasswordForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(240, 266);
            
            Controls.Add(passwordTextBox);
            Controls.Add(passwordLabel);
            Menu = mainMenu;
            Name = "PasswordForm";
            Text = "Password";
            ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.MenuItem miOK;
        private System.Windows.Forms.MenuItem miCancel;

        #endregion

        #region constructor
        public PasswordForm(MainForm parent, string oldHash, FormMode mode, MainForm.InterfaceLanguage newLang)
        {
            InitializeComponent();
            curLang = newLang;
            curMode = mode;
            miCancel.Text = (curLang == MainForm.InterfaceLanguage.RU) ?
                            "Отмена" : "Cancel";
            if (curMode == FormMode.setPass)
            {
                this.Text = (curLang == MainForm.InterfaceLanguage.RU) ?
                            "Новый пароль" : "New password";
                // A new password is shown as typed rather than masked.
                passwordTextBox.PasswordChar = '\0';
            }
            else
            {
                this.Text = (curLang == MainForm.InterfaceLanguage.RU) ?
                            "Пароль" : "Password";
            }

            passwordLabel.Text = (curLang == MainForm.InterfaceLanguage.RU) ?
                        "Введите пароль" : "Enter password";

            parental = parent;
            existingHash = oldHash;
        }

        #endregion

        #region event handlers
        private void miCancel_Click(object sender, EventArgs e)
        {
            // Declining to unlock quits the application outright instead of returning to the
            // caller.
            if (curMode == FormMode.getPass)
            {
                Environment.Exit(0);
            }
            else
            {
                parental.cancelPassword();
                this.Close();
            }
        }

        private void miOK_Click(object sender, EventArgs e)
        {
            // Empty input is rejected with a message and does not use up an attempt.
            if (passwordTextBox.Text.Length > 0)
            {
                string hash = parental.MD5Hash(passwordTextBox.Text);
                if (curMode == FormMode.getPass)
                {
                    // Trace with 3 tries: wrong entries at tryCount 1 and 2 show an error and
                    // advance the count; at 3 the test fails unless the hash matches, so a third
                    // wrong entry exits.
                    if (tryCount < NUMBER_OF_TRIES || existingHash == hash)
                    {
                        if (existingHash == hash)
                        {
                            DialogResult = DialogResult.OK;
                            parental.isNeedPassword = false;
                            Close();
                        }
                        else
                        {
                            MessageBox.Show((curLang == MainForm.InterfaceLanguage.RU) ?
                                            "Неверный пароль" : "Wrong password");
                        }
                        // The box is emptied after each attempt so the next one starts blank.
                        passwordTextBox.Text = "";
                        tryCount++;
                    }
                    else
                    {
                        MessageBox.Show((curLang == MainForm.InterfaceLanguage.RU) ?
                                        "Выходим из программы" : "Exit programm");
                        Environment.Exit(0);
                    }
                }
                else
                {
                    parental.writePasswdHash(hash);
                    Close();
                }
            }
            else
            {
                MessageBox.Show((curLang == MainForm.InterfaceLanguage.RU) ?
                                "Не указан пароль" : "Empty password not allowed");
            }
        }

        private void passwordTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter and Return both submit, but only when the key-down was also seen here.
            if (wasPressed)
            {

                if ((e.KeyCode == System.Windows.Forms.Keys.Return) || (e.KeyCode == System.Windows.Forms.Keys.Enter))
                {
                    miOK_Click(sender, e);
                }
            }
            wasPressed = false;
        }

        private void passwordTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            wasPressed = true;
        } 
        #endregion
    }
}
