/*
 * Checks settings that are kept across restarts: the interface language, the list font and the
 * first column width, plus the About message. Each settings test stops the window and starts a new
 * one to see what was restored, and it also compares the stored setting values directly.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace MobiNote.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void Russian_SwitchesMenusTipsAndDialogs_AndIsKept()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("lastCat", "Work");
                MainForm form = Ui.Start();
                // The switch applies at once without a restart. The menu, the toolbar tips, and
                // the editor's tips and message all change, as checked below.
                Ui.Click(form, "miRuLang");
                Assert.Equal("Меню", Ui.Get<MenuItem>(form, "miRoot").Text);
                Assert.Equal("Добавить записку...", Ui.Get<ToolBarButton>(form, "tbAdd").ToolTipText);
                Assert.Equal("RU", Ui.Setting("language"));
                using (Dialogs dialogs = new Dialogs()
                    .Then<NewItemForm>(f =>
                    {
                        Assert.Equal("Сохранить", Ui.Get<ToolBarButton>(f, "tbSave").ToolTipText);
                        Ui.Tool(f, "tbSave");
                    })
                    .Answer()
                    .Then<NewItemForm>(f => Ui.Tool(f, "tbCancel")))
                {
                    Ui.Tool(form, "tbAdd");
                    Assert.Equal(new[] { "Тема не должна быть пустой" }, dialogs.Messages);
                }
                Ui.Stop(form);

                // The new window starts in Russian from the stored setting, and switching back to
                // English changes the tips again and writes EN.
                form = Ui.Start();
                Assert.True(Ui.Get<MenuItem>(form, "miRuLang").Checked);
                Assert.Equal("Корзина Категории", Ui.Get<ToolBarButton>(form, "tbRecBin").ToolTipText);
                Ui.Click(form, "miEnLang");
                Assert.Equal("Category's Trash", Ui.Get<ToolBarButton>(form, "tbRecBin").ToolTipText);
                Assert.Equal("EN", Ui.Setting("language"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void Font_IsAppliedToTheListAndDialogs_AndRestoredAtTheNextStart()
        {
            Ui.Run(() =>
            {
                Ui.Fresh();
                MainForm form = Ui.Start();
                string name = Ui.Get<DataGrid>(form, "dataGrid").Font.Name;
                using (new Dialogs().Then<FontDialog>(f =>
                {
                    // The test expects style index 3 to give Bold with Italic at size 13, keeping
                    // the grid's face name.
                    Ui.Get<ComboBox>(f, "cbFontSize").Text = "13";
                    Ui.Get<ComboBox>(f, "cbStyle").SelectedIndex = 3;
                    Ui.Click(f, "miSelectFont");
                }))
                    Ui.Click(form, "miChangeFont");
                Font font = Ui.Get<DataGrid>(form, "dataGrid").Font;
                Assert.Equal(13f, font.Size);
                Assert.Equal(FontStyle.Bold | FontStyle.Italic, font.Style);
                Ui.Stop(form);

                form = Ui.Start();
                font = Ui.Get<DataGrid>(form, "dataGrid").Font;
                // After restart the face, size and style come back together, and the category
                // picker is expected to use the same font.
                Assert.Equal(name + " 13 Bold, Italic", font.Name + " " + font.Size + " " + font.Style);
                using (new Dialogs().Then<SelectCatForm>(f =>
                {
                    Assert.Equal(font, Ui.Get<TreeView>(f, "catsTreeView").Font);
                    Ui.Tool(f, "tbCancel");
                }))
                    Ui.Tool(form, "tbChangeCat");
                Ui.Stop(form);
            });
        }

        [Fact]
        public void About_ShowsVersionAuthorAndDate()
        {
            Ui.Run(() =>
            {
                Ui.Fresh();
                MainForm form = Ui.Start();
                // The About message is the only dialog, answered once, and its text is checked for
                // the version, author and date.
                using (Dialogs dialogs = new Dialogs().Answer())
                {
                    Ui.Click(form, "miAbout");
                    Assert.Contains("Version: 2.2", dialogs.Messages[0]);
                    Assert.Contains("Author: EvbeBex", dialogs.Messages[0]);
                    Assert.Contains("16 Jul 2011", dialogs.Messages[0]);
                }
                Ui.Stop(form);
            });
        }

        [Fact]
        public void Exit_ClosesTheWindow_AndKeepsTheColumnWidths()
        {
            Ui.Run(() =>
            {
                Ui.Fresh();
                MainForm form = Ui.Start();
                // The width is set directly on the first column style. Exit then stores it as
                // FirstColWidth and leaves the form not visible.
                Ui.Get<DataGrid>(form, "dataGrid").TableStyles[0].GridColumnStyles[0].Width = 77;
                Ui.Click(form, "miExit");
                Assert.Equal("77", Ui.Setting("FirstColWidth").ToString());
                Assert.False(form.Visible);
                // The hidden form is disposed here before the next start, which reads the width
                // back.
                form.Dispose();

                form = Ui.Start();
                Assert.Equal(77, Ui.Get<DataGrid>(form, "dataGrid").TableStyles[0].GridColumnStyles[0].Width);
                Ui.Stop(form);
            });
        }
    }
}
