/*
 * Keeps notes in a SQLite file next to the executable and shows one category's notes as a
 * theme/date list in a DataGrid. The constructor reads settings from current-user registry values
 * and opens the database. It then creates the notes and category tables, or adds their columns to
 * an older file. Every query reuses one connection and one lazily built command. UpdateTable
 * writes the select for the current view (trash, theme search or sorted list), and FillTable runs
 * it through an adapter bound to that command and rebuilds the grid's column styles. Menu items
 * and toolbar buttons call the same handlers, which soft-delete, restore, purge or open editor
 * forms, and a lock timer makes the window ask for the password again after it has been inactive.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using OpenNETCF.Phone.OS;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using System.Reflection;

namespace MobiNote
{
	public partial class MainForm : Form
	{
		[DllImport("coredll.dll")]
		public static extern int GetSystemMetrics(int nIndex);

		/// <summary>
		/// Used by miClose_Click to minimize the window without ending the application.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern int ShowWindow(IntPtr hWnd, int nIndex);
		/// <summary>
		/// Win32 show command that minimizes a window, passed as the second argument of ShowWindow.
		/// </summary>
		public const int SW_MINIMIZED = 6;
		/// <summary>
		/// Width given to the third grid column, which holds the id selected by generalSelectText.
		/// The id stays in the table for lookups but takes no space on screen.
		/// </summary>
		private const int ID_COL_WIDTH = 0;

		#region Text interface string constants

		//	Menu item "Open"
		private string miOpenText;
		//	Menu item "Root"
		private string miRootText;
		//	Menu item "Add note"
		private string miAddNoteText;
		//	Menu item "Delete note"
		private string miDeleteNoteText;
		//	Menu item "Filter"
		private string miFilterText;
		//	Menu item "Search by theme"
		private string miSearchText;
		//	Menu item "Reset filter"
		private string miResetFilterText;
		//	Menu item "Sort"
		private string miSortText;
		//	Menu item "Sort by date"
		private string miSortByDateText;
		//	Menu item "Sort by theme"
		private string miSortByThemeText;
		//	Menu item "Sort ascendant"
		private string miAscSortText;
		//	Menu item "Sort descendant"
		private string miDescSortText;
		//	Menu item "Service"
		private string miServiceText;
		//	Menu item "New password"
		private string miSetNewPasswordText;
		//	Menu item "Require password"
		private string miNeedPasswordText;
		//	Menu item "About the app"
		private string miAboutText;
		//	Menu item "Exit"
		private string miExitText;
		//	Menu item "Close"
		private string miCloseText;
		//	Menu item "Language"
		private string miLanguageText;
		//	Menu item "Russian"
		private string miRuLangText;
		//	Menu item "English"
		private string miEnLangText;
		//	Menu item "Without category"
		private string miWithoutCatText;
		//	Menu item "Change category"
		private string miChangeCatText;
		//	Menu item "Set font"
		private string miSetFontText;

		//	String used in Trash mode
		private string miRestoreText;
		/// <summary>
		/// The trash strings below label the trash menu, and the toolbar tips when toolbars exist.
		/// </summary>
		private string miRemoveText;
		private string miClearTrashText;
		private string miViewNoteText;
		private string miBackToMainWndText;
		private string miTrashText;
		private string miActionsText;

		/* Dynamic strings */
		private string themeText;			// "Тема"
		private string dateText;			// "Дата"
		private string deleteAllDeadNotesText;	// "Очистить корзину?"
		private string removeText;			// "Удалить '"
		private string searchText;			// "Поиск..."
		private string whatToSearchText;	// "Что искать?"
		private string editNoteText;		// "Изменить...";
		private string trashText;			// "Корзина"
		//	Select statement for DataGrid
		private string generalSelectText;

		#endregion

		//	Command object used to query DB
		private SQLiteCommand currentCommand;
		//	Adapter used to fill dataview using SQLite
		private SQLiteDataAdapter adapter;
		/// <summary>
		/// Emptied and refilled from catTable on each read of CategoriesList, then sorted, so it
		/// always reflects the database at the moment of the read.
		/// </summary>
		private List<string> catsList = new List<string>();
		/// <summary>
		/// LIKE pattern that miSearch_Click wraps in '%'. UpdateTable resets it to null in its
		/// finally block, so a search filter lasts for exactly one refresh.
		/// </summary>
		private string whatThemeToSearch;
		/// <summary>
		/// True while the trash view is shown. It selects the dead='x' query in UpdateTable, makes
		/// double-click view instead of open, and stops Enter or 5 from opening a note.
		/// </summary>
		private bool isShowDeleted;
		/// <summary>
		/// Set through cancelPassword while miSetNewPassword_Click runs; miNeedPassword_Click reads
		/// it to undo its own checkbox toggle.
		/// </summary>
		private bool passwordCanceled;	// Shows if password seting process was canceled by user
		private bool changeCatMode;		// Shows if cat change mode is ON
		/// <summary>
		/// Row to select again after a refresh. UpdateTable lowers it to the last row when the list
		/// has shrunk, and handlers that reorder the list set it to 0.
		/// </summary>
		private int lastRowIndex;
		private bool withoutCats;		// Works when category-independent mode is switched ON
		/// <summary>
		/// Set by lockTimer_Tick. MainForm_Activated shows the password form on every activation
		/// while it is true, and the isNeedPassword setter is its only other writer.
		/// </summary>
		private bool askPassword;		// Shows if password check mode must be turned on

		//	Connection to DB
		private SQLiteConnection currentConnection = new SQLiteConnection("Data Source=" + notesFileName);
		/// <summary>
		/// Receives theme, date and id columns from the adapter; grid row numbers index its Rows
		/// directly because dataView adds no sort or filter.
		/// </summary>
		private DataTable table = new DataTable();
		/// <summary>
		/// Wraps table as the grid's data source; FillTable detaches and reattaches it around every
		/// refill.
		/// </summary>
		private DataView dataView = new DataView();
		/// <summary>
		/// Lower-case hex MD5 of the application password, or empty when no password has been set.
		/// </summary>
		private string existingHash = "";
		/// <summary>
		/// -1 means no width has been stored; FillTable then measures a width instead of using the
		/// saved one.
		/// </summary>
		private int savedFirstColWidth = -1;
		private int savedSecondColWidth = -1;
		/// <summary>
		/// The category whose notes are listed. Reading it uses this field; writes through
		/// CurrentCategory also persist it.
		/// </summary>
		private string curCategory = "";

		//	Shows if any table has been edited since last index saved
		private bool hasChanged;
		//	Shows if the key now released went down in this window
		private bool pressedDown;
		//	Shows if platform is WM5 or higher
		private bool isSensible;

		/// <summary>
		/// Starts as NONE so the constructor's first setLanguage call can never hit the
		/// same-language early return.
		/// </summary>
		private InterfaceLanguage curLang = InterfaceLanguage.NONE;
		//	New forms used to add or edit an item
		private NewItemForm newItemForm;
		private NewItemForm editItemForm;
		/// <summary>
		/// Kept after the search dialog closes and disposed when the next search starts.
		/// </summary>
		private InputBox inputBox;

		//	Supported interface languages
		public enum InterfaceLanguage
		{
			/// <summary>
			/// RU is 0, EN is 1 and NONE is 2; setLanguage treats every value other than RU as
			/// English.
			/// </summary>
			RU = 0, EN, NONE
		}

		//	Application name
		private static string appTitle = "MN";
		//  Notes file name
		private static string notesFileName = System.IO.Path.Combine(AppPath(), "notes.db");
		//  Notes table name
		private static string notesTableName = "notesTable";

		//	List of categories
		public List<string> CategoriesList
		{
			// Every access runs a new query, so code that reads this property several times, as
			// ChangeCategory does, queries catTable each time.
			get
			{
				ReadAllCategories();
				return this.catsList;
			}
		}

		//	Tells if password requirement mode should be turned on/off
		public bool isNeedPassword
		{
			// Write-only; it changes askPassword, which MainForm_Activated checks before showing
			// the password form.
			set
			{
				this.askPassword = value;
			}
		}

		//	Sets current category
		public string CurrentCategory
		{
			get
			{
				return this.curCategory;
			}
			// Writing here also stores the value as lastCat, which the constructor reads back;
			// assigning curCategory directly skips the registry write.
			set
			{
				this.curCategory = value;
				this.setRegValue("lastCat", curCategory);
			}
		}

		#region Registry handlers

		/// <summary>
		/// Read value from registry from registry root key
		/// </summary>
		/// <param name="paramName">Parameter</param>
		/// <param name="defValue">Default value, used if param not found</param>
		/// <returns></returns>
		private object readRegValue(string paramName, object defValue)
		{
			// Builds the full key name from the HKEY_CURRENT_USER root. Registry.GetValue returns
			// null when the key itself does not exist and defValue when only the value is absent;
			// both cases, and any exception, yield defValue.
			object retValue;
			try
			{
				retValue = Registry.GetValue(Registry.CurrentUser + @"\Software\EvbeBex\MobiNote",
					paramName, defValue);
				// Covers the case where the key has not been created yet, for example on the first
				// run before any setRegValue call.
				if (retValue == null)
					retValue = defValue;
			}
			catch (Exception)
			{
				retValue = defValue;
			}
			return retValue;
		}

		public string MD5Hash(string inputString)
		{
			// Hashes the UTF-8 bytes of the input and returns 32 lower-case hex characters, two
			// per byte; a byte of 0x0A becomes "0a".
			MD5 mdEngine = MD5.Create();
			UTF8Encoding encoding = new UTF8Encoding();
			byte[] dataToHash = encoding.GetBytes(inputString);
			byte[] hashvalue = mdEngine.ComputeHash(dataToHash);

			// Starting from null works because C# string concatenation treats null as empty, so
			// the loop builds the full hex string.
			string hashedValue = null;
			for (int i = 0; i < hashvalue.Length; i++)
				hashedValue += hashvalue[i].ToString("x2");

			return hashedValue;
		}

		/// <summary>
		/// Write value to registry from registry root key
		/// </summary>
		/// <param name="paramName">Parameter</param>
		/// <param name="value">Value</param>
		/// <returns></returns>
		private void setRegValue(string paramName, object value)
		{
			// Registry.SetValue creates the key when it does not exist. Any failure is ignored, so
			// a setting that cannot be written is simply not persisted.
			try
			{
				Registry.SetValue(Registry.CurrentUser.ToString() + @"\Software\EvbeBex\MobiNote",
					paramName, value);
			}
			catch (Exception)
			{
			}
		}

		#endregion

		/// <summary>
		/// Sets text strings to current selected language
		/// </summary>
		/// <param name="newLang">Language to set</param>
		private void setLanguage(InterfaceLanguage newLang)
		{
			// Makes repeated calls cheap: nothing is reassigned when the language is unchanged.
			if (curLang == newLang)
				return;

			if (newLang == InterfaceLanguage.RU)
			{
				// Each field gets its Russian text here and is copied onto the matching menu item
				// after the branch.
				miOpenText = "Открыть";
				miRootText = "Меню";
				miAddNoteText = "Добавить записку...";
				miDeleteNoteText = "Удалить";
				miFilterText = "Фильтр";
				miSearchText = "По теме...";
				miResetFilterText = "Снять фильтр";
				miSortText = "Сортировка";
				miSortByDateText = "по дате";
				miSortByThemeText = "по теме";
				miAscSortText = "по возрастанию";
				miDescSortText = "по убыванию";
				miServiceText = "Сервис";
				miSetNewPasswordText = "Задать новый пароль...";
				miNeedPasswordText = "Защита паролем";
				miAboutText = "О программе...";
				miExitText = "Выход";
				miCloseText = "Свернуть";
				miLanguageText = "Язык";
				miRuLangText = "Русский";
				miEnLangText = "English";
				miWithoutCatText = "Записки, без категорий";
				miChangeCatText = "Сменить категорию...";
				miSetFontText = "Изменить шрифт...";

				#region Korzina

				miTrashText = "Корзина Категории";
				miActionsText = "Действия";
				miRestoreText = "Восстановить";
				miRemoveText = "Удалить";
				miClearTrashText = "Очистить Корзину";
				miViewNoteText = "Просмотр";
				miBackToMainWndText = "Закрыть Корзину";

				#endregion

				//	Dynamic strings
				themeText = "Тема";
				dateText = "Дата";
				deleteAllDeadNotesText = miClearTrashText + "?";
				removeText = "Удалить '";
				searchText = "Поиск...";
				whatToSearchText = "Что искать?";
				editNoteText = "Изменить...";
				trashText = "Корзина";
			}
			else
			{
				// Reached for EN and for NONE alike, so an unknown saved language shows the
				// English interface.
				miOpenText = "Open";
				miRootText = "Menu";
				miAddNoteText = "Add note...";
				miDeleteNoteText = "Delete";
				miFilterText = "Filter";
				miSearchText = "By theme...";
				miResetFilterText = "Reset filter";
				miSortText = "Sort";
				miSortByDateText = "by date";
				miSortByThemeText = "by theme";
				miAscSortText = "ascendant";
				miDescSortText = "descendant";
				miServiceText = "Service";
				miSetNewPasswordText = "Set new password...";
				miNeedPasswordText = "Protect with password";
				miAboutText = "About...";
				miExitText = "Exit";
				miCloseText = "Hide";
				miWithoutCatText = "Notes w/o category";
				miChangeCatText = "Change category...";
				miSetFontText = "Set font...";

				#region Korzina

				miRestoreText = "Restore note";
				miRemoveText = "Remove note";
				miClearTrashText = "Clear all";
				miViewNoteText = "View";
				miBackToMainWndText = "Close Trash";
				miTrashText = "Category's Trash";
				miActionsText = "Actions";

				#endregion

				//	Dynamic strings
				themeText = "Theme";
				dateText = "Date";
				deleteAllDeadNotesText = "Clear trash?";
				removeText = "Remove '";
				searchText = "Search...";
				whatToSearchText = "What to search?";
				editNoteText = "Edit...";
				// Only the English branch sets the language menu texts in this block; the Russian
				// branch sets them with the other menu strings.
				miLanguageText = "Language";
				miRuLangText = "Русский";
				miEnLangText = "English";

				trashText = "Trash";
			}
			// Recorded before the menu texts are applied, so a later call with the same language
			// returns at once.
			curLang = newLang;
			miOpen.Text = miOpenText;
			miRoot.Text = miRootText;
			miAddNote.Text = miAddNoteText;
			miDeleteNote.Text = miDeleteNoteText;
			miFilter.Text = miFilterText;
			miSearch.Text = miSearchText;
			miResetFilter.Text = miResetFilterText;
			miSort.Text = miSortText;
			miSortByDate.Text = miSortByDateText;
			miSortByTheme.Text = miSortByThemeText;
			miAscSort.Text = miAscSortText;
			miDescSort.Text = miDescSortText;
			miService.Text = miServiceText;
			miSetNewPassword.Text = miSetNewPasswordText;
			miNeedPassword.Text = miNeedPasswordText;
			miAbout.Text = miAboutText;
			miExit.Text = miExitText;
			miClose.Text = miCloseText;
			miLanguage.Text = miLanguageText;
			miRuLang.Text = miRuLangText;
			miEnLang.Text = miEnLangText;
			miWithoutCategory.Text = miWithoutCatText;
			miChangeCat.Text = miChangeCatText;
			miChangeFont.Text = miSetFontText;

			#region Korzina

			miRestoreNote.Text = miRestoreText;
			miRemoveNote.Text = miRemoveText;
			miPurgeCategoryTrash.Text = miClearTrashText;
			miViewNote.Text = miViewNoteText;
			miBackToMainWin.Text = miBackToMainWndText;
			miRecycleBin.Text = miTrashText;
			miActions.Text = miActionsText;

			#endregion

			// isSensible becomes true only after a toolbar was built, so the tips are set only
			// when the main toolbar buttons exist.
			if (this.isSensible)
				this.setMainToolTips();
		}

		/// <summary>
		/// Sets the main toolbar's tips to the menu texts of the current language
		/// </summary>
		private void setMainToolTips()
		{
			// Each tip copies the menu text of the action the button replaces, since that menu
			// item is removed when toolbars are in use.
			this.tbAdd.ToolTipText = this.miAddNoteText;
			this.tbChangeCat.ToolTipText = this.miChangeCatText;
			this.tbDel.ToolTipText = this.miDeleteNoteText;
			this.tbOpen.ToolTipText = this.miOpenText;
			this.tbRecBin.ToolTipText = this.miTrashText;
		}

		/// <summary>
		/// Writes md5 hash value to registry
		/// </summary>
		/// <param name="hash">Hash to write</param>
		public void writePasswdHash(string hash)
		{
			// Updates the registry and the field together, so the next note open or password check
			// compares against the new hash without a restart.
			setRegValue("existingHash", hash);
			this.existingHash = hash;
		}

		/// <summary>
		/// Writes current font settings
		/// </summary>
		private void writeCurFontSettings()
		{
			// Stored under three values that readFontSettings reads back; the size is stored as
			// the form font's float size.
			setRegValue("FontName", this.Font.Name);
			setRegValue("FontSize", this.Font.Size);
			// readFontSettings turns the stored style back into a FontStyle through its string
			// form, falling back to Regular when the lookup fails.
			setRegValue("FontStyle", this.Font.Style);
		}

		//	Reads and sets up sort settings
		private void ReadSortSettings()
		{
			// SortOrder 0 means by date and any other value means by theme. SortDesc 1 means
			// descending and 0 ascending, so with no saved values the list is newest first.
			int sortOrder = int.Parse(this.readRegValue("SortOrder", 0).ToString());
			int sortDesc = int.Parse(this.readRegValue("SortDesc", 1).ToString());
			this.miSortByTheme.Checked = (sortOrder != 0);
			this.miSortByDate.Checked = (sortOrder == 0);
			this.miAscSort.Checked = (sortDesc == 0);
			this.miDescSort.Checked = (sortDesc == 1);
		}

		//	Writes current sort settings
		private void WriteSortSettings()
		{
			// Inverse of ReadSortSettings: date gives 0 and theme 1; descending gives 1 and
			// ascending 0.
			setRegValue("SortOrder", this.miSortByDate.Checked ? 0 : 1);
			setRegValue("SortDesc", this.miDescSort.Checked ? 1 : 0);
		}

		/// <summary>
		/// Reads saved font settings from registry
		/// </summary>
		private void readFontSettings()
		{
			// Defaults come from the form's current font, so absent registry values keep the font
			// that InitializeComponent set.
			string fontName = readRegValue("FontName", this.Font.Name).ToString();
			float fontSize = float.Parse(readRegValue("FontSize", this.Font.Size).ToString());
			FontStyle fontStyle = FontStyle.Regular;
			try
			{
				// Style names are looked up in FontDialog.FontStylesNames; an unknown or absent
				// name throws, and the caught exception leaves Regular in place.
				fontStyle = FontDialog.FontStylesNames[readRegValue("FontStyle", this.Font.Style).ToString()];
			}
			catch (Exception)
			{
			}
			setFont(new Font(fontName, fontSize, fontStyle));
		}

		/// <summary>
		/// Switches some menu items on/off
		/// </summary>
		/// <param name="isEnabled">Sets the value indicating if raw/raws can be removed and searched. NB! No effect in WM-5 and higher</param>
		private void switchMenuItems(bool isEnabled)
		{
			// UpdateTable turns both items off when the list is empty and back on when it has
			// rows.
			this.miDeleteNote.Enabled = isEnabled;
			this.miSearch.Enabled = isEnabled;
		}

		/// <summary>
		/// Creates database adapter if it does not already exist
		/// </summary>
		private void CreateAdapter()
		{
			// The adapter is bound to the shared command object, so every Fill runs whatever
			// CommandText UpdateTable set last. CreateCommand must therefore have run first.
			if (this.adapter == null)
				this.adapter = new SQLiteDataAdapter(this.currentCommand);
		}

		/// <summary>
		/// Creates database command object if it does not already exist
		/// </summary>
		private void CreateCommand()
		{
			// One command serves every query in this form; each user of it clears Parameters and
			// sets CommandText before executing.
			if (this.currentCommand == null)
				this.currentCommand = this.currentConnection.CreateCommand();
		}

		/// <summary>
		/// Executes non-query SQL-statement
		/// </summary>
		/// <param name="queryString">Query to perform</param>
		private void ExecuteQuery(string queryString)
		{
			// Any SQL error is swallowed. The constructor depends on this for its ALTER TABLE
			// statements, which fail once the column already exists.
			this.currentCommand.CommandText = queryString;
			try
			{
				this.currentCommand.ExecuteNonQuery();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Repaints dataGrid perforing DB query
		/// </summary>
		private void FillTable()
		{
			// Both the view and the grid are detached before the table is cleared, so neither is
			// bound to the table while its rows are removed and refilled.
			this.dataView.Table = null;
			//	Bound afresh below: Mono's DataGrid keeps an empty list's rows otherwise
			this.dataGrid.DataSource = null;
			if (this.table.Rows.Count > 0)
				this.table.Clear();

			// Runs the select that UpdateTable placed on the shared command and loads the result
			// into the same DataTable instance.
			this.adapter.Fill(this.table);
			if (this.table == null)
				return;

			// Must equal the MappingName of the table style built below, or the grid would ignore
			// the style and show default columns.
			this.table.TableName = MainForm.notesTableName;
			this.dataView.Table = table;
			//	A list to read: no row for new notes
			this.dataView.AllowNew = false;
			this.dataGrid.DataSource = this.dataView;

			// Used only to measure text for default column widths and disposed in the finally
			// block.
			Graphics grfc = dataGrid.CreateGraphics();

			try
			{
				DataGridTableStyle ts = new DataGridTableStyle();
				dataGrid.TableStyles.Clear();
				ts.MappingName = table.TableName;
				//	The desktop grid edits cells; here they are only read
				ts.ReadOnly = true;
				for (int i = 0; i < table.Columns.Count; i++)
				{
					DataColumn dc = table.Columns[i];
					DataGridTextBoxColumn TextCol = new DataGridTextBoxColumn();
					// Column order follows generalSelectText: index 0 is theme, 1 is date and 2 is
					// id, which gets no header text.
					if (i == 1)
					{
						TextCol.HeaderText = dateText;
					}
					else if (i == 0)
					{
						TextCol.HeaderText = themeText;
					}
					// Mapping uses the column name from the select aliases, while the visible
					// header comes from themeText and dateText of the current language.
					TextCol.MappingName = dc.ColumnName;
					//	The desktop grid hands a double-click in a cell to the cell's text box
					TextCol.TextBox.DoubleClick += new EventHandler(this.dataGrid_DoubleClick);
					if (i == 2)
					{
						TextCol.Width = ID_COL_WIDTH;
					}
					else if (i == 1)
					{
						// With no saved width the date column is as wide as today's long date
						// string plus long time string measured in the grid font.
						if (savedSecondColWidth == -1)
							TextCol.Width = (int)grfc.MeasureString(DateTime.Now.ToLongDateString() +
								DateTime.Now.ToLongTimeString(), dataGrid.Font).Width;
						else
							TextCol.Width = savedSecondColWidth;
					}
					else
					{
						if (savedFirstColWidth == -1)
							TextCol.Width = dataGrid.ClientSize.Width - (int)grfc.MeasureString(" 01-02-2011 ", dataGrid.Font).Width;
						else
							TextCol.Width = savedFirstColWidth;
					}

					ts.GridColumnStyles.Add(TextCol);
				}
				// Added only after every column style is built; if any step throws, the catch
				// leaves the grid with no custom style.
				dataGrid.TableStyles.Add(ts);
			}
			catch (Exception)
			{
			}
			finally
			{
				grfc.Dispose();
			}
		}

		/// <summary>
		/// Gets the path of current executable file
		/// </summary>
		/// <returns>Absolute path of executable</returns>
		public static string AppPath()
		{
			// CodeBase is a file URI; Uri.LocalPath turns it into a file-system path, and
			// GetDirectoryName keeps the folder.
			string dllPath = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
			string folder = System.IO.Path.GetDirectoryName(dllPath);
			// Removes a leftover "file:\" prefix if one survives the URI conversion, so the result
			// is a plain directory path.
			folder = folder.Replace("file:\\", "");
			return folder;
		}



		/// <summary>
		/// Main form constructor
		/// </summary>
		public MainForm()
		{
			// Startup order matters: settings are read before controls are built, the password is
			// asked before the database opens, and the schema is prepared before the first
			// UpdateTable runs in Load.
			SplashScreen splash = new SplashScreen("Starting up...");
			splash.Show();

			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			splash.StatusText = "Reading settings...";

			// The first character of the stored value is used; only 'Y' turns protection on, and
			// anything else means off.
			char askPasswd = readRegValue("needPassword", 'N').ToString()[0];
			existingHash = readRegValue("existingHash", "").ToString();
			string language = readRegValue("language", "EN").ToString();
			curCategory = readRegValue("lastCat", "").ToString();

			// Widths are parsed from their string form; -1 is kept when nothing is stored so
			// FillTable measures its own widths.
			savedFirstColWidth = int.Parse(readRegValue("FirstColWidth", -1).ToString());
			savedSecondColWidth = int.Parse(readRegValue("SecondColWidth", -1).ToString());

			splash.StatusText = "Creating main window...";
			//  Window components initialization
			InitializeComponent();
			//  Font settings reading and setup
			readFontSettings();
			ReadSortSettings();

			splash.StatusText = "Applying  settings...";
			if (language == "RU")
			{
				setLanguage(InterfaceLanguage.RU);
				this.miRuLang.Checked = true;
			}
			else
			{
				setLanguage(InterfaceLanguage.EN);
				this.miEnLang.Checked = true;
			}
			Cursor.Current = Cursors.Default;

			// The prompt appears only when protection is on and a hash exists. With 'Y' and an
			// empty hash the window opens without a prompt but the menu item is still checked.
			if (askPasswd == 'Y' && existingHash != "")
			{
				PasswordForm passwdForm = new PasswordForm(this, existingHash, PasswordForm.FormMode.getPass, curLang);
				passwdForm.ShowDialog();
			}

			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			splash.StatusText = "Opening database...";
			// Opened only after the password dialog has returned.
			this.currentConnection.Open();
			if (askPasswd == 'Y')
			{
				miNeedPassword.Checked = true;
			}

			// ExecuteQuery needs the command built here. It runs five schema statements: CREATE
			// TABLE IF NOT EXISTS for the notes table, three ALTER TABLE ADD COLUMN statements and
			// CREATE TABLE IF NOT EXISTS for categories. An ALTER fails once its column exists and
			// ExecuteQuery ignores the error, so an older file gains the columns and a current one
			// is left unchanged.
			this.CreateCommand();

			// Built once with the language active at startup; with English it reads "select theme
			// 'Theme', date 'Date', id ID from ". The aliases become the DataTable column names
			// that FillTable maps and that lookups by "id" depend on.
			this.generalSelectText = "select theme '" + themeText + "', date '" + dateText + "', id ID " + "from ";

			//	Notes table exists?
			this.ExecuteQuery("create table if not exists notesTable (id integer primary key autoincrement, date, theme text, fulltext text, category, dead, pwd)");
			//	"category" column in notes table exists?
			this.ExecuteQuery("alter table notesTable add column category");
			//	"dead" column in notes table exists?
			this.ExecuteQuery("alter table notesTable add column dead");
			//	"pwd" column in notes table exists?
			this.ExecuteQuery("alter table notesTable add column pwd");
			//	Category table exists?
			this.ExecuteQuery("create table if not exists catTable (id integer primary key autoincrement, catTitle text unique)");
			Cursor.Current = Cursors.Default;

			splash.Close();
			splash.Dispose();

			// isSensible is set only if the toolbar is built without an exception, so the menu
			// trimming below runs only when the toolbar exists.
			this.createMainToolbar();

			if (this.isSensible)
			{
				// Items that toolbar buttons replace are removed from the menus. After miOpen is
				// removed, index 0 is miRoot.
				this.mainMenu.MenuItems.Remove(this.miOpen);
				this.mainMenu.MenuItems[0].MenuItems.Remove(this.miAddNote);
				this.mainMenu.MenuItems[0].MenuItems.Remove(this.miDeleteNote);
				// After miAddNote and miDeleteNote are removed, miRoot holds RecycleBin, Filter,
				// Sort, Service, so index 3 is miService, the parent of miChangeCat. Reordering
				// these removals would change which submenu index 3 refers to.
				this.mainMenu.MenuItems[0].MenuItems[3].MenuItems.Remove(this.miChangeCat);
				this.mainMenu.MenuItems[0].MenuItems.Remove(this.miRecycleBin);
				this.mainMenu.MenuItems[0].MenuItems.Remove(this.miClose);

				this.setMainToolTips();
			}
		}

		/// <summary>
		/// Updates dataGrid contents
		/// </summary>
		private void UpdateTable()
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			//   Save column width
			try
			{
				// Keeps the user's current widths so the rebuilt style in FillTable reuses them.
				// Before the first fill there is no table style, the indexer throws, and the saved
				// values stay.
				int fcw = this.dataGrid.TableStyles[0].GridColumnStyles[0].Width;
				int scw = this.dataGrid.TableStyles[0].GridColumnStyles[1].Width;
				savedFirstColWidth = fcw;
				savedSecondColWidth = scw;
			}
			catch (Exception)
			{
			}

			this.CreateCommand();
			try
			{
				// Three modes in priority order: trash view, one-shot theme search, then the
				// normal list sorted by date or theme.
				if (this.isShowDeleted)
				{
					this.currentCommand.Parameters.Clear();
					this.currentCommand.CommandText = this.generalSelectText + notesTableName +
						" where dead='x' and (category=" + (this.withoutCats ? "'' or category is null" : "@cat") + ")";

					if (!this.withoutCats)
					{
						this.currentCommand.Parameters.Add(new SQLiteParameter("@cat"));
						this.currentCommand.Parameters["@cat"].Value = this.curCategory;
					}

					this.currentCommand.ExecuteNonQuery();
				}
				else if (whatThemeToSearch != null)
				{
					this.currentCommand.Parameters.Clear();
					// A theme search always orders by date, whatever sort field is checked; only
					// the direction follows miDescSort.
					this.currentCommand.CommandText = this.generalSelectText + "notesTable where theme like @theme and dead isnull" +
						" and (category=" + (this.withoutCats ? "'' or category is null" : "@cat") + ") order by date";
					if (this.miDescSort.Checked)
						this.currentCommand.CommandText += " desc";

					this.currentCommand.Parameters.Add(new SQLiteParameter("@theme"));
					if (!this.withoutCats)
					{
						this.currentCommand.Parameters.Add(new SQLiteParameter("@cat"));
						this.currentCommand.Parameters["@cat"].Value = this.curCategory;
					}
					this.currentCommand.Parameters["@theme"].Value = this.whatThemeToSearch;
					this.currentCommand.ExecuteNonQuery();
				}
				else
				{
					this.currentCommand.Parameters.Clear();
					if (this.miSortByDate.Checked)
					{
						// Only notes whose dead column is NULL appear in the normal list;
						// miDeleteNote_Click sets it to 'x' to move a note to the trash.
						this.currentCommand.CommandText = this.generalSelectText + notesTableName +
							" where dead isnull and (category=" + (this.withoutCats ? "'' or category is null" : "@cat") + ") order by date ";
						if (this.miDescSort.Checked)
							this.currentCommand.CommandText += "desc";
					}
					else
					{
						this.currentCommand.CommandText = this.generalSelectText + notesTableName +
							" where dead isnull and (category=" + (this.withoutCats ? "'' or category is null" : "@cat") + ") order by theme ";
						if (this.miDescSort.Checked)
							this.currentCommand.CommandText += "desc";
					}

					if (!this.withoutCats)
					{
						this.currentCommand.Parameters.Add(new SQLiteParameter("@cat"));
						this.currentCommand.Parameters["@cat"].Value = this.curCategory;
					}
					this.currentCommand.ExecuteNonQuery();
				}

				// The adapter is created on the first refresh and afterwards reuses the command
				// whose text was just set.
				this.CreateAdapter();
				this.FillTable();

				this.dataGrid.Focus();
				// The previous selection is restored within bounds; with 5 rows and lastRowIndex 7
				// the grid selects row 4.
				if (this.table.Rows.Count > 0)
				{
					if (this.lastRowIndex >= this.table.Rows.Count)
						this.lastRowIndex = this.table.Rows.Count - 1;
					this.dataGrid.CurrentRowIndex = this.lastRowIndex;
					this.dataGrid.Select(this.lastRowIndex);
					switchMenuItems(true);
				}
				else
					switchMenuItems(false);
			}
			catch (Exception ex)
			{
				// Query or fill errors are shown to the user and the method continues to the
				// finally block.
				MessageBox.Show(ex.Message);
			}
			finally
			{
				// Clearing the pattern here makes every later refresh, from sorting, saving or
				// deleting, show the unfiltered list again.
				this.whatThemeToSearch = null;
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
			// Gives "MN [Work]" for category Work, "Trash [Work]" in the trash view, and drops the
			// bracket part in uncategorized mode.
			this.Text = (isShowDeleted ? "" : appTitle) + (isShowDeleted ? trashText : "") +
				(!withoutCats ? " [" + this.curCategory + "]" : "");
		}


		private void miClose_Click(object sender, EventArgs e)
		{
			ShowWindow(this.Handle, SW_MINIMIZED);
		}

		private void writeTableWidths()
		{
			// A width is written to the registry only when it differs from the value UpdateTable
			// last recorded; without a table style the indexer throws and nothing is written.
			try
			{
				int fcw = this.dataGrid.TableStyles[0].GridColumnStyles[0].Width;
				int scw = this.dataGrid.TableStyles[0].GridColumnStyles[1].Width;
				if (fcw != this.savedFirstColWidth)
					setRegValue("FirstColWidth", fcw);
				if (scw != this.savedSecondColWidth)
					setRegValue("SecondColWidth", scw);
			}
			catch (Exception)
			{
			}
		}

		private void miExit_Click(object sender, EventArgs e)
		{
			// Exit closes the database, stores the column widths and disposes each data object in
			// its own try block, so one failing Dispose does not skip the rest, before ending the
			// application.
			this.currentConnection.Close();
			this.writeTableWidths();

			try
			{
				if (this.adapter != null)
					this.adapter.Dispose();
			}
			catch (Exception)
			{
			}
			try
			{
				if (this.currentCommand != null)
					this.currentCommand.Dispose();
			}
			catch (Exception)
			{
			}
			try
			{
				if (this.currentConnection != null)
					this.currentConnection.Dispose();
			}
			catch (Exception)
			{
			}
			try
			{
				// This is the designer-created DataTable, a separate object from the table field
				// that holds the list rows.
				if (this.dataTable != null)
					this.dataTable.Dispose();
			}
			catch (Exception)
			{
			}
			try
			{
				if (this.dataView != null)
					this.dataView.Dispose();
			}
			catch (Exception)
			{
			}
			Application.Exit();
		}

		private void miAbout_Click(object sender, EventArgs e)
		{
			// Uses the localized About text as the message box caption.
			MessageBox.Show("MobiNote\r\nVersion: 2.2\r\nAuthor: EvbeBex\r\nEmail: author@notes.example\r\nFrom: 16 Jul 2011", miAboutText,
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		private void mainForm_Load(object sender, EventArgs e)
		{
			// The first fill happens here, after the constructor has opened the database and
			// prepared the tables.
			this.UpdateTable();
		}

		private void miAddNote_Click(object sender, EventArgs e)
		{
			// A leftover form from an earlier add is disposed before a new one is created.
			if (this.newItemForm != null)
			{
				this.newItemForm.Dispose();
				this.newItemForm = null;
			}
			this.newItemForm = new NewItemForm(this, curLang, this.dataGrid.Font);
			// Reset so the refresh after saving selects the first row.
			lastRowIndex = 0;
			this.newItemForm.Text = this.miAddNoteText + " [" + curCategory + "]";
			// The new note takes the category currently shown.
			this.newItemForm.Category = curCategory;
			this.newItemForm.ShowDialog();
			this.newItemForm.Dispose();
			this.BringToFront();
			this.Activate();
		}

		private void miOpen_Click(object sender, EventArgs e)
		{
			// With no current row there is nothing to open.
			int curRow = this.dataGrid.CurrentRowIndex;
			if (curRow == -1)
				return;

			this.lastRowIndex = 0;
			Cursor.Current = Cursors.WaitCursor;

			this.CreateCommand();
			SQLiteDataReader rdr = null;
			try
			{
				this.currentCommand.Parameters.Clear();
				this.currentCommand.CommandText = "select fulltext, pwd from notesTable where id=@id";
				this.currentCommand.Parameters.Add(new SQLiteParameter("@id"));

				// The note id comes from the hidden id column of the row under the grid's current
				// cell.
				this.currentCommand.Parameters["@id"].Value = this.table.Rows[this.dataGrid.CurrentCell.RowNumber]["id"].ToString();

				this.currentCommand.ExecuteNonQuery();
				rdr = this.currentCommand.ExecuteReader();
				rdr.Read();

				string pwdMD5 = string.Empty;
				try
				{
					// GetString throws when pwd is NULL, which is how unprotected notes are
					// stored; pwdMD5 then stays empty and the note opens without a prompt.
					pwdMD5 = rdr.GetString(1);
				}
				catch (Exception)
				{
					// Item was saved without password
					// Do nothing
				}

				// A protected note stores only the marker 'x', and its prompt checks the entered
				// text against the application password hash. The prompt is skipped while
				// askPassword is true.
				if (pwdMD5 == "x" && !this.askPassword)
				{
					var notePasswdBox = new InputBox(curLang == InterfaceLanguage.RU ? "Пароль записки" : "Note's password",
						curLang == InterfaceLanguage.RU ? "Введите пароль" : "Enter password:", curLang, this.Font);
					notePasswdBox.MaskField();
					// Cancel or a wrong password throws, and the catch below shows the message, so
					// no editor opens.
					if (notePasswdBox.ShowDialog() != DialogResult.OK ||
						this.MD5Hash(notePasswdBox.WhatToSearch) != this.existingHash)
					{
						notePasswdBox.Dispose();
						throw new Exception(curLang == InterfaceLanguage.RU ? "Неверный пароль" : "Wrong password");
					}
					notePasswdBox.Dispose();
				}

				if (this.editItemForm != null)
				{
					this.editItemForm.Dispose();
					this.editItemForm = null;
				}
				// The editor receives the id, the theme from column 0, the full text and whether
				// the note is protected.
				this.editItemForm = new NewItemForm(this, this.table.Rows[this.dataGrid.CurrentCell.RowNumber]["id"].ToString(),
					this.table.Rows[this.dataGrid.CurrentCell.RowNumber].ItemArray[0].ToString(), rdr.GetString(0), pwdMD5 == "x",
					curLang, this.dataGrid.Font);

				// The reader is released before the modal editor opens so it is not held while the
				// editor runs.
				rdr.Dispose();
				rdr = null;

				Cursor.Current = Cursors.Default;
				this.editItemForm.Category = curCategory;
				this.editItemForm.Text = editNoteText + " [" + curCategory + "]";
				this.editItemForm.ShowDialog();
				this.editItemForm.Dispose();
				this.editItemForm = null;
				this.dataGrid.Focus();
				this.BringToFront();
				this.Activate();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				if (rdr != null)
				{
					rdr.Dispose();
					rdr = null;
				}
				// Runs on success and on failure, restoring the cursor and returning focus to this
				// window.
				Cursor.Current = Cursors.Default;
				this.BringToFront();
				this.Activate();
			}
		}

		/// <summary>
		/// Save a new item
		/// </summary>
		/// <param name="theme">Theme</param>
		/// <param name="fullText">Text</param>
		/// <param name="category">Category</param>
		/// <param name="isProtected">Tells if item is protected</param>
		public bool saveNewItemAction(string theme, string fullText, string category, bool isProtected)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				CreateCommand();
				this.currentCommand.Parameters.Clear();
				this.currentCommand.CommandText = "insert into notesTable (date, theme, fulltext, category, pwd) values(@date, @theme, @fulltext, @cat, @pwd)";

				this.currentCommand.Parameters.Add(new SQLiteParameter("@date"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@theme"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@fulltext"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@cat"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@pwd"));

				this.currentCommand.Parameters["@date"].Value = DateTime.Now;
				this.currentCommand.Parameters["@theme"].Value = theme;
				this.currentCommand.Parameters["@fulltext"].Value = fullText;
				this.currentCommand.Parameters["@cat"].Value = category;
				// NULL marks an unprotected note, which miOpen_Click reads as an empty password
				// marker.
				this.currentCommand.Parameters["@pwd"].Value = isProtected? "x" : null;
				this.currentCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				// Refreshes the list whether or not the insert succeeded.
				this.UpdateTable();
			}
			this.lastRowIndex = 0;

			return true;
		}

		/// <summary>
		/// Save changes made to an item
		/// </summary>
		/// <param name="id">Item's id to edit</param>
		/// <param name="theme">New theme</param>
		/// <param name="fullText">New text</param>
		/// <param name="newCategory">New category</param>
		/// <param name="isProtected">Tells if item is protected</param>
		public bool saveEditedItemAction(string id, string theme, string fullText, string newCategory, bool isProtected)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				CreateCommand();
				this.currentCommand.Parameters.Clear();
				this.currentCommand.CommandText = "update notesTable set date=@date, theme=@theme, fulltext=@fulltext, category=@cat, pwd=@pwd where id=@id";

				this.currentCommand.Parameters.Add(new SQLiteParameter("@date"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@theme"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@fulltext"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@cat"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@id"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@pwd"));

				// The date is reset to now on each save, so an edited note moves to the top of a
				// descending date sort.
				this.currentCommand.Parameters["@date"].Value = DateTime.Now;
				this.currentCommand.Parameters["@theme"].Value = theme;
				this.currentCommand.Parameters["@fulltext"].Value = fullText;
				this.currentCommand.Parameters["@cat"].Value = newCategory;
				this.currentCommand.Parameters["@id"].Value = id;
				this.currentCommand.Parameters["@pwd"].Value = isProtected ? "x" : null;
				this.currentCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				// Refreshes the list whether or not the update succeeded.
				this.UpdateTable();
			}
			return true;
		}

		private void miDeleteNote_Click(object sender, EventArgs e)
		{
			// Needs a non-empty list and a current row.
			if (this.table.Rows.Count == 0 || this.dataGrid.CurrentRowIndex == -1)
				return;

			// The confirmation names the note's theme and defaults to No (Button2), so pressing
			// Enter does not delete.
			if (MessageBox.Show(removeText + this.table.Rows[this.dataGrid.CurrentCell.RowNumber].ItemArray[0].ToString() + "'?",
				appTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// Keeps the position so the note that moves into this row is selected after the
				// refresh; UpdateTable clamps it if this was the last row.
				this.lastRowIndex = this.dataGrid.CurrentRowIndex;
				CreateCommand();
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					CreateCommand();
					this.currentCommand.Parameters.Clear();
					// A soft delete: the row stays in the table with dead='x' and is listed in the
					// trash view until restored or removed.
					this.currentCommand.CommandText = "update notesTable set dead='x' where id=@id";
					this.currentCommand.Parameters.Add(new SQLiteParameter("@id"));
					this.currentCommand.Parameters["@id"].Value = this.table.Rows[this.dataGrid.CurrentCell.RowNumber]["id"].ToString();
					this.currentCommand.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(ex.Message);
				}
				this.UpdateTable();
			}
		}

		private void miSortByDate_Click(object sender, EventArgs e)
		{
			// The inner assignment checks date sorting and yields true, so theme sorting is set to
			// !true, which is false.
			this.miSortByTheme.Checked = !(this.miSortByDate.Checked = true);
			this.lastRowIndex = 0;
			// Sort choices are saved immediately so the next start uses them.
			this.WriteSortSettings();
			this.UpdateTable();
		}

		private void miSortByTheme_Click(object sender, EventArgs e)
		{
			this.miSortByDate.Checked = !(this.miSortByTheme.Checked = true);
			this.lastRowIndex = 0;
			this.WriteSortSettings();
			this.UpdateTable();
		}

		private void miSearch_Click(object sender, EventArgs e)
		{
			if (this.inputBox != null)
			{
				this.inputBox.Dispose();
				this.inputBox = null;
			}
			this.inputBox = new InputBox(this.searchText, this.whatToSearchText, curLang, this.dataGrid.Font);

			// Any result other than Cancel applies the search, including an empty entry.
			if (this.inputBox.ShowDialog() != DialogResult.Cancel)
			{
				// The entry is wrapped for LIKE; "plan" becomes "%plan%" and matches any theme
				// that contains plan.
				whatThemeToSearch = "%" + this.inputBox.WhatToSearch + "%";
				this.lastRowIndex = 0;
				this.UpdateTable();
			}
		}

		private void miResetFilter_Click(object sender, EventArgs e)
		{
			// Also cleared by UpdateTable itself; the refresh below shows the full list again.
			this.whatThemeToSearch = null;
			this.lastRowIndex = 0;
			this.UpdateTable();
		}

		private void miDescSort_Click(object sender, EventArgs e)
		{
			// Same assignment form as the sort-field handlers: descending becomes true and
			// ascending its negation.
			this.miAscSort.Checked = !(this.miDescSort.Checked = true);
			this.lastRowIndex = 0;
			this.WriteSortSettings();
			this.UpdateTable();
		}

		private void miAscSort_Click(object sender, EventArgs e)
		{
			this.miDescSort.Checked = !(this.miAscSort.Checked = true);
			this.lastRowIndex = 0;
			this.WriteSortSettings();
			this.UpdateTable();
		}

		private void miSetNewPassword_Click(object sender, EventArgs e)
		{
			// When a password already exists, it must be entered correctly before the PasswordForm
			// opens in setPass mode.
			if (this.existingHash != "") //  The current password is asked before it is replaced
			{
				var oldPasswordBox = new InputBox(curLang == InterfaceLanguage.RU ? "Пароль" : "Password",
					curLang == InterfaceLanguage.RU ? "Текущий пароль" : "Current password:", curLang, this.Font);
				oldPasswordBox.MaskField();
				if (oldPasswordBox.ShowDialog() == DialogResult.OK &&
					this.MD5Hash(oldPasswordBox.WhatToSearch) == this.existingHash)
				{
					var passwdForm = new PasswordForm(this, string.Empty, PasswordForm.FormMode.setPass, curLang);
					passwdForm.ShowDialog();
					passwdForm.Dispose();
				}
				else
					this.cancelPassword();
				oldPasswordBox.Dispose();
				this.BringToFront();
				this.Activate();
				return;
			}

			// With no existing hash the new-password form opens at once.
			var newPasswdForm = new PasswordForm(this, string.Empty, PasswordForm.FormMode.setPass, curLang);
			newPasswdForm.ShowDialog();
			newPasswdForm.Dispose();
			this.BringToFront();
			this.Activate();
		}

		private void miNeedPassword_Click(object sender, EventArgs e)
		{
			// Cleared first so only a cancel during this call can undo the toggle.
			this.passwordCanceled = false;

			// The assignment flips the checkbox and the if tests the new value. Only turning
			// protection on runs the set-password flow; turning it off asks nothing.
			if (this.miNeedPassword.Checked = !this.miNeedPassword.Checked)
			{
				//  Set up password
				this.miSetNewPassword_Click(sender, e);
			}

			// On success Y or N is saved. After a cancel the checkbox flips back and the registry
			// keeps its old value.
			if (!this.passwordCanceled)
				setRegValue("needPassword", this.miNeedPassword.Checked ? "Y" : "N");
			else
				this.miNeedPassword.Checked = !this.miNeedPassword.Checked;
		}

		/// <summary>
		/// Is called by password form if cancel was preccesed there
		/// </summary>
		public void cancelPassword()
		{
			this.passwordCanceled = true;
		}

		private void miEnLang_Click(object sender, EventArgs e)
		{
			// The inner assignment unchecks Russian and yields false, so English is checked.
			this.miEnLang.Checked = !(this.miRuLang.Checked = false);
			setLanguage(InterfaceLanguage.EN);
			setRegValue("language", "EN");
			// A refresh rebuilds the grid style, so the column headers switch to the new language.
			UpdateTable();
		}

		private void miRuLang_Click(object sender, EventArgs e)
		{
			// The inner assignment checks Russian and yields true, so English is unchecked.
			this.miEnLang.Checked = !(this.miRuLang.Checked = true);
			setLanguage(InterfaceLanguage.RU);
			setRegValue("language", "RU");
			UpdateTable();
		}

		private void MainForm_Deactivate(object sender, EventArgs e)
		{
			// The lock countdown runs only while password protection is checked.
			if (this.miNeedPassword.Checked)
				this.lockTimer.Enabled = true;
		}

		private void lockTimer_Tick(object sender, EventArgs e)
		{
			// The timer fires once per deactivation. The designer sets its interval to 300000 ms,
			// five minutes, after which askPassword is raised.
			this.lockTimer.Enabled = false;
			this.askPassword = true;
		}

		private void MainForm_Activated(object sender, EventArgs e)
		{
			// Returning before the timer fires cancels the pending lock.
			this.lockTimer.Enabled = false;

			// Once askPassword is set, the password form appears on this and every later
			// activation until the isNeedPassword setter clears it.
			if (this.askPassword)
			{
				PasswordForm passwdForm = new PasswordForm(this, this.existingHash, PasswordForm.FormMode.getPass, curLang);
				passwdForm.ShowDialog();
				passwdForm.Dispose();
			}
		}

		#region Category access methods

		/// <summary>
		/// Reads all catecories from DB
		/// </summary>
		private void ReadAllCategories()
		{
			this.catsList.Clear();
			SQLiteDataReader rdr = null;
			try
			{
				// Uses currentCommand without calling CreateCommand, so the constructor must have
				// created it first.
				this.currentCommand.Parameters.Clear();
				this.currentCommand.CommandText = "select catTitle from catTable";

				this.currentCommand.ExecuteNonQuery();
				rdr = this.currentCommand.ExecuteReader();
				if (rdr.HasRows)
				{
					while (rdr.Read())
					{
						this.catsList.Add(rdr.GetString(0));
					}
				}
				//  Categories must be shown alphabetically sorted
				this.catsList.Sort();
				rdr.Dispose();
				rdr = null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				if (rdr != null)
				{
					rdr.Dispose();
					rdr = null;
				}
			}
		}

		private void miChangeCat_Click(object sender, EventArgs e)
		{
			// The dialog receives a freshly queried list and preselects the current category.
			SelectCatForm catForm = new SelectCatForm(this, this.CategoriesList, curLang, this.dataGrid.Font);
			catForm.SelectedCategory = this.curCategory;
			if (catForm.ShowDialog() == DialogResult.OK)
			{
				// Choosing a category also leaves uncategorized mode; the choice is stored as
				// lastCat through the property.
				this.CurrentCategory = catForm.SelectedCategory;
				this.withoutCats = false;
				UpdateTable();
			}
			catForm.Close();
			catForm.Dispose();

			this.BringToFront();
			this.Activate();
		}

		/// <summary>
		/// Adds a new category to DB. This method is called by cat selection form
		/// </summary>
		/// <param name="catTitle">New category</param>
		public bool AddCategory(string catTitle)
		{
			try
			{
				CreateCommand();
				this.currentCommand.Parameters.Clear();
				// catTitle is declared unique, so adding an existing title makes the insert throw.
				this.currentCommand.CommandText = "insert into catTable (catTitle) values(@cat)";

				this.currentCommand.Parameters.Add(new SQLiteParameter("@cat"));

				this.currentCommand.Parameters["@cat"].Value = catTitle;

				this.currentCommand.ExecuteNonQuery();
			}
			catch (Exception)
			{
				//  Category exists
				return false;
			}
			return true;
		}

		/// <summary>
		/// Renames a category and updates all items that belong to this category. 
		/// </summary>
		/// <param name="oldCatTitle"></param>
		/// <param name="newCatTitle"></param>
		/// <returns></returns>
		public bool RenameCategory(string oldCatTitle, string newCatTitle)
		{
			try
			{
				CreateCommand();
				this.currentCommand.Parameters.Clear();
				// The category row is renamed first, then every note with the old title, trashed
				// notes included, is moved to the new title.
				this.currentCommand.CommandText = "update catTable set catTitle=@newVal where catTitle=@oldVal";
				this.currentCommand.Parameters.Add(new SQLiteParameter("@newVal"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@oldVal"));
				this.currentCommand.Parameters["@newVal"].Value = newCatTitle;
				this.currentCommand.Parameters["@oldVal"].Value = oldCatTitle;
				this.currentCommand.ExecuteNonQuery();

				this.currentCommand.Parameters.Clear();
				this.currentCommand.CommandText = "update notesTable set category=@newVal where category=@oldVal";
				this.currentCommand.Parameters.Add(new SQLiteParameter("@newVal"));
				this.currentCommand.Parameters.Add(new SQLiteParameter("@oldVal"));
				this.currentCommand.Parameters["@newVal"].Value = newCatTitle;
				this.currentCommand.Parameters["@oldVal"].Value = oldCatTitle;

				this.currentCommand.ExecuteNonQuery();
			}
			catch (Exception)
			{
				//  Something is wrong here
				return false;
			}
			return true;
		}

		/// <summary>
		/// Removes empty category. This method is called by cat selection form
		/// </summary>
		/// <param name="catTitle">Title of category to remove</param>
		public bool RemoveCategory(string catTitle)
		{
			// isEmptyCategory does not filter on dead, so a category whose only notes are in the
			// trash cannot be removed either.
			if (!this.isEmptyCategory(catTitle))
			{
				MessageBox.Show(curLang == InterfaceLanguage.RU ? "В категории есть записи. Удаление невозможно" :
					"Category is not empty. Can not be removed.");
				return false;
			}

			try
			{
				CreateCommand();
				this.currentCommand.Parameters.Clear();
				this.currentCommand.CommandText = "delete from catTable where catTitle=@catVal";
				this.currentCommand.Parameters.Add(new SQLiteParameter("@catVal"));
				this.currentCommand.Parameters["@catVal"].Value = catTitle;
				this.currentCommand.ExecuteNonQuery();

				// Removing the category on screen switches the view to the empty category and
				// refreshes the list.
				if (this.curCategory == catTitle)
				{
					this.CurrentCategory = "";
					this.UpdateTable();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks if there are notes of given category
		/// </summary>
		/// <param name="catTitle">Category name</param>
		/// <returns>True, if no have notes of this category. Else returns false</returns>
		private bool isEmptyCategory(string catTitle)
		{
			bool isEmpty = true;
			SQLiteDataReader rdr = null;
			try
			{
				this.currentCommand.Parameters.Clear();
				// "limit 1" is enough because the method only asks whether any row exists.
				this.currentCommand.CommandText = this.generalSelectText + notesTableName + " where category=@cat limit 1";
				this.currentCommand.Parameters.Add(new SQLiteParameter("@cat"));
				this.currentCommand.Parameters["@cat"].Value = catTitle;

				this.currentCommand.ExecuteNonQuery();
				rdr = this.currentCommand.ExecuteReader();
				if (rdr.HasRows)
					isEmpty = false;

				rdr.Dispose();
				rdr = null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				if (rdr != null)
				{
					rdr.Dispose();
					rdr = null;
				}
			}
			return isEmpty;
		}

		#endregion

		private void miWithoutCategory_Click(object sender, EventArgs e)
		{
			// The selected category stays in curCategory, so choosing a category later or leaving
			// this mode returns to it.
			this.withoutCats = true;
			this.UpdateTable();
		}

		private void miChangeFont_Click(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog(curLang, this.dataGrid.Font);
			if (fd.ShowDialog() == DialogResult.OK)
			{
				// setFont changes both the grid and the form font; the form font also becomes the
				// default for later registry reads and the font of password prompts.
				this.setFont(fd.SelectedFont);
				this.writeCurFontSettings();
				//	Mono's DataGrid sizes its rows for the new font only when the list is filled again
				this.UpdateTable();
			}
			fd.Dispose();

			this.BringToFront();
			this.Activate();
		}

		/// <summary>
		/// Sets a font to dataGrid
		/// </summary>
		/// <param name="newFont">Font to set</param>
		private void setFont(Font newFont)
		{
			this.dataGrid.Font = newFont;
			this.Font = newFont;
		}

		private void ChangeCategory(System.Windows.Forms.Keys keyCode)
		{
			// With one category or none, and a current category set, there is nothing to step to;
			// when the current category is empty the first category can still be entered.
			if (this.CategoriesList.Count <= 1 && this.curCategory != "" && this.curCategory != null)
				return;

			try
			{
				switch (keyCode)
				{
					// Right or 3 steps forward with wrap-around: with categories A, B, C and C
					// current, the next is A. From a category not in the list, IndexOf gives -1
					// and the first category is chosen.
					case Keys.Right:
					case Keys.D3:
						if (this.CategoriesList.IndexOf(this.curCategory) != this.CategoriesList.Count - 1)
						{
							this.CurrentCategory = this.CategoriesList[this.CategoriesList.IndexOf(this.curCategory) + 1];
						}
						else
						{
							this.CurrentCategory = this.CategoriesList[0];
						}
						this.UpdateTable();
						break;
					// Left or 1 steps backward; from A in A, B, C it wraps to C.
					case Keys.Left:
					case Keys.D1:
						if (this.CategoriesList.IndexOf(this.curCategory) != 0)
						{
							this.CurrentCategory = this.CategoriesList[this.CategoriesList.IndexOf(this.curCategory) - 1];
						}
						else
						{
							this.CurrentCategory = this.CategoriesList[this.CategoriesList.Count - 1];
						}
						this.UpdateTable();
						break;
					// Up and 2 are accepted but leave the category unchanged.
					case Keys.Up:
					case Keys.D2:
						break;
				}
			}
			catch (Exception)
			{
			}
		}

		// A key starts here, before the grid moves. Mono's DataGrid moves between cells on Left and
		// Right, and marks the current cell changed on Down in the last row; in the list these keys
		// step the category or wrap around
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// hasChanged is cleared here so that, at KeyUp, it shows whether this key itself moved
			// the grid's current cell.
			this.hasChanged = false;
			this.pressedDown = true;
			// Returning true marks these keys handled so the grid does not act on them; Down on
			// the last row is caught the same way.
			if (this.dataGrid.ContainsFocus && (keyData == Keys.Left || keyData == Keys.Right ||
				keyData == Keys.Down && this.dataGrid.CurrentRowIndex == this.table.Rows.Count - 1))
				return true;
			return base.ProcessCmdKey(ref msg, keyData);
		}

		// Method handles the list's keys. Mono's DataGrid raises no KeyDown, so it is called on the
		// form's KeyUp, once the grid has moved; a key that went down in another window is ignored
		private void MainForm_KeyUp(object sender, KeyEventArgs e)
		{
			if (!this.pressedDown)
				return;
			this.pressedDown = false;
			// Category switching is considered only on the first or last row and only when the key
			// did not move the current cell.
			this.changeCatMode = (this.dataGrid.CurrentRowIndex == this.table.Rows.Count - 1 || this.dataGrid.CurrentRowIndex == 0);
			this.changeCatMode = this.changeCatMode && !this.hasChanged;
			if (this.changeCatMode)
			{ //  Change category
				// On row 0, Left is swallowed before the grid sees it, so hasChanged stays false
				// and the category steps backward.
				if (e.KeyCode == Keys.D1 || e.KeyCode == Keys.D3 ||
					e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
				{
					this.ChangeCategory(e.KeyCode);
					return;
				}
			}

			if (this.dataGrid.CurrentRowIndex == -1)
				return;

			if (!this.isShowDeleted)
			{
				// Enter and 5 open the current note, but only outside the trash view.
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.D5)
				{
					this.miOpen_Click(sender, e);
					return;
				}
			}

			// With one row there is nowhere to move, so the key changes nothing.
			int lastRow = ((DataView)this.dataGrid.DataSource).Table.Rows.Count - 1;
			if (lastRow == 0)
				return;

			this.dataGrid.UnSelect(this.dataGrid.CurrentRowIndex);
			// On a hidden keyboard, 2 moves up and 8 moves down, each wrapping at the ends; with 4
			// rows (lastRow 3), pressing 2 on row 0 selects row 3.
			if (e.KeyCode == Keys.D2)
			{   // For hidden keyboard
				if (this.dataGrid.CurrentRowIndex > 0)
					this.dataGrid.CurrentRowIndex -= 1;
				else if (this.dataGrid.CurrentRowIndex == 0)
					this.dataGrid.CurrentRowIndex = lastRow;
			}
			else if (e.KeyCode == Keys.D8)
			{// For hidden keyboard
				try
				{
					if (this.dataGrid.CurrentRowIndex < lastRow)
						this.dataGrid.CurrentRowIndex += 1;
					else
						this.dataGrid.CurrentRowIndex = 0;
				}
				catch (Exception)
				{
				}
			}
			else if (e.KeyCode == Keys.Up)
			{
				// Wraps only when Up did not already move the cell, so Up from row 1 to row 0
				// stays on row 0.
				if (this.dataGrid.CurrentRowIndex == 0 && !this.hasChanged)
					this.dataGrid.CurrentRowIndex = lastRow;
			}
			else if (e.KeyCode == Keys.Down)
			{
				// Down on the last row was swallowed in ProcessCmdKey, so hasChanged is false here
				// and the selection wraps to row 0.
				if (this.dataGrid.CurrentRowIndex == lastRow && !this.hasChanged)
					this.dataGrid.CurrentRowIndex = 0;
			}
			// The old row was unselected above; the row now current is highlighted.
			this.dataGrid.Select(this.dataGrid.CurrentRowIndex);
			this.hasChanged = false;
		}

		private void dataGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			// Read in KeyUp to tell whether the grid moved the cell for the key just pressed.
			this.hasChanged = true;
		}

		private void miRecycleBin_Click(object sender, EventArgs e)
		{
			if (this.isSensible)
			{
				try
				{
					// With toolbars in use the main toolbar is disposed before the trash toolbar
					// is built, so only one toolbar is on the form.
					this.toolBar.Dispose();
					this.toolBar = null;
				}
				catch (Exception)
				{
				}
			}
			this.createTrashToolbar();

			if (this.isSensible)
			{
				// With a toolbar the form shows no menu at all; the tips reuse the menu texts, and
				// the remove button takes the main delete item's text.
				this.Menu = null;
				this.tbView.ToolTipText = this.miViewNote.Text;
				this.tbRestore.ToolTipText = this.miRestoreNote.Text;
				this.tbRemove.ToolTipText = this.miDeleteNote.Text;
				this.tbClear.ToolTipText = this.miPurgeCategoryTrash.Text;
				this.tbExitTrash.ToolTipText = this.miBackToMainWin.Text;
			}
			else
				this.Menu = this.trashMenu;

			// Set before the refresh so UpdateTable selects trashed notes.
			this.isShowDeleted = true;
			this.UpdateTable();
		}

		private void miBackToMainWin_Click(object sender, EventArgs e)
		{
			if (this.isSensible)
			{
				try
				{
					// Mirrors miRecycleBin_Click: the trash toolbar is disposed before the main
					// toolbar is rebuilt.
					this.trashToolBar.Dispose();
					this.trashToolBar = null;
				}
				catch (Exception)
				{
				}
			}

			this.createMainToolbar();

			if (this.isSensible)
				this.setMainToolTips();
			this.Update();
			this.Menu = this.mainMenu;
			this.isShowDeleted = false;
			this.UpdateTable();
		}

		private void miViewNote_Click(object sender, EventArgs e)
		{
			// Needs a non-empty list and a current row.
			if (this.table.Rows.Count == 0 || this.dataGrid.CurrentRowIndex == -1)
				return;

			Cursor.Current = Cursors.WaitCursor;

			this.CreateCommand();
			SQLiteDataReader rdr = null;
			try
			{
				this.currentCommand.Parameters.Clear();
				// The dead='x' condition limits viewing to notes that are in the trash.
				this.currentCommand.CommandText = "select fulltext from notesTable where id=@id and dead='x'";
				this.currentCommand.Parameters.Add(new SQLiteParameter("@id"));

				this.currentCommand.Parameters["@id"].Value = this.table.Rows[this.dataGrid.CurrentCell.RowNumber]["id"].ToString();

				this.currentCommand.ExecuteNonQuery();
				rdr = this.currentCommand.ExecuteReader();
				rdr.Read();
				Cursor.Current = Cursors.Default;
				// Theme and text are shown in a message box with localized labels; any error is
				// ignored and nothing is shown.
				MessageBox.Show((curLang == InterfaceLanguage.RU ? "Тема:\t" : "Theme:\t") + this.table.Rows[this.dataGrid.CurrentCell.RowNumber].ItemArray[0].ToString() +
					(curLang == InterfaceLanguage.RU ? "\nТекст:\t" : "\nText:\t") + rdr.GetString(0));
				rdr.Dispose();
				rdr = null;
			}
			catch (Exception)
			{
			}
			finally
			{
				if (rdr != null)
				{
					rdr.Dispose();
					rdr = null;
				}
				Cursor.Current = Cursors.Default;
			}
		}

		private void miRestoreNote_Click(object sender, EventArgs e)
		{
			// Needs a non-empty list and a current row.
			if (this.table.Rows.Count == 0 || this.dataGrid.CurrentRowIndex == -1)
				return;

			this.CreateCommand();
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				CreateCommand();
				this.currentCommand.Parameters.Clear();
				// Clearing dead puts the note back in the normal list of its category.
				this.currentCommand.CommandText = "update notesTable set dead=null where id=@id";
				this.currentCommand.Parameters.Add(new SQLiteParameter("@id"));

				this.currentCommand.Parameters["@id"].Value = this.table.Rows[this.dataGrid.CurrentCell.RowNumber]["id"].ToString();

				this.currentCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			this.UpdateTable();
		}

		/// <summary>
		/// Permanently deletes the selected trashed note.
		/// </summary>
		private void miRemoveNote_Click(object sender, EventArgs e)
		{
			if (this.table.Rows.Count == 0 || this.dataGrid.CurrentRowIndex == -1)
				return;

			this.CreateCommand();
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				CreateCommand();
				this.currentCommand.Parameters.Clear();
				// The dead='x' condition means only a trashed note can be deleted permanently this
				// way.
				this.currentCommand.CommandText = "delete from notesTable where id=@id and dead='x'";
				this.currentCommand.Parameters.Add(new SQLiteParameter("@id"));
				this.currentCommand.Parameters["@id"].Value = this.table.Rows[this.dataGrid.CurrentCell.RowNumber]["id"].ToString();
				this.currentCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			this.UpdateTable();
		}

		private void miPurgeCategoryTrash_Click(object sender, EventArgs e)
		{
			// An empty trash view skips the confirmation.
			if (this.table.Rows.Count == 0)
				return;

			// The question defaults to No (Button2).
			if (MessageBox.Show(this.deleteAllDeadNotesText,
				appTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				this.CreateCommand();
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					CreateCommand();
					this.currentCommand.Parameters.Clear();
					// Deletes all trashed notes of the current category, or of the uncategorized
					// group in uncategorized mode.
					this.currentCommand.CommandText = "delete from notesTable where dead='x' and (category=" +
						(this.withoutCats ? "'' or category is null" : "@catVal") + ")";
					this.currentCommand.Parameters.Add(new SQLiteParameter("@catVal"));
					this.currentCommand.Parameters["@catVal"].Value = this.curCategory;
					this.currentCommand.ExecuteNonQuery();
					// VACUUM rebuilds the database file to reclaim the space left by deleted rows;
					// run through ExecuteQuery, any failure is ignored.
					this.ExecuteQuery("VACUUM");
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
				this.UpdateTable();
			}
		}

		private void dataGrid_DoubleClick(object sender, EventArgs e)
		{
			// In the trash a double-click only views the note; elsewhere it opens the editor.
			if (this.isShowDeleted)
				this.miViewNote_Click(sender, e);
			else
				this.miOpen_Click(sender, e);
		}

		private void createTrashToolbar()
		{
			try
			{
				// Each call builds a new toolbar and button set, and miBackToMainWin_Click
				// disposes it again.
				this.trashToolBar = new ToolBar();
				this.tbView = new System.Windows.Forms.ToolBarButton();
				this.tbSep0 = new System.Windows.Forms.ToolBarButton();
				this.tbRestore = new System.Windows.Forms.ToolBarButton();
				this.tbRemove = new System.Windows.Forms.ToolBarButton();
				this.tbClear = new System.Windows.Forms.ToolBarButton();
				this.tbSep2 = new System.Windows.Forms.ToolBarButton();
				this.tbExitTrash = new System.Windows.Forms.ToolBarButton();

				this.trashToolBar.Buttons.Add(this.tbView);
				this.trashToolBar.Buttons.Add(this.tbSep0);
				this.trashToolBar.Buttons.Add(this.tbRestore);
				this.trashToolBar.Buttons.Add(this.tbRemove);
				this.trashToolBar.Buttons.Add(this.tbClear);
				this.trashToolBar.Buttons.Add(this.tbSep2);
				this.trashToolBar.Buttons.Add(this.tbExitTrash);
				this.trashToolBar.ImageList = this.imageList;
				this.trashToolBar.Name = "trashToolBar";
				this.trashToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(toolBar_ButtonClick);
				this.tbSep0.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
				this.tbSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;

				// The icon size follows NewItemForm.tbHeight: below 20 gives 16 px, below 28 gives
				// 24, below 36 gives 32, below 52 gives 48. A height of 26 selects the 24 px list,
				// and 52 or more keeps the default imageList.
				if (NewItemForm.tbHeight < 20)
				{
					this.imageList.ImageSize = new Size(16, 16);
					this.trashToolBar.ImageList = this.imageList16;
				}
				else if (NewItemForm.tbHeight < 28)
				{
					this.imageList.ImageSize = new Size(24, 24);
					this.trashToolBar.ImageList = this.imageList24;
				}
				else if (NewItemForm.tbHeight < 36)
				{
					this.imageList.ImageSize = new Size(32, 32);
					this.trashToolBar.ImageList = this.imageList32;
				}
				else if (NewItemForm.tbHeight < 52)
				{
					this.imageList.ImageSize = new Size(48, 48);
					this.trashToolBar.ImageList = this.imageList48;
				}

				// Image indexes refer to positions in the ten-icon lists filled in
				// InitializeComponent.
				this.tbView.ImageIndex = 0;
				this.tbRestore.ImageIndex = 1;
				this.tbRemove.ImageIndex = 2;
				this.tbClear.ImageIndex = 8;
				this.tbExitTrash.ImageIndex = 4;

				this.Controls.Add(this.trashToolBar);
				// Reached only when every step above succeeded; any exception leaves isSensible
				// unchanged.
				this.isSensible = true;
			}
			catch (Exception)
			{
			}
		}

		private void createMainToolbar()
		{
			try
			{
				// Rebuilt on each return from the trash, like the trash toolbar.
				this.toolBar = new ToolBar();
				this.tbAdd = new System.Windows.Forms.ToolBarButton();
				this.tbOpen = new System.Windows.Forms.ToolBarButton();
				this.tbDel = new System.Windows.Forms.ToolBarButton();
				this.tbChangeCat = new System.Windows.Forms.ToolBarButton();
				this.tbSep5 = new System.Windows.Forms.ToolBarButton();
				this.tbSep6 = new System.Windows.Forms.ToolBarButton();
				this.tbRecBin = new System.Windows.Forms.ToolBarButton();

				this.toolBar.Buttons.Add(this.tbOpen);
				this.toolBar.Buttons.Add(this.tbSep5);
				this.toolBar.Buttons.Add(this.tbAdd);
				this.toolBar.Buttons.Add(this.tbDel);
				this.toolBar.Buttons.Add(this.tbSep6);
				this.toolBar.Buttons.Add(this.tbChangeCat);
				this.toolBar.Buttons.Add(this.tbRecBin);
				this.toolBar.ImageList = this.imageList;
				this.toolBar.Name = "toolBar";

				// Same size steps as createTrashToolbar, read from NewItemForm.tbHeight.
				if (NewItemForm.tbHeight < 20)
				{
					this.imageList.ImageSize = new Size(16, 16);
					this.toolBar.ImageList = this.imageList16;
				}
				else if (NewItemForm.tbHeight < 28)
				{
					this.imageList.ImageSize = new Size(24, 24);
					this.toolBar.ImageList = this.imageList24;
				}
				else if (NewItemForm.tbHeight < 36)
				{
					this.imageList.ImageSize = new Size(32, 32);
					this.toolBar.ImageList = this.imageList32;
				}
				else if (NewItemForm.tbHeight < 52)
				{
					this.imageList.ImageSize = new Size(48, 48);
					this.toolBar.ImageList = this.imageList48;
				}

				this.tbAdd.ImageIndex = 6;

				this.tbOpen.ImageIndex = 0;

				this.tbDel.ImageIndex = 2;
				this.tbChangeCat.ImageIndex = 5;
				this.tbSep5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
				this.tbSep6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
				this.tbRecBin.ImageIndex = 9;
				this.toolBar.ButtonClick += new ToolBarButtonClickEventHandler(mainToolBar_ButtonClick);

				this.Controls.Add(this.toolBar);
				// The constructor and setLanguage check this flag to decide whether toolbar tips
				// and menu trimming apply.
				this.isSensible = true;
			}
			catch (Exception)
			{
			}
		}

		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Each trash button calls the handler of the matching trash menu item, so both behave
			// the same.
			if (e.Button == this.tbView)
			{
				this.miViewNote_Click(sender, e);
			}
			else if (e.Button == this.tbRestore)
			{
				this.miRestoreNote_Click(sender, e);
			}
			else if (e.Button == this.tbRemove)
			{
				this.miRemoveNote_Click(sender, e);
			}
			else if (e.Button == this.tbClear)
			{
				this.miPurgeCategoryTrash_Click(sender, e);
			}
			else if (e.Button == this.tbExitTrash)
			{
				this.miBackToMainWin_Click(sender, e);
			}
		}

		private void mainToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Each main button calls the handler of the menu item it replaces.
			if (e.Button == this.tbOpen)
			{
				this.miOpen_Click(sender, e);
			}
			else if (e.Button == this.tbAdd)
			{
				this.miAddNote_Click(sender, e);
			}
			else if (e.Button == this.tbDel)
			{
				this.miDeleteNote_Click(sender, e);
			}
			else if (e.Button == this.tbChangeCat)
			{
				this.miChangeCat_Click(sender, e);
			}
			else if (e.Button == this.tbRecBin)
			{
				this.miRecycleBin_Click(sender, e);
			}
		}

		#region Components

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the database objects are disposed in
			// miExit_Click.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miOpen = new System.Windows.Forms.MenuItem();
			this.miRoot = new System.Windows.Forms.MenuItem();
			this.miAddNote = new System.Windows.Forms.MenuItem();
			this.miDeleteNote = new System.Windows.Forms.MenuItem();
			this.miRecycleBin = new System.Windows.Forms.MenuItem();
			this.miFilter = new System.Windows.Forms.MenuItem();
			this.miSearch = new System.Windows.Forms.MenuItem();
			this.miResetFilter = new System.Windows.Forms.MenuItem();
			this.miSort = new System.Windows.Forms.MenuItem();
			this.miSortByDate = new System.Windows.Forms.MenuItem();
			this.miSortByTheme = new System.Windows.Forms.MenuItem();
			this.miDev2 = new System.Windows.Forms.MenuItem();
			this.miAscSort = new System.Windows.Forms.MenuItem();
			this.miDescSort = new System.Windows.Forms.MenuItem();
			this.miService = new System.Windows.Forms.MenuItem();
			this.miChangeCat = new System.Windows.Forms.MenuItem();
			this.miWithoutCategory = new System.Windows.Forms.MenuItem();
			this.miDev4 = new System.Windows.Forms.MenuItem();
			this.miSetNewPassword = new System.Windows.Forms.MenuItem();
			this.miNeedPassword = new System.Windows.Forms.MenuItem();
			this.miDiv5 = new System.Windows.Forms.MenuItem();
			this.miLanguage = new System.Windows.Forms.MenuItem();
			this.miEnLang = new System.Windows.Forms.MenuItem();
			this.miRuLang = new System.Windows.Forms.MenuItem();
			this.miChangeFont = new System.Windows.Forms.MenuItem();
			this.miDev1 = new System.Windows.Forms.MenuItem();
			this.miAbout = new System.Windows.Forms.MenuItem();
			this.miDev0 = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miClose = new System.Windows.Forms.MenuItem();
			this.dataTable = new System.Data.DataTable();
			this.idCol = new System.Data.DataColumn();
			this.dateCol = new System.Data.DataColumn();
			this.themeCol = new System.Data.DataColumn();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataPanel = new System.Windows.Forms.Panel();
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.lockTimer = new System.Windows.Forms.Timer();
			this.trashMenu = new System.Windows.Forms.MainMenu();
			this.miViewNote = new System.Windows.Forms.MenuItem();
			this.miActions = new System.Windows.Forms.MenuItem();
			this.miRestoreNote = new System.Windows.Forms.MenuItem();
			this.miDiv01 = new System.Windows.Forms.MenuItem();
			this.miRemoveNote = new System.Windows.Forms.MenuItem();
			this.miPurgeCategoryTrash = new System.Windows.Forms.MenuItem();
			this.miDiv02 = new System.Windows.Forms.MenuItem();
			this.miBackToMainWin = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList();
			this.imageList16 = new System.Windows.Forms.ImageList();
			this.imageList24 = new System.Windows.Forms.ImageList();
			this.imageList32 = new System.Windows.Forms.ImageList();
			this.imageList48 = new System.Windows.Forms.ImageList();
			((System.ComponentModel.ISupportInitialize)(this.dataTable)).BeginInit();
			this.dataPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.miOpen);
			this.mainMenu.MenuItems.Add(this.miRoot);
			// 
			// miOpen
			// 
			this.miOpen.Text = "Open";
			this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
			// 
			// miRoot
			// 
			this.miRoot.MenuItems.Add(this.miAddNote);
			this.miRoot.MenuItems.Add(this.miDeleteNote);
			this.miRoot.MenuItems.Add(this.miRecycleBin);
			this.miRoot.MenuItems.Add(this.miFilter);
			this.miRoot.MenuItems.Add(this.miSort);
			this.miRoot.MenuItems.Add(this.miService);
			this.miRoot.MenuItems.Add(this.miDev1);
			this.miRoot.MenuItems.Add(this.miAbout);
			this.miRoot.MenuItems.Add(this.miDev0);
			this.miRoot.MenuItems.Add(this.miExit);
			this.miRoot.MenuItems.Add(this.miClose);
			this.miRoot.Text = "Menu";
			// 
			// miAddNote
			// 
			this.miAddNote.Text = "Add note...";
			this.miAddNote.Click += new System.EventHandler(this.miAddNote_Click);
			// 
			// miDeleteNote
			// 
			this.miDeleteNote.Text = "Delete";
			this.miDeleteNote.Click += new System.EventHandler(this.miDeleteNote_Click);
			// 
			// miRecycleBin
			// 
			this.miRecycleBin.Text = "Category's Trash";
			this.miRecycleBin.Click += new System.EventHandler(this.miRecycleBin_Click);
			// 
			// miFilter
			// 
			this.miFilter.MenuItems.Add(this.miSearch);
			this.miFilter.MenuItems.Add(this.miResetFilter);
			this.miFilter.Text = "Filter";
			// 
			// miSearch
			// 
			this.miSearch.Text = "By theme...";
			this.miSearch.Click += new System.EventHandler(this.miSearch_Click);
			// 
			// miResetFilter
			// 
			this.miResetFilter.Text = "Reset filter";
			this.miResetFilter.Click += new System.EventHandler(this.miResetFilter_Click);
			// 
			// miSort
			// 
			this.miSort.MenuItems.Add(this.miSortByDate);
			this.miSort.MenuItems.Add(this.miSortByTheme);
			this.miSort.MenuItems.Add(this.miDev2);
			this.miSort.MenuItems.Add(this.miAscSort);
			this.miSort.MenuItems.Add(this.miDescSort);
			this.miSort.Text = "Sort";
			// 
			// miSortByDate
			// 
			this.miSortByDate.Checked = true;
			this.miSortByDate.Text = "by date";
			this.miSortByDate.Click += new System.EventHandler(this.miSortByDate_Click);
			// 
			// miSortByTheme
			// 
			this.miSortByTheme.Text = "by theme";
			this.miSortByTheme.Click += new System.EventHandler(this.miSortByTheme_Click);
			// 
			// miDev2
			// 
			this.miDev2.Text = "-";
			// 
			// miAscSort
			// 
			this.miAscSort.Text = "ascendant";
			this.miAscSort.Click += new System.EventHandler(this.miAscSort_Click);
			// 
			// miDescSort
			// 
			this.miDescSort.Checked = true;
			this.miDescSort.Text = "descendant";
			this.miDescSort.Click += new System.EventHandler(this.miDescSort_Click);
			// 
			// miService
			// 
			this.miService.MenuItems.Add(this.miChangeCat);
			this.miService.MenuItems.Add(this.miWithoutCategory);
			this.miService.MenuItems.Add(this.miDev4);
			this.miService.MenuItems.Add(this.miSetNewPassword);
			this.miService.MenuItems.Add(this.miNeedPassword);
			this.miService.MenuItems.Add(this.miDiv5);
			this.miService.MenuItems.Add(this.miLanguage);
			this.miService.MenuItems.Add(this.miChangeFont);
			this.miService.Text = "Service";
			// 
			// miChangeCat
			// 
			this.miChangeCat.Text = "Change category...";
			this.miChangeCat.Click += new System.EventHandler(this.miChangeCat_Click);
			// 
			// miWithoutCategory
			// 
			this.miWithoutCategory.Text = "Notes w/o category";
			this.miWithoutCategory.Click += new System.EventHandler(this.miWithoutCategory_Click);
			// 
			// miDev4
			// 
			this.miDev4.Text = "-";
			// 
			// miSetNewPassword
			// 
			this.miSetNewPassword.Text = "Set new password...";
			this.miSetNewPassword.Click += new System.EventHandler(this.miSetNewPassword_Click);
			// 
			// miNeedPassword
			// 
			this.miNeedPassword.Text = "Protect with password";
			this.miNeedPassword.Click += new System.EventHandler(this.miNeedPassword_Click);
			// 
			// miDiv5
			// 
			this.miDiv5.Text = "-";
			// 
			// miLanguage
			// 
			this.miLanguage.MenuItems.Add(this.miEnLang);
			this.miLanguage.MenuItems.Add(this.miRuLang);
			this.miLanguage.Text = "Language";
			// 
			// miEnLang
			// 
			this.miEnLang.Text = "English";
			this.miEnLang.Click += new System.EventHandler(this.miEnLang_Click);
			// 
			// miRuLang
			// 
			this.miRuLang.Text = "Russian";
			this.miRuLang.Click += new System.EventHandler(this.miRuLang_Click);
			// 
			// miChangeFont
			// 
			this.miChangeFont.Text = "Change font...";
			this.miChangeFont.Click += new System.EventHandler(this.miChangeFont_Click);
			// 
			// miDev1
			// 
			this.miDev1.Text = "-";
			// 
			// miAbout
			// 
			this.miAbout.Text = "About...";
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			// 
			// miDev0
			// 
			this.miDev0.Text = "-";
			// 
			// miExit
			// 
			this.miExit.Text = "Exit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miClose
			// 
			this.miClose.Text = "Hide";
			this.miClose.Click += new System.EventHandler(this.miClose_Click);
			// 
			// dataTable
			// 
			this.dataTable.DisplayExpression = "";
			this.dataTable.Prefix = "";
			this.dataTable.TableName = "";
			// 
			// idCol
			// 
			this.idCol.ColumnMapping = System.Data.MappingType.Element;
			this.idCol.ColumnName = "";
			this.idCol.DataType = typeof(string);
			this.idCol.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
			this.idCol.Expression = "";
			this.idCol.Prefix = "";
			// 
			// dateCol
			// 
			this.dateCol.ColumnMapping = System.Data.MappingType.Element;
			this.dateCol.ColumnName = "";
			this.dateCol.DataType = typeof(string);
			this.dateCol.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
			this.dateCol.Expression = "";
			this.dateCol.Prefix = "";
			// 
			// themeCol
			// 
			this.themeCol.ColumnMapping = System.Data.MappingType.Element;
			this.themeCol.ColumnName = "";
			this.themeCol.DataType = typeof(string);
			this.themeCol.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
			this.themeCol.Expression = "";
			this.themeCol.Prefix = "";
			// 
			// dataColumn1
			// 
			this.dataColumn1.ColumnMapping = System.Data.MappingType.Element;
			this.dataColumn1.ColumnName = "";
			this.dataColumn1.DataType = typeof(string);
			this.dataColumn1.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
			this.dataColumn1.Expression = "";
			this.dataColumn1.Prefix = "";
			// 
			// dataPanel
			// 
			this.dataPanel.Controls.Add(this.dataGrid);
			this.dataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataPanel.Location = new System.Drawing.Point(0, 0);
			this.dataPanel.Name = "dataPanel";
			this.dataPanel.Size = new System.Drawing.Size(240, 266);
			// 
			// dataGrid
			// 
			this.dataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.dataGrid.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid.Font = new System.Drawing.Font("Segoe Condensed", 10F, System.Drawing.FontStyle.Regular);
			this.dataGrid.Location = new System.Drawing.Point(0, 0);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.RowHeadersVisible = false;
			this.dataGrid.Size = new System.Drawing.Size(240, 266);
			this.dataGrid.TabIndex = 1;
			this.dataGrid.DoubleClick += new System.EventHandler(this.dataGrid_DoubleClick);
			this.dataGrid.CurrentCellChanged += new System.EventHandler(this.dataGrid_CurrentCellChanged);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
			// 
			// lockTimer
			// 
			this.lockTimer.Interval = 300000;
			this.lockTimer.Tick += new System.EventHandler(this.lockTimer_Tick);
			// 
			// trashMenu
			// 
			this.trashMenu.MenuItems.Add(this.miViewNote);
			this.trashMenu.MenuItems.Add(this.miActions);
			// 
			// miViewNote
			// 
			this.miViewNote.Text = "View";
			this.miViewNote.Click += new System.EventHandler(this.miViewNote_Click);
			// 
			// miActions
			// 
			this.miActions.MenuItems.Add(this.miRestoreNote);
			this.miActions.MenuItems.Add(this.miDiv01);
			this.miActions.MenuItems.Add(this.miRemoveNote);
			this.miActions.MenuItems.Add(this.miPurgeCategoryTrash);
			this.miActions.MenuItems.Add(this.miDiv02);
			this.miActions.MenuItems.Add(this.miBackToMainWin);
			this.miActions.Text = "Actions";
			// 
			// miRestoreNote
			// 
			this.miRestoreNote.Text = "Restore note";
			this.miRestoreNote.Click += new System.EventHandler(this.miRestoreNote_Click);
			// 
			// miDiv01
			// 
			this.miDiv01.Text = "-";
			// 
			// miRemoveNote
			// 
			this.miRemoveNote.Text = "Remove note";
			this.miRemoveNote.Click += new System.EventHandler(this.miRemoveNote_Click);
			// 
			// miPurgeCategoryTrash
			// 
			this.miPurgeCategoryTrash.Text = "Clear all";
			this.miPurgeCategoryTrash.Click += new System.EventHandler(this.miPurgeCategoryTrash_Click);
			// 
			// miDiv02
			// 
			this.miDiv02.Text = "-";
			// 
			// miBackToMainWin
			// 
			this.miBackToMainWin.Text = "Close Trash";
			this.miBackToMainWin.Click += new System.EventHandler(this.miBackToMainWin_Click);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// imageList16
			// 
			this.imageList16.Images.Clear();
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource3"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource4"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource5"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource6"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource7"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource8"))));
			this.imageList16.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource9"))));
			// 
			// imageList24
			// 
			this.imageList24.ImageSize = new System.Drawing.Size(24, 24);
			this.imageList24.Images.Clear();
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource10"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource11"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource12"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource13"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource14"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource15"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource16"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource17"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource18"))));
			this.imageList24.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource19"))));
			// 
			// imageList32
			// 
			this.imageList32.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList32.Images.Clear();
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource20"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource21"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource22"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource23"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource24"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource25"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource26"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource27"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource28"))));
			this.imageList32.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource29"))));
			// 
			// imageList48
			// 
			this.imageList48.ImageSize = new System.Drawing.Size(48, 48);
			this.imageList48.Images.Clear();
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource30"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource31"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource32"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource33"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource34"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource35"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource36"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource37"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource38"))));
			this.imageList48.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource39"))));
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 266);
			this.Controls.Add(this.dataPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "MN";
			this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
			this.Load += new System.EventHandler(this.mainForm_Load);
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			((System.ComponentModel.ISupportInitialize)(this.dataTable)).EndInit();
			this.dataPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private MenuItem miOpen;
		private MenuItem miRoot;
		private MenuItem miSearch;
		private MenuItem miSort;

		private MainMenu mainMenu;

		private MenuItem miSortByDate;
		private MenuItem miSortByTheme;
		private MenuItem miDev1;
		private MenuItem miAbout;
		private MenuItem miDev0;
		private MenuItem miClose;

		#endregion

		/// <summary>
		/// Designer DataTable that is never filled; the grid shows the separate table field.
		/// </summary>
		private System.Data.DataTable dataTable;
		private System.Data.DataColumn idCol;

		#region Main Menu Items

		private System.Windows.Forms.ImageList imageList48;
		private System.Windows.Forms.ImageList imageList32;
		private System.Windows.Forms.ImageList imageList24;
		private System.Windows.Forms.ImageList imageList16;
		private System.Windows.Forms.ImageList imageList;
		private MenuItem miDev2;
		private MenuItem miDescSort;
		private MenuItem miDev4;
		private MenuItem miSetNewPassword;
		private MenuItem miNeedPassword;
		private MenuItem miDeleteNote;
		private MenuItem miAddNote;
		private MenuItem miService;
		private MenuItem miResetFilter;
		private MenuItem miExit;
		private MenuItem miFilter;
		private MenuItem miAscSort;
		private MenuItem miDiv5;
		private MenuItem miLanguage;
		private MenuItem miEnLang;
		private MenuItem miRuLang;
		/// <summary>
		/// Started in MainForm_Deactivate and stopped in Tick and Activated.
		/// </summary>
		private Timer lockTimer;
		private MenuItem miChangeCat;
		private MenuItem miWithoutCategory;
		private MenuItem miChangeFont;
		private MenuItem miRecycleBin;

		#endregion

		#region Korzina menu

		private System.Windows.Forms.MainMenu trashMenu;
		/// <summary>
		/// Null while the main view is shown; it exists only while the trash view is open with
		/// toolbars.
		/// </summary>
		private System.Windows.Forms.ToolBar trashToolBar;
		private System.Windows.Forms.ToolBarButton tbView;
		private System.Windows.Forms.ToolBarButton tbSep0;
		private System.Windows.Forms.ToolBarButton tbRestore;
		private System.Windows.Forms.ToolBarButton tbRemove;
		private System.Windows.Forms.ToolBarButton tbClear;
		private System.Windows.Forms.ToolBarButton tbSep2;
		private System.Windows.Forms.ToolBarButton tbExitTrash;
		private MenuItem miViewNote;

		private MenuItem miActions;
		private MenuItem miRestoreNote;

		private MenuItem miRemoveNote;
		private MenuItem miBackToMainWin;
		private MenuItem miDiv01;
		private MenuItem miPurgeCategoryTrash;
		private MenuItem miDiv02;
		private DataColumn dateCol;
		private DataColumn themeCol;
		private DataColumn dataColumn1;
		/// <summary>
		/// Replaced by createMainToolbar each time the main view is shown again.
		/// </summary>
		private ToolBar toolBar;
		private ToolBarButton tbOpen;
		private ToolBarButton tbSep5;
		private ToolBarButton tbAdd;
		private ToolBarButton tbDel;
		private ToolBarButton tbSep6;
		private ToolBarButton tbChangeCat;
		private ToolBarButton tbRecBin;

		#endregion

		private Panel dataPanel;
		/// <summary>
		/// Bound to dataView by FillTable; its row numbers index table.Rows directly.
		/// </summary>
		private DataGrid dataGrid;
	}
}
