/*
 * Shows PC activity as a grid with one row per day and one column per ten-minute slot, read from
 * text logs in the executable's folder. On load, PCUsage_Load lists each month that has a
 * yyyyMM.txt file, then calls ReadMonth for the current month. Choosing a list entry clears the
 * grid and calls ReadMonth for that month. ReadMonth builds 145 columns (the date plus 144 slots)
 * and adds a row for each valid line of the month file. For the current month it also turns
 * pcusage.txt into a row for its day, then sorts newest first and calls SetCellColor, which paints
 * slot values 0, 1 and 2 as colour blocks. Caught exceptions are passed to ErrLog rather than
 * shown to the user.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace logreco
{
    public partial class PCUsage : Form
    {
        /// <summary>
        /// Folder of the running executable with a trailing backslash, so month file names such as
        /// 201205.txt can be appended directly.
        /// </summary>
        string strFolderPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\";
        public PCUsage()
        {
            // Creates the split list/grid layout and wires the Load, list selection and grid event
            // handlers used below.
            InitializeComponent();
        }

        /// <summary>
        /// Appends a timestamped exception report, followed by a blank line, to err.txt in
        /// Shift_JIS; called from every catch block in this form.
        /// </summary>
        internal void ErrLog(Exception ex)
        {
            // Any failure while writing the log is swallowed, so reporting an error never throws
            // back into the handler that caught it.
            try
            {
                string strErrLog = strFolderPath + "\\err.txt";
                System.IO.File.AppendAllText(strErrLog, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + Environment.NewLine + ex.ToString() + Environment.NewLine + Environment.NewLine, Encoding.GetEncoding("shift_jis"));
            }
            catch { }
        }

        /// <summary>
        /// Colours the slot cells and hour header cells. It assumes ReadMonth has already created
        /// the 145 columns; if not, Columns[i] throws and the error goes to ErrLog.
        /// </summary>
        private void SetCellColor()
        {
            try
            {
                //セルの色を変更
                DataGridViewCellStyle style1 = new DataGridViewCellStyle();
                // Foreground equals background in each style, so the 0/1/2 digit is hidden and
                // only a solid block of colour shows.
                style1.ForeColor = Color.Gray;
                style1.BackColor = Color.Gray;

                DataGridViewCellStyle style2 = new DataGridViewCellStyle();
                style2.ForeColor = Color.LightBlue;
                style2.BackColor = Color.LightBlue;

                DataGridViewCellStyle style3 = new DataGridViewCellStyle();
                style3.ForeColor = Color.LightPink;
                style3.BackColor = Color.LightPink;
                // Columns 1 to 144 are the ten-minute slots; column 0, the date, keeps the width
                // set by AutoResizeColumns.
                for (int i = 1; i < 145; i++)
                {
                    dataGridView1.Columns[i].Width = 8;
                }

                for (int x = 0; x < dataGridView1.RowCount; x++)
                {
                    // Column y covers minute 10*(y-1) of the day, e.g. y=56 is 550 minutes, the
                    // 9:10 slot.
                    for (int y = 1; y < 145; y++)
                    {
                        // Values other than "0", "1" or "2" keep the default style; a cell whose
                        // Value is null would throw here and stop the colouring.
                        if (dataGridView1[y, x].Value.ToString().Equals("0")) dataGridView1[y, x].Style = style1;
                        if (dataGridView1[y, x].Value.ToString().Equals("1")) dataGridView1[y, x].Style = style2;
                        if (dataGridView1[y, x].Value.ToString().Equals("2")) dataGridView1[y, x].Style = style3;
                        // (y-1) divisible by 6 marks the first slot of each hour, e.g. y=7 is 60
                        // minutes, 1:00.
                        if ((y - 1) % 6 == 0)
                        {
                            // Every third hour (0:00, 3:00, 6:00 and so on) gets a darker header
                            // than the other hours.
                            if ((y - 1) % 18 == 0)
                            {
                                dataGridView1.Columns[y].HeaderCell.Style.BackColor = Color.Gray;
                            }
                            else
                            {
                                dataGridView1.Columns[y].HeaderCell.Style.BackColor = Color.DarkGray;
                            }
                            // These three assignments run inside the loop after the hourly
                            // shading, so they override it: column 55 is 540 minutes (9:00), 73 is
                            // 720 (12:00) and 109 is 1080 (18:00). Because they sit inside the row
                            // loop, header colours appear only when the grid has at least one row.
                            dataGridView1.Columns[55].HeaderCell.Style.BackColor = Color.Blue; //9時
                            dataGridView1.Columns[73].HeaderCell.Style.BackColor = Color.Red; //12時
                            dataGridView1.Columns[109].HeaderCell.Style.BackColor = Color.Blue; //18時
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrLog(ex);
            }
        }
        /// <summary>
        /// Appends columns to the grid and does not remove existing ones, so callers must start
        /// with an empty grid: on Load it is empty, and listBox1_SelectedIndexChanged clears it
        /// first. Each of the three stages has its own try, so a failure in one still lets the
        /// later stages run.
        /// </summary>
        void ReadMonth(DateTime dtMonth)
        {
            #region 項目作成
            try
            {
                // Column order fixes the layout that both file formats map onto: index 0 is the
                // date and index k (1 to 144) is the slot starting at (k-1)*10 minutes.
                dataGridView1.Columns.Add("Date", "年月日");
                dataGridView1.Columns.Add("0:00", "0:00");
                dataGridView1.Columns.Add("0:10", "0:10");
                dataGridView1.Columns.Add("0:20", "0:20");
                dataGridView1.Columns.Add("0:30", "0:30");
                dataGridView1.Columns.Add("0:40", "0:40");
                dataGridView1.Columns.Add("0:50", "0:50");
                dataGridView1.Columns.Add("1:00", "1:00");
                dataGridView1.Columns.Add("1:10", "1:10");
                dataGridView1.Columns.Add("1:20", "1:20");
                dataGridView1.Columns.Add("1:30", "1:30");
                dataGridView1.Columns.Add("1:40", "1:40");
                dataGridView1.Columns.Add("1:50", "1:50");
                dataGridView1.Columns.Add("2:00", "2:00");
                dataGridView1.Columns.Add("2:10", "2:10");
                dataGridView1.Columns.Add("2:20", "2:20");
                dataGridView1.Columns.Add("2:30", "2:30");
                dataGridView1.Columns.Add("2:40", "2:40");
                dataGridView1.Columns.Add("2:50", "2:50");
                dataGridView1.Columns.Add("3:00", "3:00");
                dataGridView1.Columns.Add("3:10", "3:10");
                dataGridView1.Columns.Add("3:20", "3:20");
                dataGridView1.Columns.Add("3:30", "3:30");
                dataGridView1.Columns.Add("3:40", "3:40");
                dataGridView1.Columns.Add("3:50", "3:50");
                dataGridView1.Columns.Add("4:00", "4:00");
                dataGridView1.Columns.Add("4:10", "4:10");
                dataGridView1.Columns.Add("4:20", "4:20");
                dataGridView1.Columns.Add("4:30", "4:30");
                dataGridView1.Columns.Add("4:40", "4:40");
                dataGridView1.Columns.Add("4:50", "4:50");
                dataGridView1.Columns.Add("5:00", "5:00");
                dataGridView1.Columns.Add("5:10", "5:10");
                dataGridView1.Columns.Add("5:20", "5:20");
                dataGridView1.Columns.Add("5:30", "5:30");
                dataGridView1.Columns.Add("5:40", "5:40");
                dataGridView1.Columns.Add("5:50", "5:50");
                dataGridView1.Columns.Add("6:00", "6:00");
                dataGridView1.Columns.Add("6:10", "6:10");
                dataGridView1.Columns.Add("6:20", "6:20");
                dataGridView1.Columns.Add("6:30", "6:30");
                dataGridView1.Columns.Add("6:40", "6:40");
                dataGridView1.Columns.Add("6:50", "6:50");
                dataGridView1.Columns.Add("7:00", "7:00");
                dataGridView1.Columns.Add("7:10", "7:10");
                dataGridView1.Columns.Add("7:20", "7:20");
                dataGridView1.Columns.Add("7:30", "7:30");
                dataGridView1.Columns.Add("7:40", "7:40");
                dataGridView1.Columns.Add("7:50", "7:50");
                dataGridView1.Columns.Add("8:00", "8:00");
                dataGridView1.Columns.Add("8:10", "8:10");
                dataGridView1.Columns.Add("8:20", "8:20");
                dataGridView1.Columns.Add("8:30", "8:30");
                dataGridView1.Columns.Add("8:40", "8:40");
                dataGridView1.Columns.Add("8:50", "8:50");
                dataGridView1.Columns.Add("9:00", "9:00");
                dataGridView1.Columns.Add("9:10", "9:10");
                dataGridView1.Columns.Add("9:20", "9:20");
                dataGridView1.Columns.Add("9:30", "9:30");
                dataGridView1.Columns.Add("9:40", "9:40");
                dataGridView1.Columns.Add("9:50", "9:50");
                dataGridView1.Columns.Add("10:00", "10:00");
                dataGridView1.Columns.Add("10:10", "10:10");
                dataGridView1.Columns.Add("10:20", "10:20");
                dataGridView1.Columns.Add("10:30", "10:30");
                dataGridView1.Columns.Add("10:40", "10:40");
                dataGridView1.Columns.Add("10:50", "10:50");
                dataGridView1.Columns.Add("11:00", "11:00");
                dataGridView1.Columns.Add("11:10", "11:10");
                dataGridView1.Columns.Add("11:20", "11:20");
                dataGridView1.Columns.Add("11:30", "11:30");
                dataGridView1.Columns.Add("11:40", "11:40");
                dataGridView1.Columns.Add("11:50", "11:50");
                dataGridView1.Columns.Add("12:00", "12:00");
                dataGridView1.Columns.Add("12:10", "12:10");
                dataGridView1.Columns.Add("12:20", "12:20");
                dataGridView1.Columns.Add("12:30", "12:30");
                dataGridView1.Columns.Add("12:40", "12:40");
                dataGridView1.Columns.Add("12:50", "12:50");
                dataGridView1.Columns.Add("13:00", "13:00");
                dataGridView1.Columns.Add("13:10", "13:10");
                dataGridView1.Columns.Add("13:20", "13:20");
                dataGridView1.Columns.Add("13:30", "13:30");
                dataGridView1.Columns.Add("13:40", "13:40");
                dataGridView1.Columns.Add("13:50", "13:50");
                dataGridView1.Columns.Add("14:00", "14:00");
                dataGridView1.Columns.Add("14:10", "14:10");
                dataGridView1.Columns.Add("14:20", "14:20");
                dataGridView1.Columns.Add("14:30", "14:30");
                dataGridView1.Columns.Add("14:40", "14:40");
                dataGridView1.Columns.Add("14:50", "14:50");
                dataGridView1.Columns.Add("15:00", "15:00");
                dataGridView1.Columns.Add("15:10", "15:10");
                dataGridView1.Columns.Add("15:20", "15:20");
                dataGridView1.Columns.Add("15:30", "15:30");
                dataGridView1.Columns.Add("15:40", "15:40");
                dataGridView1.Columns.Add("15:50", "15:50");
                dataGridView1.Columns.Add("16:00", "16:00");
                dataGridView1.Columns.Add("16:10", "16:10");
                dataGridView1.Columns.Add("16:20", "16:20");
                dataGridView1.Columns.Add("16:30", "16:30");
                dataGridView1.Columns.Add("16:40", "16:40");
                dataGridView1.Columns.Add("16:50", "16:50");
                dataGridView1.Columns.Add("17:00", "17:00");
                dataGridView1.Columns.Add("17:10", "17:10");
                dataGridView1.Columns.Add("17:20", "17:20");
                dataGridView1.Columns.Add("17:30", "17:30");
                dataGridView1.Columns.Add("17:40", "17:40");
                dataGridView1.Columns.Add("17:50", "17:50");
                dataGridView1.Columns.Add("18:00", "18:00");
                dataGridView1.Columns.Add("18:10", "18:10");
                dataGridView1.Columns.Add("18:20", "18:20");
                dataGridView1.Columns.Add("18:30", "18:30");
                dataGridView1.Columns.Add("18:40", "18:40");
                dataGridView1.Columns.Add("18:50", "18:50");
                dataGridView1.Columns.Add("19:00", "19:00");
                dataGridView1.Columns.Add("19:10", "19:10");
                dataGridView1.Columns.Add("19:20", "19:20");
                dataGridView1.Columns.Add("19:30", "19:30");
                dataGridView1.Columns.Add("19:40", "19:40");
                dataGridView1.Columns.Add("19:50", "19:50");
                dataGridView1.Columns.Add("20:00", "20:00");
                dataGridView1.Columns.Add("20:10", "20:10");
                dataGridView1.Columns.Add("20:20", "20:20");
                dataGridView1.Columns.Add("20:30", "20:30");
                dataGridView1.Columns.Add("20:40", "20:40");
                dataGridView1.Columns.Add("20:50", "20:50");
                dataGridView1.Columns.Add("21:00", "21:00");
                dataGridView1.Columns.Add("21:10", "21:10");
                dataGridView1.Columns.Add("21:20", "21:20");
                dataGridView1.Columns.Add("21:30", "21:30");
                dataGridView1.Columns.Add("21:40", "21:40");
                dataGridView1.Columns.Add("21:50", "21:50");
                dataGridView1.Columns.Add("22:00", "22:00");
                dataGridView1.Columns.Add("22:10", "22:10");
                dataGridView1.Columns.Add("22:20", "22:20");
                dataGridView1.Columns.Add("22:30", "22:30");
                dataGridView1.Columns.Add("22:40", "22:40");
                dataGridView1.Columns.Add("22:50", "22:50");
                dataGridView1.Columns.Add("23:00", "23:00");
                dataGridView1.Columns.Add("23:10", "23:10");
                dataGridView1.Columns.Add("23:20", "23:20");
                dataGridView1.Columns.Add("23:30", "23:30");
                dataGridView1.Columns.Add("23:40", "23:40");
                dataGridView1.Columns.Add("23:50", "23:50");
            #endregion

            #region 過去ログ
                // Month files are named yyyyMM.txt, e.g. 201205.txt for May 2012. If the file is
                // missing, the grid keeps its columns and gets no past rows.
                if (System.IO.File.Exists(strFolderPath + dtMonth.ToString("yyyyMM") + ".txt"))
                {
                    string[] strLog = System.IO.File.ReadAllLines(strFolderPath + dtMonth.ToString("yyyyMM") + ".txt", Encoding.GetEncoding("shift_jis"));
                    // An empty file or an empty first line adds no rows from this file, but
                    // today's row, the sort and the colouring still follow.
                    if (strLog.Length > 0 && !strLog[0].Equals(""))
                    {
                        for (int i = 0; i < strLog.Length; i++)
                        {

                            // Each line is expected to be tab-separated: a date followed by 144
                            // slot values.
                            string[] strArray = strLog[i].Split('\t');

                            // Lines with any other field count, including blank lines, are skipped
                            // silently rather than reported.
                            if (strArray.Length == 145)
                            {
                                DataGridViewRow row = new DataGridViewRow();
                                row.CreateCells(dataGridView1);
                                // The date text is stored as-is; the later descending sort is a
                                // string sort, which matches date order only when every line uses
                                // the same zero-padded yyyy/MM/dd form.
                                row.SetValues(
                                    strArray[0],
                                    strArray[1], strArray[2], strArray[3], strArray[4], strArray[5], strArray[6], strArray[7], strArray[8], strArray[9],
                                    strArray[10], strArray[11], strArray[12], strArray[13], strArray[14], strArray[15], strArray[16], strArray[17], strArray[18], strArray[19],
                                    strArray[20], strArray[21], strArray[22], strArray[23], strArray[24], strArray[25], strArray[26], strArray[27], strArray[28], strArray[29],
                                    strArray[30], strArray[31], strArray[32], strArray[33], strArray[34], strArray[35], strArray[36], strArray[37], strArray[38], strArray[39],
                                    strArray[40], strArray[41], strArray[42], strArray[43], strArray[44], strArray[45], strArray[46], strArray[47], strArray[48], strArray[49],
                                    strArray[50], strArray[51], strArray[52], strArray[53], strArray[54], strArray[55], strArray[56], strArray[57], strArray[58], strArray[59],
                                    strArray[60], strArray[61], strArray[62], strArray[63], strArray[64], strArray[65], strArray[66], strArray[67], strArray[68], strArray[69],
                                    strArray[70], strArray[71], strArray[72], strArray[73], strArray[74], strArray[75], strArray[76], strArray[77], strArray[78], strArray[79],
                                    strArray[80], strArray[81], strArray[82], strArray[83], strArray[84], strArray[85], strArray[86], strArray[87], strArray[88], strArray[89],
                                    strArray[90], strArray[91], strArray[92], strArray[93], strArray[94], strArray[95], strArray[96], strArray[97], strArray[98], strArray[99],
                                    strArray[100], strArray[101], strArray[102], strArray[103], strArray[104], strArray[105], strArray[106], strArray[107], strArray[108], strArray[109],
                                    strArray[110], strArray[111], strArray[112], strArray[113], strArray[114], strArray[115], strArray[116], strArray[117], strArray[118], strArray[119],
                                    strArray[120], strArray[121], strArray[122], strArray[123], strArray[124], strArray[125], strArray[126], strArray[127], strArray[128], strArray[129],
                                    strArray[130], strArray[131], strArray[132], strArray[133], strArray[134], strArray[135], strArray[136], strArray[137], strArray[138], strArray[139],
                                    strArray[140], strArray[141], strArray[142], strArray[143], strArray[144]
                                    );
                                dataGridView1.Rows.Add(row);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrLog(ex);
            }
            #endregion

            #region 当日ログ
            try
            {
                // The live log is merged only when the requested month is the current month; past
                // months come from their month file alone.
                if (dtMonth.Year == DateTime.Today.Year && dtMonth.Month == DateTime.Today.Month)
                {
                    if (System.IO.File.Exists(strFolderPath + "\\pcusage.txt"))
                    {
                        string[] strLogNow = System.IO.File.ReadAllLines(strFolderPath + "\\pcusage.txt", Encoding.GetEncoding("shift_jis"));

                        if (strLogNow.Length > 0 && !strLogNow[0].Equals(""))
                        {
                            // Each log line is one marker character followed by a date/time. The
                            // first line's timestamp fixes the day this row represents, and a line
                            // that fails to parse throws and skips the whole row.
                            DateTime dtTargetTime = DateTime.Parse(strLogNow[0].Substring(1, strLogNow[0].Length - 1));
                            DateTime dtTargetDay = dtTargetTime.Date;

                            // Slots with no entry default to "0"; an "A" line sets "1" and a "B"
                            // line sets "2".
                            string[] strConLog = new string[144];
                            for (int i = 0; i < 144; i++)
                            {
                                strConLog[i] = "0";
                            }

                            // intAB holds the slot where the last match was found. Each line's
                            // search starts from it, so lines are assumed to be in time order; a
                            // line earlier than that slot is not placed.
                            int intAB = 0;
                            for (int i = 0; i < strLogNow.Length; i++)
                            {
                                dtTargetTime = DateTime.Parse(strLogNow[i].Substring(1, strLogNow[i].Length - 1));
                                for (int j = intAB; j < 144; j++)
                                {
                                    // Finds the half-open ten-minute slot that holds the
                                    // timestamp. Example: "A" at 09:15 on the first line's day is
                                    // 555 minutes, so j=55 (550 to 560), and strConLog[55]="1",
                                    // which appears in grid column 56 under 9:10. A line from
                                    // another day matches no slot and changes nothing.
                                    if (dtTargetTime >= dtTargetDay.AddMinutes(10 * j) && dtTargetTime < dtTargetDay.AddMinutes(10 * (j + 1)))
                                    {
                                        // intAB moves even when the marker is neither A nor B.
                                        // Such a line leaves its slot unchanged, and the search
                                        // runs on to 144 without another match.
                                        intAB = j;
                                        if (strLogNow[i].StartsWith("A"))
                                        {
                                            // A later line in the same slot overwrites the value,
                                            // so the last A or B logged within a ten-minute window
                                            // decides its colour.
                                            strConLog[j] = "1";
                                            break;
                                        }
                                        else if (strLogNow[i].StartsWith("B"))
                                        {
                                            strConLog[j] = "2";
                                            break;
                                        }
                                    } 
                                }
                            }

                            DataGridViewRow row1 = new DataGridViewRow();
                            row1.CreateCells(dataGridView1);
                            // The row's date is written in yyyy/MM/dd form so it sorts with the
                            // month-file rows.
                            row1.SetValues(dtTargetDay.ToString("yyyy/MM/dd"),
                                strConLog[0], strConLog[1], strConLog[2], strConLog[3], strConLog[4], strConLog[5], strConLog[6], strConLog[7], strConLog[8],
                                strConLog[9], strConLog[10], strConLog[11], strConLog[12], strConLog[13], strConLog[14], strConLog[15], strConLog[16], strConLog[17], strConLog[18],
                                strConLog[19], strConLog[20], strConLog[21], strConLog[22], strConLog[23], strConLog[24], strConLog[25], strConLog[26], strConLog[27], strConLog[28],
                                strConLog[29], strConLog[30], strConLog[31], strConLog[32], strConLog[33], strConLog[34], strConLog[35], strConLog[36], strConLog[37], strConLog[38],
                                strConLog[39], strConLog[40], strConLog[41], strConLog[42], strConLog[43], strConLog[44], strConLog[45], strConLog[46], strConLog[47], strConLog[48],
                                strConLog[49], strConLog[50], strConLog[51], strConLog[52], strConLog[53], strConLog[54], strConLog[55], strConLog[56], strConLog[57], strConLog[58],
                                strConLog[59], strConLog[60], strConLog[61], strConLog[62], strConLog[63], strConLog[64], strConLog[65], strConLog[66], strConLog[67], strConLog[68],
                                strConLog[69], strConLog[70], strConLog[71], strConLog[72], strConLog[73], strConLog[74], strConLog[75], strConLog[76], strConLog[77], strConLog[78],
                                strConLog[79], strConLog[80], strConLog[81], strConLog[82], strConLog[83], strConLog[84], strConLog[85], strConLog[86], strConLog[87], strConLog[88],
                                strConLog[89], strConLog[90], strConLog[91], strConLog[92], strConLog[93], strConLog[94], strConLog[95], strConLog[96], strConLog[97], strConLog[98],
                                strConLog[99], strConLog[100], strConLog[101], strConLog[102], strConLog[103], strConLog[104], strConLog[105], strConLog[106], strConLog[107], strConLog[108],
                                strConLog[109], strConLog[110], strConLog[111], strConLog[112], strConLog[113], strConLog[114], strConLog[115], strConLog[116], strConLog[117], strConLog[118],
                                strConLog[119], strConLog[120], strConLog[121], strConLog[122], strConLog[123], strConLog[124], strConLog[125], strConLog[126], strConLog[127], strConLog[128],
                                strConLog[129], strConLog[130], strConLog[131], strConLog[132], strConLog[133], strConLog[134], strConLog[135], strConLog[136], strConLog[137], strConLog[138],
                                strConLog[139], strConLog[140], strConLog[141], strConLog[142], strConLog[143]);
                            dataGridView1.Rows.Add(row1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrLog(ex);
            }
            #endregion

            #region 画面項目調整
            try
            {
                // Turns off the trailing new-row placeholder, whose empty cells would make
                // Value.ToString() in SetCellColor throw.
                dataGridView1.AllowUserToAddRows = false;
                // Sizes all columns to their content first; SetCellColor then narrows the 144 slot
                // columns to 8 pixels, leaving only the date column at its fitted width.
                dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                // Newest day first. Sorting raises the Sorted event, whose handler already runs
                // SetCellColor before the explicit call below.
                dataGridView1.Sort(dataGridView1.Columns[0], ListSortDirection.Descending);

                // Clears the cell selected by default so its selection highlight does not cover a
                // coloured cell.
                dataGridView1.ClearSelection();
                SetCellColor();
            }
            catch (Exception ex)
            {
                ErrLog(ex);
            }
            #endregion
        }

        /// <summary>
        /// Fills the month list, then shows the current month without waiting for the user to pick
        /// an entry.
        /// </summary>
        private void PCUsage_Load(object sender, EventArgs e)
        {
            try
            {
                #region リストボックス設定
                // Steps back one month at a time from today. AddMonths clamps the day (e.g. 31
                // March becomes 29 February), but the month still moves by exactly one. The loop
                // stops once dt is not after 1 January 2012, so on the first day of a month
                // January 2012 itself is not checked.
                for (DateTime dt = DateTime.Today; dt > DateTime.Parse("2012/1/1"); dt = dt.AddMonths(-1))
                {
                    // Only months with a file are listed, newest first, as "yyyy年MM月" entries;
                    // listBox1_SelectedIndexChanged parses that exact form.
                    if (System.IO.File.Exists(strFolderPath + dt.ToString("yyyyMM") + ".txt"))
                    {
                        listBox1.Items.Add(dt.ToString("yyyy") + "年" + dt.ToString("MM") + "月");
                    }
                }
                #endregion
                ReadMonth(DateTime.Today);
            }
            catch(Exception ex)
            {
                ErrLog(ex);
            }
        }

        /// <summary>
        /// Rebuilds the grid for the chosen month.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Removes the previous month's columns, which in an unbound grid also removes its
                // rows, because ReadMonth appends a full set of 145 columns.
                dataGridView1.Columns.Clear();
                // Turns an entry such as "2012年05月" into "2012/05/1", which parses as the first
                // day of that month; ReadMonth only uses its year and month.
                string strSelectedMonth = listBox1.Items[listBox1.SelectedIndex].ToString().Replace('年', '/').Replace('月', '/') + "1";
                DateTime dtMonth = DateTime.Parse(strSelectedMonth);
                ReadMonth(dtMonth);
            }
            catch (Exception ex)
            {
                ErrLog(ex);
            }
        }

        /// <summary>
        /// Opens an AppLog window owned by this form on any double-click of a data cell. The
        /// clicked row and column are not passed to it.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1, so double-clicks on headers do nothing.
            if (e.RowIndex == -1 || e.ColumnIndex == -1) return;
            AppLog frmLog = new AppLog(1);
            frmLog.Show(this);
        }

        /// <summary>
        /// Runs SetCellColor after every sort, including the one ReadMonth starts.
        /// </summary>
        private void dataGridView1_Sorted(object sender, EventArgs e)
        {
            SetCellColor();
        }

        /// <summary>
        /// Gives the grid focus and then drops any selection, so the selection highlight does not
        /// hide the slot colours while the pointer is over the grid.
        /// </summary>
        private void dataGridView1_MouseEnter(object sender, EventArgs e)
        {
            dataGridView1.Select();
            dataGridView1.ClearSelection();
        }

    }
}
