/*
 * Exercises note handling in the main window: adding, opening and editing, deleting to the trash,
 * the trash view, filtering by theme, notes without a category, and keyboard movement in the list.
 * StartInWork makes Work and Home and saves the given themes in Work with the text "text of" plus
 * the theme; the tests expect Work to be current. Results are read from the listed themes, the
 * window title and direct queries on notesTable. Its dead column holding x marks a note as being
 * in the trash.
 */
using System.Windows.Forms;
using Xunit;

namespace MobiNote.Tests
{
    public class NoteTests
    {
        static MainForm StartInWork(params string[] themes)
        {
            Ui.Fresh("lastCat", "Work");
            MainForm form = Ui.Start();
            form.AddCategory("Work");
            form.AddCategory("Home");
            foreach (string theme in themes)
                form.saveNewItemAction(theme, "text of " + theme, "Work", false);
            return form;
        }

        [Fact]
        public void AddNote_StoresThemeTextAndProtection_AndRefusesAnEmptyTheme()
        {
            Ui.Run(() =>
            {
                MainForm form = StartInWork();
                // The first save, with an empty theme, is refused with a message that Answer
                // closes. The second save gives " plan ", which is stored trimmed, and the note is
                // saved protected.
                using (Dialogs dialogs = new Dialogs()
                    .Then<NewItemForm>(f => Ui.Tool(f, "tbSave"))
                    .Answer()
                    .Then<NewItemForm>(f =>
                    {
                        Ui.Type(f, "themeTextBox", " plan ");
                        Ui.Type(f, "fullTextBox", "call Ann");
                        Ui.Tool(f, "tbProtect");
                        Ui.Tool(f, "tbSave");
                    }))
                {
                    Ui.Tool(form, "tbAdd");
                    Assert.Equal(new[] { "Theme must not be empty" }, dialogs.Messages);
                }
                Assert.Equal(new[] { "plan" }, Ui.Themes(form));
                // pwd holds x for the protected note, next to its text and the category that was
                // current.
                Assert.Equal("call Ann|Work|x", Ui.Query("select fulltext || '|' || category || '|' || pwd from notesTable"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void OpenWithEnter_EditsThemeTextAndCategory()
        {
            Ui.Run(() =>
            {
                MainForm form = StartInWork("plan");
                using (Dialogs dialogs = new Dialogs()
                    .Then<NewItemForm>(f =>
                    {
                        Assert.Equal("plan", Ui.Get<TextBox>(f, "themeTextBox").Text);
                        Assert.Equal("text of plan", Ui.Get<TextBox>(f, "fullTextBox").Text);
                        Ui.Type(f, "themeTextBox", "milk");
                        Ui.Type(f, "fullTextBox", "two bottles");
                        Ui.Tool(f, "tbChCat");
                    })
                    .Then<SelectCatForm>(f => { Ui.Get<TreeView>(f, "catsTreeView").SelectedNode = Ui.Get<TreeView>(f, "catsTreeView").Nodes[0]; Ui.Tool(f, "tbSelect"); })
                    .Then<NewItemForm>(f => Ui.Tool(f, "tbSave")))
                {
                    Ui.Key(Ui.Get<DataGrid>(form, "dataGrid"), Keys.Enter);
                    Assert.Equal(0, dialogs.Pending);
                }
                // The note left Work, so Work's list is empty, while its row now holds the new
                // theme, text and category Home.
                Assert.Empty(Ui.Themes(form));
                Assert.Equal("milk|two bottles|Home", Ui.Query("select theme || '|' || fulltext || '|' || category from notesTable"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void DoubleClickInTheThemeCell_Opens()
        {
            Ui.Run(() =>
            {
                MainForm form = StartInWork("plan");
                DataGrid grid = Ui.Get<DataGrid>(form, "dataGrid");
                // The theme column's cell TextBox is reached through the first table style, and
                // its double click is raised on it directly.
                TextBox cell = ((DataGridTextBoxColumn)grid.TableStyles[0].GridColumnStyles[0]).TextBox;
                using (Dialogs dialogs = new Dialogs().Then<NewItemForm>(f => Ui.Tool(f, "tbCancel")))
                {
                    Ui.Call(cell, "OnDoubleClick", System.EventArgs.Empty);
                    Assert.Equal(0, dialogs.Pending);
                }
                Ui.Stop(form);
            });
        }

        [Fact]
        public void Delete_AsksFirst_YesMovesTheNoteToTheTrash_AndAnEmptyListHasNothingToDelete()
        {
            Ui.Run(() =>
            {
                MainForm form = StartInWork("plan");
                // The first confirmation is answered No and the note stays. The second is answered
                // Yes and the note moves to the trash. The third press finds no row and asks
                // nothing, so only two messages are recorded.
                using (Dialogs dialogs = new Dialogs().Answer(DialogResult.No).Answer(DialogResult.Yes))
                {
                    Ui.Tool(form, "tbDel");
                    Assert.Equal(new[] { "plan" }, Ui.Themes(form));
                    Ui.Tool(form, "tbDel");
                    Ui.Tool(form, "tbDel");
                    Assert.Equal(new[] { "Remove 'plan'?", "Remove 'plan'?" }, dialogs.Messages);
                }
                Assert.Empty(Ui.Themes(form));
                Assert.Equal("x", Ui.Query("select dead from notesTable"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void Trash_ViewsRestoresRemovesClearsAndCloses()
        {
            Ui.Run(() =>
            {
                MainForm form = StartInWork("a", "b", "c");
                form.saveNewItemAction("home note", "", "Home", false);
                // All four notes, including the one in Home, are put in the trash at once.
                Ui.Query("update notesTable set dead='x'");
                Ui.Tool(form, "tbRecBin");
                // The trash view is per category. It lists Work's trashed notes only and removes
                // the main menu while shown.
                Assert.Equal("Trash [Work]", form.Text);
                Assert.Null(form.Menu);
                Assert.Equal(new[] { "a", "b", "c" }, Ui.Themes(form));
                // The view message and the clear confirmation are the only two dialogs, answered
                // OK and Yes. Starting from a, b, c: view shows a, restore returns a to the live
                // list, remove deletes b, and clear deletes c.
                using (Dialogs dialogs = new Dialogs().Answer().Answer(DialogResult.Yes))
                {
                    Ui.Tool(form, "tbView", "trashToolBar");
                    Ui.Tool(form, "tbRestore", "trashToolBar");
                    Assert.Equal(new[] { "b", "c" }, Ui.Themes(form));
                    Ui.Tool(form, "tbRemove", "trashToolBar");
                    Assert.Equal(new[] { "c" }, Ui.Themes(form));
                    Ui.Tool(form, "tbClear", "trashToolBar");
                    Assert.Empty(Ui.Themes(form));
                    Assert.Equal(new[] { "Theme:\ta\nText:\ttext of a", "Clear trash?" }, dialogs.Messages);
                }
                // Two rows remain: the restored a, and the Home note, which clearing Work's trash
                // left untouched.
                Assert.Equal(2L, Ui.Query("select count(*) from notesTable"));
                Assert.Equal(1L, Ui.Query("select count(*) from notesTable where category='Home' and dead='x'"));
                Ui.Tool(form, "tbExitTrash", "trashToolBar");
                Assert.Equal("MN [Work]", form.Text);
                Assert.NotNull(form.Menu);
                Assert.Equal(new[] { "a" }, Ui.Themes(form));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void FilterByTheme_ListsTheMatches_AndResetListsAll()
        {
            Ui.Run(() =>
            {
                MainForm form = StartInWork("buy milk", "call Ann", "buy bread");
                using (new Dialogs().Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "buy"); Ui.Click(f, "miOK"); }))
                    Ui.Click(form, "miSearch");
                // Only the two themes containing buy are listed, and call Ann is hidden until the
                // reset lists all three again.
                Assert.Equal(new[] { "buy bread", "buy milk" }, Ui.Themes(form));
                Ui.Click(form, "miResetFilter");
                Assert.Equal(3, Ui.Themes(form).Length);
                Ui.Stop(form);
            });
        }

        [Fact]
        public void NotesWithoutCategory_AreListed_AndClearAllEmptiesTheirTrashOnly()
        {
            Ui.Run(() =>
            {
                MainForm form = StartInWork("plan");
                // The raw inserts leave category null. One loose note is live, one is trashed with
                // no category, and one is trashed in Work.
                Ui.Query("insert into notesTable (date, theme) values ('2011-07-16', 'loose')");
                Ui.Query("insert into notesTable (date, theme, category, dead) values ('2011-07-16', 'loose bin', null, 'x'), ('2011-07-16', 'work bin', 'Work', 'x')");
                Ui.Click(form, "miWithoutCategory");
                Assert.Equal(new[] { "loose" }, Ui.Themes(form));
                // With no current category the title carries no bracketed name.
                Assert.Equal("MN", form.Text);
                Ui.Tool(form, "tbRecBin");
                Assert.Equal(new[] { "loose bin" }, Ui.Themes(form));
                using (new Dialogs().Answer(DialogResult.Yes))
                    Ui.Tool(form, "tbClear", "trashToolBar");
                Assert.Empty(Ui.Themes(form));
                // Clearing the trash of notes without a category removed only loose bin, and work
                // bin stays in Work's trash.
                Assert.Equal("work bin", Ui.Query("select group_concat(theme) from notesTable where dead='x'"));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void ListKeys_StepWithWrapAround_AndFiveOpens()
        {
            Ui.Run(() =>
            {
                MainForm form = StartInWork("a", "b", "c");
                DataGrid grid = Ui.Get<DataGrid>(form, "dataGrid");
                string rows = "" + grid.CurrentRowIndex;
                // In a list of three rows, 2 and Up move up and 8 and Down move down, each
                // wrapping. From row 0 the trace is 2 to 2, 8 to 0, 8 to 1, Down to 2, Down wraps
                // to 0, Down to 1, Up to 0, and Up wraps to 2.
                foreach (Keys key in new[] { Keys.D2, Keys.D8, Keys.D8, Keys.Down, Keys.Down, Keys.Down, Keys.Up, Keys.Up })
                {
                    Ui.Key(grid, key);
                    rows += grid.CurrentRowIndex;
                }
                Assert.Equal("020120102", rows);
                // Up and Down wrap within the list and leave the category unchanged.
                Assert.Equal("MN [Work]", form.Text);
                using (Dialogs dialogs = new Dialogs().Then<NewItemForm>(f =>
                {
                    Assert.Equal("a", Ui.Get<TextBox>(f, "themeTextBox").Text);
                    Ui.Tool(f, "tbCancel");
                }))
                {
                    // The walk ends on row 2, and the test expects the editor opened by 5 there to
                    // show theme a, the first note saved.
                    Ui.Key(grid, Keys.D5);
                    Assert.Equal(0, dialogs.Pending);
                }
                Ui.Stop(form);
            });
        }
    }
}
