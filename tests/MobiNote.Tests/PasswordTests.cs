/*
 * Covers the password settings and prompts: turning protection on with a new password, cancelling
 * it, changing the password, the start-up prompt with retries, the lock after the window has been
 * away, and opening a protected note. The password is kept as a lowercase hex MD5 hash in the
 * existingHash setting, and needPassword holds Y while protection is on. Re-entry of the current
 * password goes through a masked InputBox. A new password and the start-up prompt go through
 * PasswordForm.
 */
using System.Windows.Forms;
using Xunit;

namespace MobiNote.Tests
{
    public class PasswordTests
    {
        const string AbcHash = "900150983cd24fb0d6963f7d28e17f72";
        const string CyrillicHash = "e242f36f4f95f12966da8fa2efd59992";    // "пароль" in UTF-8

        [Fact]
        public void NewPassword_IsStoredAsItsMD5Hash_AndTurnsProtectionOn()
        {
            Ui.Run(() =>
            {
                Ui.Fresh();
                MainForm form = Ui.Start();
                // OK in the new-password form both stores the hash of abc and checks the menu
                // item.
                using (new Dialogs().Then<PasswordForm>(f => { Ui.Type(f, "passwordTextBox", "abc"); Ui.Click(f, "miOK"); }))
                    Ui.Click(form, "miNeedPassword");
                Assert.True(Ui.Get<MenuItem>(form, "miNeedPassword").Checked);
                Assert.Equal(AbcHash, Ui.Setting("existingHash"));
                Assert.Equal("Y", Ui.Setting("needPassword"));
                Assert.Equal(AbcHash, form.MD5Hash("abc"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void CancellingTheNewPassword_LeavesProtectionOff()
        {
            Ui.Run(() =>
            {
                Ui.Fresh();
                MainForm form = Ui.Start();
                // Cancelling the new-password form writes neither setting and leaves the item
                // unchecked.
                using (new Dialogs().Then<PasswordForm>(f => Ui.Click(f, "miCancel")))
                    Ui.Click(form, "miNeedPassword");
                Assert.False(Ui.Get<MenuItem>(form, "miNeedPassword").Checked);
                Assert.Null(Ui.Setting("needPassword"));
                Assert.Null(Ui.Setting("existingHash"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void SettingANewPassword_WithProtectionOff_AsksForTheCurrentOneMasked()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("existingHash", AbcHash);
                MainForm form = Ui.Start();
                using (Dialogs dialogs = new Dialogs()
                    .Then<InputBox>(f =>
                    {
                        // With a hash stored and protection off, setting a new password still asks
                        // for the current one first. A wrong answer ends the action with no
                        // further form.
                        Assert.Equal('*', Ui.Get<TextBox>(f, "whatTextBox").PasswordChar);
                        Ui.Type(f, "whatTextBox", "wrong");
                        Ui.Click(f, "miOK");
                    }))
                {
                    Ui.Click(form, "miSetNewPassword");
                    Assert.Equal(0, dialogs.Pending);
                }
                using (new Dialogs()
                    .Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "abc"); Ui.Click(f, "miOK"); })
                    .Then<PasswordForm>(f => { Ui.Type(f, "passwordTextBox", "new"); Ui.Click(f, "miOK"); }))
                    Ui.Click(form, "miSetNewPassword");
                Assert.Equal(form.MD5Hash("new"), Ui.Setting("existingHash"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void WithAPasswordSet_TurningProtectionOnOrSettingANewOne_AsksForTheCurrentOneFirst()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("existingHash", AbcHash);
                MainForm form = Ui.Start();
                // With a hash stored, turning protection on asks for the current password, and
                // cancelling that prompt leaves protection off.
                using (Dialogs dialogs = new Dialogs().Then<InputBox>(f => Ui.Click(f, "miCancel")))
                {
                    Ui.Click(form, "miNeedPassword");
                    Assert.Equal(0, dialogs.Pending);
                }
                Assert.False(Ui.Get<MenuItem>(form, "miNeedPassword").Checked);
                Assert.Null(Ui.Setting("needPassword"));
                // The correct current password abc leads on to PasswordForm, and confirming there
                // turns protection on.
                using (new Dialogs()
                    .Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "abc"); Ui.Click(f, "miOK"); })
                    .Then<PasswordForm>(f => { Ui.Type(f, "passwordTextBox", "abc"); Ui.Click(f, "miOK"); }))
                    Ui.Click(form, "miNeedPassword");
                Assert.Equal("Y", Ui.Setting("needPassword"));
                using (Dialogs dialogs = new Dialogs().Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "wrong"); Ui.Click(f, "miOK"); }))
                {
                    // A wrong current password ends the action without a message and keeps the old
                    // hash.
                    Ui.Click(form, "miSetNewPassword");
                    Assert.Equal(0, dialogs.Pending);
                    Assert.Empty(dialogs.Messages);
                }
                Assert.Equal(AbcHash, Ui.Setting("existingHash"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void AtStart_AWrongPasswordOfOtherLettersIsRefused_AndTheRightOneOpensOnTheLastTry()
        {
            Ui.Run(() =>
            {
                // With protection on, start-up prompts before the window opens. Each wrong try
                // shows a message that Answer closes, and the third try, with the matching
                // password, opens the window.
                Ui.Fresh("needPassword", "Y", "existingHash", CyrillicHash, "lastCat", "Work");
                MainForm form;
                using (Dialogs dialogs = new Dialogs()
                    .Then<PasswordForm>(f => { Ui.Type(f, "passwordTextBox", "секрет"); Ui.Click(f, "miOK"); })
                    .Answer()
                    .Then<PasswordForm>(f => { Ui.Type(f, "passwordTextBox", "секрет"); Ui.Click(f, "miOK"); })
                    .Answer()
                    .Then<PasswordForm>(f => { Ui.Type(f, "passwordTextBox", "пароль"); Ui.Click(f, "miOK"); }))
                {
                    form = Ui.Start();
                    Assert.Equal(new[] { "Wrong password", "Wrong password" }, dialogs.Messages);
                }
                Assert.Equal("MN [Work]", form.Text);
                Assert.True(Ui.Get<MenuItem>(form, "miNeedPassword").Checked);
                Ui.Stop(form);
            });
        }

        [Fact]
        public void AfterFiveMinutesAway_ComingBackAsksForThePassword()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("needPassword", "Y", "existingHash", AbcHash);
                MainForm form;
                using (new Dialogs().Then<PasswordForm>(f => { Ui.Type(f, "passwordTextBox", "abc"); Ui.Click(f, "miOK"); }))
                    form = Ui.Start();
                Timer lockTimer = Ui.Get<Timer>(form, "lockTimer");
                // Deactivating starts lockTimer at 300000 ms, five minutes. The test raises the
                // tick directly rather than waiting for it.
                Ui.Call(form, "OnDeactivate", System.EventArgs.Empty);
                Assert.True(lockTimer.Enabled);
                Assert.Equal(5 * 60 * 1000, lockTimer.Interval);
                Ui.Call(lockTimer, "OnTick", System.EventArgs.Empty);
                using (Dialogs dialogs = new Dialogs().Then<PasswordForm>(f => { Ui.Type(f, "passwordTextBox", "abc"); Ui.Click(f, "miOK"); }))
                {
                    // After the tick, the next activation asks for the password again.
                    Ui.Call(form, "OnActivated", System.EventArgs.Empty);
                    Assert.Equal(0, dialogs.Pending);
                }
                using (Dialogs dialogs = new Dialogs())
                {
                    // A second activation with no new tick asks nothing. DoEvents lets any delayed
                    // prompt surface, and none is recorded.
                    Ui.Call(form, "OnActivated", System.EventArgs.Empty);
                    Application.DoEvents();
                    Assert.Empty(dialogs.Messages);
                }
                Ui.Stop(form);
            });
        }

        [Fact]
        public void AProtectedNote_DoesNotOpenWithAWrongPassword()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("existingHash", AbcHash, "lastCat", "Work");
                MainForm form = Ui.Start();
                // true saves the note protected. Opening it then asks for the current password in
                // a masked box, and a wrong one is refused with a message.
                form.saveNewItemAction("bank", "pin 1234", "Work", true);
                using (Dialogs dialogs = new Dialogs()
                    .Then<InputBox>(f =>
                    {
                        Assert.Equal('*', Ui.Get<TextBox>(f, "whatTextBox").PasswordChar);
                        Ui.Type(f, "whatTextBox", "abd");
                        Ui.Click(f, "miOK");
                    })
                    .Answer())
                {
                    Ui.Tool(form, "tbOpen");
                    Assert.Equal(new[] { "Wrong password" }, dialogs.Messages);
                }
                using (new Dialogs()
                    .Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "abc"); Ui.Click(f, "miOK"); })
                    .Then<NewItemForm>(f =>
                    {
                        Assert.Equal("pin 1234", Ui.Get<TextBox>(f, "fullTextBox").Text);
                        Ui.Tool(f, "tbCancel");
                    }))
                    Ui.Tool(form, "tbOpen");
                Ui.Stop(form);
            });
        }
    }
}
