using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MobiNote.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Body holds a phone number on its first line and a URL on its second. Caret positions
        /// found with IndexOf therefore land inside one or the other.
        /// </summary>
        const string Body = "Ann +7 (123) 456-78-90\nlist http://example.org/list/items";

        /// <summary>Opens a new note with this theme and text, and runs the steps in the editor.</summary>
        static void InEditor(string theme, Action<NewItemForm> steps)
        {
            Ui.Fresh("lastCat", "Work");
            MainForm form = Ui.Start();
            // The editor handler runs the caller's steps between filling the boxes and cancelling,
            // so each steps delegate sees Body in fullTextBox.
            using (new Dialogs().Then<NewItemForm>(f =>
            {
                Ui.Type(f, "themeTextBox", theme);
                Ui.Type(f, "fullTextBox", Body);
                steps(f);
                Ui.Tool(f, "tbCancel");
            }))
                Ui.Tool(form, "tbAdd");
            Ui.Stop(form);
        }

        /// <summary>Puts the caret in the box and opens the context menu; returns the enabled items.</summary>
        static string Popup(NewItemForm f, string box, int caret, int length = 0)
        {
            TextBox textBox = Ui.Get<TextBox>(f, box);
            textBox.Focus();
            textBox.Select(caret, length);
            // OnPopup is invoked directly, as opening the menu would, so the enabled states read
            // next are those set for this caret and selection.
            Ui.Call(Ui.Get<ContextMenu>(f, "contextMenu"), "OnPopup", EventArgs.Empty);
            string enabled = "";
            // These six items are always sampled in this fixed order, so the returned string can
            // be compared as a whole.
            foreach (string item in new[] { "miCopy", "miPaste", "miDelete", "miTryToCall", "miSendSMSToNumber", "miOpenUrl" })
                if (Ui.Get<MenuItem>(f, item).Enabled)
                    enabled += item + " ";
            return enabled.Trim();
        }

        static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString().Trim();
        }

        [Fact]
        public void ContextMenu_EnablesCallAndSmsOnAPhoneNumber_AndOpenUrlOnALink()
        {
            Ui.Run(() => InEditor("theme", f =>
            {
                Clipboard.SetDataObject("clip");
                // A caret inside the number enables call and SMS, and one inside the link enables
                // open URL. Copy and delete need a selection. Paste stays enabled throughout
                // because the clipboard holds text.
                Assert.Equal("miPaste miTryToCall miSendSMSToNumber", Popup(f, "fullTextBox", Body.IndexOf("456")));
                Assert.Equal("miPaste miOpenUrl", Popup(f, "fullTextBox", Body.IndexOf("list/")));
                Assert.Equal("miCopy miPaste miDelete", Popup(f, "fullTextBox", 0, 3));
                Assert.Equal("miCopy miPaste miDelete", Popup(f, "themeTextBox", 0, 2));
            }));
        }

        [Fact]
        public void ContextMenu_CopiesPastesDeletesAndSelectsAllInTheFocusedBox()
        {
            Ui.Run(() => InEditor("hello world", f =>
            {
                TextBox theme = Ui.Get<TextBox>(f, "themeTextBox");
                Popup(f, "themeTextBox", 0, 5);
                Ui.Click(f, "miCopy");
                Assert.Equal("hello", Clipboard.GetDataObject().GetData(DataFormats.Text));
                Ui.Click(f, "miDelete");
                Assert.Equal(" world", theme.Text);
                // After the delete the caret sits at 0 with nothing selected, so the paste that
                // follows restores the text at the start.
                Assert.Equal(0, theme.SelectionStart);
                Assert.Equal(0, theme.SelectionLength);
                Ui.Click(f, "miPaste");
                Assert.Equal("hello world", theme.Text);
                Ui.Click(f, "miSelAll");
                // Select all acts on the focused theme box, all 11 characters of "hello world",
                // and leaves the text box untouched.
                Assert.Equal(11, theme.SelectionLength);
                Assert.Equal(Body, Ui.Get<TextBox>(f, "fullTextBox").Text);
            }));
        }

        [Fact]
        public void CallAndSms_HandTheNumberOn_AndSendAsSmsTheThemeAndText()
        {
            Ui.Run(() => InEditor("Ann", f =>
            {
                Popup(f, "fullTextBox", Body.IndexOf("123"));
                Assert.Equal("Call +7 (123) 456-78-90", Output(() => Ui.Click(f, "miTryToCall")));
                // Sending to a number carries no body, and Output trims, so the line ends at the
                // colon. SendAsSMS sends the theme, a dashed line and the full text, with line
                // breaks written as \n.
                Assert.Equal("SMS to +7 (123) 456-78-90:", Output(() => Ui.Click(f, "miSendSMSToNumber")));
                Assert.Equal("SMS to +7 (123) 456-78-90: Ann\\n-------\\n" + Body.Replace("\n", "\\n"), Output(() => Ui.Click(f, "miSendAsSMS")));
            }));
        }

        [Fact]
        public void OpenUrl_HandsTheLinkToTheSystemsOpener()
        {
            string folder = Path.Combine(Path.GetTempPath(), "opener" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string opened = Path.Combine(folder, "opened");
            // The script writes its arguments to the file named opened. chmod makes it executable,
            // and prefixing PATH lets it be found before any system opener.
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$@\" > " + opened + "\n");
            Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                Ui.Run(() => InEditor("links", f =>
                {
                    Popup(f, "fullTextBox", Body.IndexOf("example"));
                    Ui.Click(f, "miOpenUrl");
                }));
                // The opener runs as a separate process, so the test polls up to 50 times at 100
                // ms each, about five seconds, for the file to appear.
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal("http://example.org/list/items", File.ReadAllText(opened).Trim());
            }
            finally
            {
                // PATH is restored and the folder deleted even when an assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }
    }
}
