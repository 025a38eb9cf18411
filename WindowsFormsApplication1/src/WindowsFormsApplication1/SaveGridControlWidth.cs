/*
 * Persists the column widths of one Syncfusion grid in the per-user application registry and puts
 * them back later. A constructor takes the subkey name, the grid, a default width and optional
 * per-column fallback widths, and opens the subkey at once. Save writes each column's current
 * width into the subkey, and Load reads each column back. When a column has no readable stored
 * width, Load uses the listed width, then a fixed alternating pattern if one was set, then the
 * default. Save replaces the key held in userReg, so a Load after a Save reads through the handle
 * Save opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Microsoft.Win32;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Saves and restores one grid's column widths in a subkey named by the caller, with one value
    /// per column: "col0", "col1", and so on.
    /// </summary>
    public class SaveGridControlWidth
    {
        /// <summary>
        /// Subkey name, which Save uses to reopen the subkey under Application.UserAppDataRegistry
        /// on each call.
        /// </summary>
        private string name;
        /// <summary>
        /// The grid whose ColWidths Save reads and Load writes. Its ColCount sets how many columns
        /// both methods walk.
        /// </summary>
        private GridControl g1;
        /// <summary>
        /// Width used when no stored value, list entry or pattern supplies one. A list entry of 0
        /// also resolves to this width.
        /// </summary>
        private int default_col_width;
        /// <summary>
        /// Fallback widths by column index, starting at column 0. An entry of 0 means "use
        /// default_col_width".
        /// </summary>
        private List<int> ini_col_width_list = new List<int>();
        /// <summary>
        /// A value of 0 turns the alternating width pattern off, so the pattern can never begin at
        /// column 0.
        /// </summary>
        private int pattern_start = 0;
        /// <summary>
        /// Number of columns, starting at pattern_start, that alternate between 40 and 20. The
        /// three columns after them get 60. Constructors without pattern arguments leave it at 0,
        /// and they also leave pattern_start at 0.
        /// </summary>
        private int col_patterns;
        /// <summary>
        /// Starts as the application's per-user registry root. Each constructor replaces it with
        /// the named subkey, and Save replaces it again.
        /// </summary>
        Microsoft.Win32.RegistryKey userReg = Application.UserAppDataRegistry;

        /// <summary>
        /// Basic form with no fallback list, so any column without a stored value gets def. The
        /// other overloads differ only in how many fallback widths they append, in order, starting
        /// at col0.
        /// </summary>
        public SaveGridControlWidth(string text, GridControl g1_, int def)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            // CreateSubKey opens the subkey or creates it, and returns a writable key that Load
            // reads from.
            userReg = userReg.CreateSubKey(text);
        }

        /// <summary>
        /// One fallback width, which applies to column 0 only.
        /// </summary>
        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5, int col6)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            ini_col_width_list.Add(col6);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5, int col6, int col7)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            ini_col_width_list.Add(col6);
            ini_col_width_list.Add(col7);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5, int col6, int col7, int col8)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            ini_col_width_list.Add(col6);
            ini_col_width_list.Add(col7);
            ini_col_width_list.Add(col8);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5, int col6, int col7, int col8, int col9)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            ini_col_width_list.Add(col6);
            ini_col_width_list.Add(col7);
            ini_col_width_list.Add(col8);
            ini_col_width_list.Add(col9);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5, int col6, int col7, int col8, int col9, int col10)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            ini_col_width_list.Add(col6);
            ini_col_width_list.Add(col7);
            ini_col_width_list.Add(col8);
            ini_col_width_list.Add(col9);
            ini_col_width_list.Add(col10);
            userReg = userReg.CreateSubKey(text);
        }

        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5, int col6, int col7, int col8, int col9, int col10, int col11)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            ini_col_width_list.Add(col6);
            ini_col_width_list.Add(col7);
            ini_col_width_list.Add(col8);
            ini_col_width_list.Add(col9);
            ini_col_width_list.Add(col10);
            ini_col_width_list.Add(col11);
            userReg = userReg.CreateSubKey(text);
        }
        /// <summary>
        /// Pattern form: columns given here take priority. Later columns follow the pattern
        /// described in Load.
        /// </summary>
        public SaveGridControlWidth(int pattern_start_, int col_patterns_, string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5)
        {
            // Any value above 0 turns the pattern on. A value of 0 or below leaves it off, because
            // Load tests pattern_start > 0.
            pattern_start = pattern_start_;
            col_patterns = col_patterns_;
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            userReg = userReg.CreateSubKey(text);
        }

        /// <summary>
        /// Ten listed widths, so Load consults the pattern only from column 10 on. If pattern_start
        /// is below 10, the list still decides columns up to 9.
        /// </summary>
        public SaveGridControlWidth(int pattern_start_, int col_patterns_, string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5, int col6, int col7, int col8, int col9)
        {
            pattern_start = pattern_start_;
            col_patterns = col_patterns_;
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            ini_col_width_list.Add(col6);
            ini_col_width_list.Add(col7);
            ini_col_width_list.Add(col8);
            ini_col_width_list.Add(col9);
            userReg = userReg.CreateSubKey(text);
        }

        /// <summary>
        /// Longest list: thirteen fallbacks for columns 0 to 12. Columns past 12 go straight to
        /// default_col_width, because pattern_start stays 0.
        /// </summary>
        public SaveGridControlWidth(string text, GridControl g1_, int def, int col0, int col1, int col2, int col3, int col4, int col5, int col6, int col7, int col8, int col9, int col10, int col11, int col12)
        {
            g1 = g1_;
            name = text;
            default_col_width = def;
            ini_col_width_list.Add(col0);
            ini_col_width_list.Add(col1);
            ini_col_width_list.Add(col2);
            ini_col_width_list.Add(col3);
            ini_col_width_list.Add(col4);
            ini_col_width_list.Add(col5);
            ini_col_width_list.Add(col6);
            ini_col_width_list.Add(col7);
            ini_col_width_list.Add(col8);
            ini_col_width_list.Add(col9);
            ini_col_width_list.Add(col10);
            ini_col_width_list.Add(col11);
            ini_col_width_list.Add(col12);
            userReg = userReg.CreateSubKey(text);
        }


        /// <summary>
        /// Writes each column's width as a value named col plus its index, overwriting earlier
        /// values. Values left from an earlier run with a higher ColCount are not removed.
        /// </summary>
        public void Save()
        {

            // If the subkey has been removed since construction, nothing is saved.
            userReg = Application.UserAppDataRegistry.OpenSubKey(name);
            if (userReg == null) { return; }
            // OpenSubKey returns a read-only key, and SetValue on it would throw. CreateSubKey
            // gets a writable handle to the same subkey.
            userReg = Application.UserAppDataRegistry.CreateSubKey(name);

            // The bound is inclusive, so columns 0 to ColCount are written. That is ColCount + 1
            // values.
            for (int c = 0; c <= g1.ColCount; c++)
            {
                int val = g1.ColWidths[c];
                string c_s = "col" + c.ToString();
                // SetValue stores an int as a DWORD, and GetValue returns that as a boxed int, so
                // the cast in Load succeeds for values written here.
                userReg.SetValue(c_s, val);
            }
        }

        /// <summary>
        /// Sets each column from 0 to ColCount on its own, so a missing or unreadable value sends
        /// only that column to the fallbacks. If a Save found the subkey gone, userReg is left
        /// null; each GetValue here then throws, and every column falls back.
        /// </summary>
        public void Load() {
            // The inclusive bound matches Save, so both methods cover the same indexes.
            for (int c = 0; c <= g1.ColCount; c++)
            {
                // The bare catch takes any exception. A value of another registry type fails the
                // cast and is handled like a missing one.
                try
                {
                    string c_s = "col" + c.ToString();
                    // A missing value unboxes from null and throws, which sends this column to the
                    // fallbacks below.
                    int val = (int)userReg.GetValue(c_s);
                    g1.ColWidths[c] = val;
                }
                catch
                {
                    // Fallback order: the explicit list first, then the pattern, then
                    // default_col_width.
                    if (c < ini_col_width_list.Count)
                    {
                        // A listed 0 means use the default, so a caller can set later columns
                        // while earlier ones keep def. For example, with def 50 and list 0, 80,
                        // column 0 gets 50 and column 1 gets 80.
                        if (ini_col_width_list[c] != 0) { g1.ColWidths[c] = ini_col_width_list[c]; }
                        else { g1.ColWidths[c] = default_col_width; }
                    }
                    else if (pattern_start > 0)
                    {
                        // Example with pattern_start 7 and col_patterns 4, and fewer than 7 listed
                        // widths. Columns 7 and 9 get 40, and 8 and 10 get 20. Columns 11 to 13
                        // get 60, and column 14 onward get the default.
                        if (c >= pattern_start &&
                            c < pattern_start + col_patterns)
                        {
                            // Parity follows the column index itself, not its offset from
                            // pattern_start. With an even pattern_start such as 6, the first
                            // pattern column gets 20, not 40.
                            if (c % 2 == 1) { g1.ColWidths[c] = 40; }
                            else { g1.ColWidths[c] = 20; }
                        }
                        else
                        if (c < pattern_start + col_patterns + 3)
                        {
                            // Columns past the list but below pattern_start also fail the range
                            // test above and reach this branch, so they get 60 too. For example,
                            // with six listed widths and pattern_start 7, column 6 gets 60.
                            g1.ColWidths[c] = 60;
                        }
                        else
                        {
                            g1.ColWidths[c] = default_col_width;
                        }
                    }
                    else { g1.ColWidths[c] = default_col_width; }
                }
            }
        }
    }
}
