/*
 * Builds a notes table in an older shape, with no dead or pwd column and no catTable, then starts
 * the main window and checks that only the remembered category's notes are listed and that the
 * schema was upgraded.
 */
using System.Data;
using Xunit;

namespace MobiNote.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_UpgradesTheDatabaseAndListsTheLastCategorysNotes()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("lastCat", "Work");
                Ui.Query("create table notesTable (id integer primary key autoincrement, date, theme text, fulltext text, category);" +
                    "insert into notesTable (date, theme, category) values ('2011-07-16', 'plan', 'Work'), ('2011-07-16', 'milk', 'Home')");

                MainForm form = Ui.Start();
                DataTable table = Ui.Get<DataTable>(form, "table");
                Assert.Equal("MN [Work]", form.Text);
                Assert.Single(table.Rows);
                Assert.Equal("plan", table.Rows[0][0]);
                Assert.False(Ui.Get<System.Windows.Forms.MenuItem>(form, "miRoot").MenuItems.Contains(Ui.Get<System.Windows.Forms.MenuItem>(form, "miClose")));
                Ui.Stop(form);

                // Only works if start added the dead and pwd columns; both old rows stay null
                // there.
                Assert.Equal(2L, Ui.Query("select count(*) from notesTable where dead is null and pwd is null"));
                Assert.Equal(0L, Ui.Query("select count(*) from catTable"));
            });
        }
    }
}
