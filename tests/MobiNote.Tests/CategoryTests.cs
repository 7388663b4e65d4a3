/*
 * Drives the main window and its category picker through scripted dialog sequences, then checks
 * the window title, the listed note themes and the stored last category. Each test builds a
 * Dialogs chain whose handlers are listed in the order the dialogs are expected to open. It
 * triggers a toolbar button or key inside the using block, then checks the recorded messages and
 * that no handler is left pending. Titles take the form "MN [category]", and the tests use that
 * title to tell which category is current.
 */
using System.Windows.Forms;
using Xunit;

namespace MobiNote.Tests
{
    public class CategoryTests
    {
        [Fact]
        public void NewNoteWithNoCategory_TakesTheCategoryMadeInThePicker()
        {
            Ui.Run(() =>
            {
                Ui.Fresh();
                MainForm form = Ui.Start();
                // The first six handlers serve tbAdd. Saving with no current category raises the
                // message that Answer closes, and the picker then makes a category Work and
                // selects it. The editor is then saved again. The last picker handler serves the
                // later tbChangeCat press.
                using (Dialogs dialogs = new Dialogs()
                    .Then<NewItemForm>(f => { Ui.Type(f, "themeTextBox", "plan"); Ui.Tool(f, "tbSave"); })
                    .Answer()
                    .Then<SelectCatForm>(f => Ui.Tool(f, "tbNewCat"))
                    .Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "Work"); Ui.Click(f, "miOK"); })
                    .Then<SelectCatForm>(f => Ui.Tool(f, "tbSelect"))
                    .Then<NewItemForm>(f => Ui.Tool(f, "tbSave"))
                    .Then<SelectCatForm>(f => Ui.Tool(f, "tbSelect")))
                {
                    Ui.Tool(form, "tbAdd");
                    Assert.Equal(new[] { "Select appropriate category first" }, dialogs.Messages);
                    Ui.Tool(form, "tbChangeCat");
                    // Pending at zero shows that every handler in the chain ran, so both presses
                    // opened exactly the dialogs expected.
                    Assert.Equal(0, dialogs.Pending);
                }
                Assert.Equal("MN [Work]", form.Text);
                Assert.Equal(new[] { "plan" }, Ui.Themes(form));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void CategoryClickedInThePicker_IsListedAndKept()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("lastCat", "Work");
                MainForm form = Ui.Start();
                form.AddCategory("Work");
                form.AddCategory("Home");
                form.saveNewItemAction("milk", "", "Home", false);
                using (Dialogs dialogs = new Dialogs().Then<SelectCatForm>(f =>
                {
                    // The picker is expected to open on the category the main window is showing,
                    // here Work.
                    TreeView tree = Ui.Get<TreeView>(f, "catsTreeView");
                    Assert.Equal("Work", tree.SelectedNode.Text);
                    // Nodes[0] is Home even though Work was added first, as the title check after
                    // selecting it confirms.
                    tree.SelectedNode = tree.Nodes[0];
                    Ui.Tool(f, "tbSelect");
                }))
                {
                    Ui.Tool(form, "tbChangeCat");
                }
                Assert.Equal("MN [Home]", form.Text);
                Assert.Equal(new[] { "milk" }, Ui.Themes(form));
                // The picked category is written back to the lastCat setting, so it is the one in
                // use at the next start.
                Assert.Equal("Home", Ui.Setting("lastCat"));
                Ui.Stop(form);
            });
        }
    
        [Fact]
        public void Picker_RefusesAnEmptyName_RenamesWithTheNotes_AndKeepsACategoryThatHoldsNotes()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("lastCat", "Work");
                MainForm form = Ui.Start();
                form.AddCategory("Work");
                form.saveNewItemAction("plan", "", "Work", false);
                // The chain runs as follows. A blank name of two spaces is refused with a message,
                // and then Home is made. Work, which holds the plan note, is renamed to Job.
                // Deleting Job is refused because it is not empty, and the final handler checks
                // the tree and deletes Home.
                using (Dialogs dialogs = new Dialogs()
                    .Then<SelectCatForm>(f => Ui.Tool(f, "tbNewCat"))
                    .Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "  "); Ui.Click(f, "miOK"); })
                    .Answer()
                    .Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "Home"); Ui.Click(f, "miOK"); })
                    .Then<SelectCatForm>(f =>
                    {
                        TreeView tree = Ui.Get<TreeView>(f, "catsTreeView");
                        // Nodes[1] is Work here, sorted after the new Home; renaming it carries
                        // the plan note to Job, as the later title and theme checks show.
                        tree.SelectedNode = tree.Nodes[1];
                        Ui.Tool(f, "tbRenameCat");
                    })
                    .Then<InputBox>(f => { Ui.Type(f, "whatTextBox", "Job"); Ui.Click(f, "miOK"); })
                    .Then<SelectCatForm>(f => Ui.Tool(f, "tbDelCat"))
                    .Answer()
                    .Then<SelectCatForm>(f =>
                    {
                        TreeView tree = Ui.Get<TreeView>(f, "catsTreeView");
                        Assert.Equal(new[] { "Home", "Job" }, new[] { tree.Nodes[0].Text, tree.Nodes[1].Text });
                        Assert.Equal("Job", tree.SelectedNode.Text);
                        tree.SelectedNode = tree.Nodes[0];
                        // Home holds no notes, so this delete goes through without a message and
                        // leaves a single node.
                        Ui.Tool(f, "tbDelCat");
                        Assert.Single(tree.Nodes);
                        Ui.Tool(f, "tbSelect");
                    }))
                {
                    Ui.Tool(form, "tbChangeCat");
                    Assert.Equal(new[] { "Empty value is not accepted", "Category is not empty. Can not be removed." }, dialogs.Messages);
                }
                Assert.Equal("MN [Job]", form.Text);
                Assert.Equal(new[] { "plan" }, Ui.Themes(form));
                Assert.Equal(new[] { "Job" }, form.CategoriesList.ToArray());
                Ui.Stop(form);
            });
        }

        [Fact]
        public void PickerKeys_StepWithWrapAround_AndEnterSelects_WithoutOpeningANoteOnItsRelease()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("lastCat", "A");
                MainForm form = Ui.Start();
                foreach (string category in new[] { "C", "A", "B" })
                    form.AddCategory(category);
                form.saveNewItemAction("note B", "", "B", false);
                using (Dialogs dialogs = new Dialogs().Then<SelectCatForm>(f =>
                {
                    TreeView tree = Ui.Get<TreeView>(f, "catsTreeView");
                    string path = tree.SelectedNode.Text;
                    // Starting on A in the order A, B, C, the keys act as follows. 2 moves up and
                    // 8 moves down, and both wrap. The trace is A, 2 to C, 8 to A, 8 to B, Up to
                    // A, Up wraps to C, Up to B, Down to C, Down wraps to A, and 8 to B.
                    foreach (Keys key in new[] { Keys.D2, Keys.D8, Keys.D8, Keys.Up, Keys.Up, Keys.Up, Keys.Down, Keys.Down, Keys.D8 })
                    {
                        Ui.Key(tree, key);
                        path += tree.SelectedNode.Text;
                    }
                    Assert.Equal("ACABACBCAB", path);
                    // Only the key-down of 5 is sent in the picker, which selects B. The matching
                    // key-up is then sent to the main grid, and the test expects that release not
                    // to open a note.
                    Ui.Key(tree, Keys.D5, up: false);
                }))
                {
                    Ui.Tool(form, "tbChangeCat");
                    Ui.Key(Ui.Get<DataGrid>(form, "dataGrid"), Keys.D5, down: false);
                    Assert.Empty(dialogs.Messages);
                }
                Assert.Equal("MN [B]", form.Text);
                Assert.Equal(new[] { "note B" }, Ui.Themes(form));
                Ui.Stop(form);
            });
        }

        [Fact]
        public void LeftAndRightOnTheFirstOrLastRow_StepToTheNeighbouringCategory()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("lastCat", "A");
                MainForm form = Ui.Start();
                foreach (string category in new[] { "A", "B", "C" })
                {
                    form.AddCategory(category);
                    form.saveNewItemAction("note " + category, "", category, false);
                }
                DataGrid grid = Ui.Get<DataGrid>(form, "dataGrid");
                // Each category holds one note, so its single row is both first and last. Right
                // therefore steps the category from A to B.
                Ui.Key(grid, Keys.Right);
                Assert.Equal("MN [B]", form.Text);
                Assert.Equal(new[] { "note B" }, Ui.Themes(form));
                // The titles fit 1 stepping back like Left and 3 stepping forward like Right, each
                // with wrap. From B, 1 goes to A and Left wraps to C; from C, 3 wraps to A.
                Ui.Key(grid, Keys.D1);
                Ui.Key(grid, Keys.Left);
                Assert.Equal("MN [C]", form.Text);
                Ui.Key(grid, Keys.D3);
                Assert.Equal("MN [A]", form.Text);
                Ui.Stop(form);
            });
        }
    }
}
