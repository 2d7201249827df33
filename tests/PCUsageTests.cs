/*
 * xUnit tests that drive the PCUsage window through text files beside the executable: month files
 * named by year and month, holding tab-separated day lines, and the running log pcusage.txt. Each
 * test writes its files in Shift_JIS through Write or WriteMonth, opens the window with Show, then
 * checks the month list, the grid, the owned forms or err.txt. Raise fires control events by
 * calling their protected On methods through reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace logreco
{
    // The program reads and writes beside its executable, so every test writes its files there
    // and removes them again; the tests of this class run one after another.
    public class PCUsageTests : IDisposable
    {
        /// <summary>
        /// No trailing separator, so file names are joined with Path.Combine.
        /// </summary>
        string strFolderPath = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Taken once per test, so entry dates and the current month file agree with each other.
        /// </summary>
        DateTime dtToday = DateTime.Today;
        PCUsage frmMain;

        public PCUsageTests()
        {
            // frmMain is still null here, so this call only deletes leftover files.
            Dispose();
        }

        public void Dispose()
        {
            if (frmMain != null) frmMain.Dispose();
            // Deletes every .txt in the folder, including err.txt and pcusage.txt, not only those
            // this test wrote.
            foreach (string strFile in Directory.GetFiles(strFolderPath, "*.txt")) File.Delete(strFile);
        }

        void Write(string strName, params string[] strLines)
        {
            // Shift_JIS is also the encoding AppLog reads pcusage.txt with.
            File.WriteAllLines(Path.Combine(strFolderPath, strName), strLines, Encoding.GetEncoding("shift_jis"));
        }

        void WriteMonth(DateTime dtMonth, params string[] strLines)
        {
            // The file name is the four-digit year followed by the two-digit month, with no
            // separator.
            Write(dtMonth.ToString("yyyyMM") + ".txt", strLines);
        }

        // A 145-field day line: the date, then 144 slots of one code.
        static string Day(DateTime dtDay, string strCode)
        {
            // 144 slots is 24 hours of six ten-minute slots, which with the date gives the 145
            // grid columns checked later.
            return dtDay.ToString("yyyy/MM/dd") + "\t" + string.Join("\t", Enumerable.Repeat(strCode, 144));
        }

        string Entry(string strCode, string strTime)
        {
            // The code letter runs straight into the date, with one space before the time.
            return strCode + dtToday.ToString("yyyy/MM/dd") + " " + strTime;
        }

        PCUsage Show()
        {
            // Kept in frmMain so Dispose closes it after the test.
            frmMain = new PCUsage();
            frmMain.Show();
            return frmMain;
        }

        ListBox List()
        {
            // Searches child controls too; [0] throws if no list box has that name.
            return (ListBox)frmMain.Controls.Find("listBox1", true)[0];
        }

        static void Raise(Control control, string strMethod, EventArgs e)
        {
            // Picks the non-public instance method whose one parameter has e's runtime type, so
            // EventArgs.Empty matches OnMouseEnter(EventArgs).
            control.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        [Fact]
        public void MainOpensTheWindowWithItsIcon()
        {
            Form frmShown = null;
            EventHandler idle = null;
            // The handler unhooks itself first so it runs once, then closes the first open form,
            // which ends Application.Run inside Main.
            idle = (s, e) => { Application.Idle -= idle; frmShown = Application.OpenForms[0]; frmShown.Close(); };
            Application.Idle += idle;

            // Main takes no parameters, so the argument array is null; the call returns once the
            // idle handler has closed the window.
            typeof(PCUsage).Assembly.EntryPoint.Invoke(null, null);

            Assert.IsType<PCUsage>(frmShown);
            Assert.Equal("PC稼働状況", frmShown.Text);
            Assert.Equal(new Size(16, 16), frmShown.Icon.Size);
        }

        [Fact]
        public void MonthListHoldsMonthsWithAFileNewestFirst()
        {
            DateTime dtOld = dtToday.AddMonths(-2);
            WriteMonth(dtToday, Day(dtToday, "0"));
            WriteMonth(dtOld, Day(dtOld, "0"));
            // A month file this far back is expected to be left out of the list.
            WriteMonth(new DateTime(2011, 12, 1), Day(new DateTime(2011, 12, 1), "0"));

            Show();

            Assert.Equal(new[] { dtToday.ToString("yyyy年MM月"), dtOld.ToString("yyyy年MM月") }, List().Items.Cast<string>());
        }

        [Fact]
        public void CurrentMonthJoinsTodaysLogInItsSlotsAndColoursThem()
        {
            DateTime dtBefore = dtToday.AddDays(-1);
            WriteMonth(dtToday, Day(dtBefore, "1"), "x\t1", "");
            // Each entry fills the ten-minute slot holding its time: 09:25 lands in 9:20 and
            // 23:59:59 in 23:50; the checks expect A as "1", B as "2", C and the slots between
            // entries as "0".
            Write("pcusage.txt", Entry("A", "00:00:00"), Entry("B", "09:25:00"), Entry("A", "09:30:00"),
                Entry("C", "10:00:00"), Entry("B", "23:59:59"));

            DataGridView grid = Show().dataGridView1;

            // Today's row comes first, then yesterday's; the short "x\t1" line and the blank line
            // give no row.
            Assert.Equal(2, grid.RowCount);
            Assert.Equal(dtToday.ToString("yyyy/MM/dd"), grid[0, 0].Value);
            Assert.Equal(dtBefore.ToString("yyyy/MM/dd"), grid[0, 1].Value);
            Assert.Equal("1", grid["0:00", 0].Value);
            Assert.Equal("0", grid["0:10", 0].Value);
            Assert.Equal("2", grid["9:20", 0].Value);
            Assert.Equal("1", grid["9:30", 0].Value);
            Assert.Equal("0", grid["10:00", 0].Value);
            Assert.Equal("2", grid["23:50", 0].Value);
            // Cell colour follows its code: "0" gray, "1" light blue, "2" light pink.
            Assert.Equal(Color.Gray, grid["0:10", 0].Style.BackColor);
            Assert.Equal(Color.LightBlue, grid["9:30", 0].Style.BackColor);
            Assert.Equal(Color.LightPink, grid["9:20", 0].Style.BackColor);
            // Header colours mark particular hours, blue at 9:00 and 18:00 and red at 12:00,
            // against the gray and dark gray of the other headers.
            Assert.Equal(Color.Blue, grid.Columns["9:00"].HeaderCell.Style.BackColor);
            Assert.Equal(Color.Red, grid.Columns["12:00"].HeaderCell.Style.BackColor);
            Assert.Equal(Color.Blue, grid.Columns["18:00"].HeaderCell.Style.BackColor);
            Assert.Equal(Color.DarkGray, grid.Columns["10:00"].HeaderCell.Style.BackColor);
            Assert.Equal(Color.Gray, grid.Columns["15:00"].HeaderCell.Style.BackColor);

            // A month file that begins with a blank line still gets today's row, coloured.
            frmMain.Dispose();
            WriteMonth(dtToday, "");
            grid = Show().dataGridView1;
            Assert.Equal(1, grid.RowCount);
            Assert.Equal(dtToday.ToString("yyyy/MM/dd"), grid[0, 0].Value);
            Assert.Equal(Color.LightBlue, grid["9:30", 0].Style.BackColor);
        }

        [Fact]
        public void ChoosingAMonthShowsThatMonthAlone()
        {
            DateTime dtOld = dtToday.AddMonths(-2);
            WriteMonth(dtToday, Day(dtToday.AddDays(-1), "1"));
            WriteMonth(dtOld, Day(dtOld, "2"));
            Write("pcusage.txt", Entry("A", "09:00:00"));
            Show();

            // Index 1 is the older month, since the list runs newest first.
            List().SelectedIndex = 1;

            DataGridView grid = frmMain.dataGridView1;
            Assert.Equal(145, grid.ColumnCount);
            // A past month gets no row from today's log.
            Assert.Equal(1, grid.RowCount);
            Assert.Equal(dtOld.ToString("yyyy/MM/dd"), grid[0, 0].Value);
            // Column 1 is the first slot, 0:00, holding code "2".
            Assert.Equal(Color.LightPink, grid[1, 0].Style.BackColor);
        }

        [Fact]
        public void SortingColoursTheGridAgain()
        {
            WriteMonth(dtToday, Day(dtToday.AddDays(-1), "0"));
            Write("pcusage.txt", Entry("A", "09:00:00"));
            DataGridView grid = Show().dataGridView1;
            // Changes today's 0:00 slot, which starts at row 0, after its colour was set.
            grid[1, 0].Value = "2";

            // Ascending dates move today's row to index 1, where its new value must be coloured
            // pink.
            grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);

            Assert.Equal("2", grid[1, 1].Value);
            Assert.Equal(Color.LightPink, grid[1, 1].Style.BackColor);
        }

        [Fact]
        public void DoubleClickOnACellOpensTheRunningLogOwnedByTheMainWindow()
        {
            WriteMonth(dtToday, Day(dtToday.AddDays(-1), "0"));
            string[] strEntries = { Entry("A", "09:00:00"), Entry("B", "09:10:00") };
            Write("pcusage.txt", strEntries);
            DataGridView grid = Show().dataGridView1;

            // Mono's grid raises no cell event for a header, so its indices go to the handler itself.
            MethodInfo handler = typeof(PCUsage).GetMethod("dataGridView1_CellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic);
            // A column of -1 is the row header and a row of -1 the column header; neither opens a
            // window.
            handler.Invoke(frmMain, new object[] { grid, new DataGridViewCellEventArgs(-1, 0) });
            handler.Invoke(frmMain, new object[] { grid, new DataGridViewCellEventArgs(1, -1) });
            Assert.Empty(frmMain.OwnedForms);

            Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
            AppLog frmLog = Assert.IsType<AppLog>(Assert.Single(frmMain.OwnedForms));
            // The window shows the running log line for line.
            Assert.Equal(strEntries, ((TextBox)frmLog.Controls.Find("textBox1", true)[0]).Lines);

            // Without a running log the window opens empty.
            File.Delete(Path.Combine(strFolderPath, "pcusage.txt"));
            Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
            // The first log window is still owned, so the new one is at index 1.
            Assert.Equal("", ((TextBox)frmMain.OwnedForms[1].Controls.Find("textBox1", true)[0]).Text);
        }

        [Fact]
        public void ABadLogLineGoesToErrTxtAndTheMonthStillShows()
        {
            WriteMonth(dtToday, Day(dtToday.AddDays(-1), "1"));
            // The second line cannot be parsed and raises a FormatException.
            Write("pcusage.txt", Entry("A", "09:00:00"), "not an entry");

            DataGridView grid = Show().dataGridView1;

            Assert.Contains("FormatException", File.ReadAllText(Path.Combine(strFolderPath, "err.txt"), Encoding.GetEncoding("shift_jis")));
            Assert.Single(List().Items);
            // Only yesterday's row of code "1" remains; today's row is missing after the failure,
            // so its first slot is light blue.
            Assert.Equal(1, grid.RowCount);
            Assert.Equal(Color.LightBlue, grid[1, 0].Style.BackColor);
        }

        [Fact]
        public void MovingIntoTheGridClearsTheSelection()
        {
            WriteMonth(dtToday, Day(dtToday.AddDays(-1), "1"));
            DataGridView grid = Show().dataGridView1;
            // A selected cell must exist before the mouse enters, or the check proves nothing.
            grid[1, 0].Selected = true;

            Raise(grid, "OnMouseEnter", EventArgs.Empty);

            Assert.Empty(grid.SelectedCells);
        }
    }
}
