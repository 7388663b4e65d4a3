/*
 * Adds three notes, sorts them by theme ascending through the menus, then restarts the main window
 * on the same database and settings to check that the order survives before flipping to
 * descending.
 */
using Xunit;

namespace MobiNote.Tests
{
    public class SortTests
    {
        [Fact]
        public void SortByThemeAscending_IsKeptForTheNextStart()
        {
            Ui.Run(() =>
            {
                Ui.Fresh("lastCat", "Work");
                MainForm form = Ui.Start();
                // Saved out of order so the sort is visible.
                foreach (string theme in new[] { "beta", "gamma", "alpha" })
                    form.saveNewItemAction(theme, "", "Work", false);
                Ui.Click(form, "miSortByTheme");
                Ui.Click(form, "miAscSort");
                Assert.Equal(new[] { "alpha", "beta", "gamma" }, Ui.Themes(form));
                Ui.Stop(form);

                form = Ui.Start();
                Assert.Equal(new[] { "alpha", "beta", "gamma" }, Ui.Themes(form));
                Ui.Click(form, "miDescSort");
                Assert.Equal(new[] { "gamma", "beta", "alpha" }, Ui.Themes(form));
                Ui.Stop(form);
            });
        }
    }
}
