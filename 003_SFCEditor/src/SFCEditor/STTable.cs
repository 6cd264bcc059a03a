/*
 * Holds the state-transition table rows and step timeouts and serializes them into one text
 * string. Rows can be appended, or inserted at the front through a counter so that front rows keep
 * their insertion order. SortTable then orders rows by ActiveState. ToMMFile writes the text to a
 * file named by Build.mmfName in the MATLAB run context, and otherwise into the named
 * memory-mapped file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Rennofen.IO.FileMap;
using System.Windows.Forms;
using System.Globalization;


namespace SFCEditor
{
    public class STTable
    {
        #region timeOuts

        private double[] timeOuts;

        public double[] TimeOuts
        {
            get { return timeOuts; }
            // The setter stores its own copy, so later changes to the caller's array do not reach
            // the table.
            set
            {
                int s = value.Length;
                double[] tmp = new double[s];
                for (int i = 0; i < s; i++)
                {
                    tmp[i] = Convert.ToDouble(value[i],CultureInfo.InvariantCulture);
                }
                timeOuts = tmp;
            }
        }
        #endregion

        private List<STTableRow> Table = new List<STTableRow>();

        /// <summary>
        /// Counts rows added through AddRowToBegin. Each such row goes after the earlier front
        /// rows, so front inserts A then B give A, B before any appended rows.
        /// </summary>
        private int frontRowCount=0;
        public void AddRow(STTableRow newRow)
        {
            Table.Add(newRow);
        }

        public void AddRowToBegin(STTableRow newRow)
        {
            Table.Insert(frontRowCount++, newRow);
        }

        /// <summary>
        /// Returns the live list, so changes made through it change the table.
        /// </summary>
        public List<STTableRow> Rows
        {
            get
            {
                return Table;
            }
        }

        public int[][] ToArray()
        {
            List<int[]> list = new List<int[]>();
            foreach (STTableRow r in Table)
                list.Add(r.ToArray());
            return list.ToArray();
        }

        public bool ToMMFile(ChartData cd)
        {
            string text;
            int count;

            count = Table.Count;

            // The format is count[row;row;...][t0 t1 ...]. Trailing separators are removed, and an
            // empty table or timeout list leaves its brackets empty.
            text = count.ToString() + "[";

            // For example, two rows with timeouts 0 and 1.5 give "2[row1;row2][0 1.5]", with the
            // row text taken from STTableRow.ToString.
            foreach (STTableRow row in Rows)
                text += row.ToString() + ";";

            text = text.TrimEnd(';');

            text += "][";

            for (int i = 0; i < TimeOuts.Length; i++)
                text += TimeOuts[i].ToString(CultureInfo.InvariantCulture) + " ";

            text = text.TrimEnd(' ');
            text += "]";

            if (MainForm.mainForm.RunContext == Enumerators.RunContext.MATLAB)
            {
                TextWriter tw = null;

                try
                {
                    // Writes the text as ASCII and replaces any existing file content.
                    tw = new StreamWriter(Build.mmfName.Trim(), false, Encoding.ASCII);
                    tw.Write(text);
                    tw.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(MainForm.GetLocalizableString("WFMB.sendingTSimulink") + "\n\n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                finally
                {
                    if (tw != null)
                        tw.Close();
                }
            }
            else
            {
                MemoryMappedFile mmf = null;
                Stream s = null;
                BinaryWriter binaryWriter = null;

                try
                {
                    string _mmfName = Build.mmfName.Trim();
                    mmf = MemoryMappedFile.Open(MapAccess.FileMapWrite, _mmfName);
                    // Only the first 8192 bytes of the mapping are viewed.
                    // BinaryWriter.Write(string) puts a length prefix before the ASCII bytes.
                    s = mmf.MapView(MapAccess.FileMapWrite, 0, 8192);
                    binaryWriter = new BinaryWriter(s, Encoding.ASCII);

                    binaryWriter.Write(text);

                    binaryWriter.Close();

                    mmf.Close();

                    s.Close();

                    return true;
                }
                catch (FileMapIOException ex)
                {
                    MessageBox.Show(MainForm.GetLocalizableString("WFMB.sendingToTelretia") + "\n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                finally
                {
                    if (binaryWriter != null)
                        binaryWriter.Close();
                    if (mmf != null)
                        mmf.Close();
                    if (s != null)
                        s.Close();
                }
            }
        }

        internal void SortTable()
        {
            // This bubble sort orders rows by ascending ActiveState. It swaps only on strictly
            // greater values, so rows with equal states keep their order, front rows included.
            // Each pass shrinks last by one.
            int last = Table.Count - 1;

            for (int i = 0; i < Table.Count; i++)
            {
                for (int j = 0; j < last; j++)
                    if (Table[j].ActiveState > Table[j + 1].ActiveState)
                    {
                        STTableRow temp = Table[j];
                        Table[j] = Table[j + 1];
                        Table[j + 1] = temp;
                    }
                last--;
            }
        }
    }
}
