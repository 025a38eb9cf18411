/*
 * A user-control page that edits one group of row constraints in a Syncfusion grid, with one
 * constraint per data row. set_datagridview_from_singleA must run first. It takes the shared
 * singleA model, the resource manager and the group, builds the shift-label image toolbar, sizes
 * the pattern area from the longest pattern and fills each row through draw_format. Edits arrive
 * through toolbar clicks (set_cell_data), dropdowns whose choice lists are rebuilt as they open,
 * and row or column insert and delete handlers raised by constraint_base; make_zebla re-shades the
 * rows after each change. Saving runs check_data_gridview, rebuilds a row_constraint list from the
 * grid, writes it into singleA's row constraints at page_no and asks the owning form to refresh,
 * while page commands (insert, delete, move, tab color) go to that form with this page's index.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ExtensionMethods;

namespace WindowsFormsApplication1
{
    public partial class row_constraint_page : UserControl
    {
        /// <summary>
        /// Index of this page; it selects the members entry that saving overwrites and is passed to
        /// every page command of the owning form.
        /// </summary>
        int page_no;
        /// <summary>
        /// True for a phase page: only two constraint types are offered, phase labels fill the
        /// toolbar, and the first and last day type columns are left out.
        /// </summary>
        bool phase_mode;
        private row_constraint_form ccf;
        private singleA SingleA;
        private row_constraints_group CCG;
        /// <summary>
        /// Working copy of the group's constraints; it is loaded as a deep copy and replaced by a
        /// fresh list on each save.
        /// </summary>
        List<row_constraint> list = new List<row_constraint>();
        private ResourceManager rm;
        public TabPage tabpage;
        /// <summary>
        /// Shift label images in label_list order; it becomes the grid's ImageList, so a cell's
        /// ImageIndex is an index into label_list.
        /// </summary>
        private ImageList im = new ImageList();
        /// <summary>
        /// Labels behind the toolbar buttons and images; rebuilt by draw_image_list and read by
        /// get_shiftlevel and get_imageidx.
        /// </summary>
        private List<label_tag_class> label_list = new List<label_tag_class>();
        /// <summary>
        /// Persists column widths under the key "row" or "rowphase"; created in
        /// set_datagridview_from_singleA and written by Save.
        /// </summary>
        SaveGridControlWidth SGW;
        const int max_patterns = 7;
        /// <summary>
        /// Fewest pattern slots shown, even when the longest stored pattern is shorter.
        /// </summary>
        const int min_patterns = 7;

        /// <summary>
        /// First grid column of the pattern area; columns 0 to 5 are number, enable, name, day
        /// type, group type and constraint type.
        /// </summary>
        const int pattern_start = 6;


        /// <summary>
        /// Number of pattern columns, two per slot: an even column holds the invert checkbox and
        /// the odd column after it holds the shift image. Max, min, soft level, first and last day
        /// type follow from 6 + col_patterns; for example 7 slots give 14 columns, 6..19, with max
        /// at 20.
        /// </summary>
        int col_patterns = 14;

        /// <summary>
        /// Width of the checkbox columns; image_width is the width of the image columns and also
        /// the default row height.
        /// </summary>
        const int combo_width = 20;
        const int image_width = 40;

        /// <summary>
        /// Stores only the tab, the index and the owning form; the grid stays empty until
        /// set_datagridview_from_singleA is called.
        /// </summary>
        public row_constraint_page(TabPage tabpage_, int page_no_, row_constraint_form ccf_)
        {
            tabpage = tabpage_;
            page_no = page_no_;
            ccf = ccf_;
            phase_mode = false;
            InitializeComponent();
        }
        /// <summary>
        /// Must follow inserts, deletes and moves of pages, because page_no picks the members entry
        /// that saving overwrites.
        /// </summary>
        public void set_page_no(int p)
        {
            page_no = p;
        }

        /// <summary>
        /// Scrolls to constraint number no (zero-based) and marks its row header red; data rows
        /// start at grid row 2, so no = 0 shows row 2. A number whose row is not below RowCount is
        /// ignored.
        /// </summary>
        public void open_constraint(int no)
        {

            if (no + 2 < constraint_base1.get_grid().RowCount)
            {
                constraint_base1.get_grid().TopRowIndex = no + 2;
                constraint_base1.get_grid()[no + 2, 0].BackColor = Color.Red;

            }

        }
        /// <summary>
        /// Builds the localized constraint-type choices in a fixed order, with an optional leading
        /// empty entry. A phase page gets only the inhibit-pattern and max/min-pattern types, so
        /// rows with another type fail validation there.
        /// </summary>
        private StringCollection make_constraint_type_collection(bool add_empty)
        {
            StringCollection d = new StringCollection();
            if (add_empty) d.Add("");
            d.Add(rm.GetString("inhibitpattern"));
            d.Add(rm.GetString("maxminpattern"));
            if (!phase_mode)
            {
                d.Add(rm.GetString("maxminhours"));
                d.Add(rm.GetString("phasecount"));
            }


            return d;

        }
        /// <summary>
        /// Maps the type text in column 5 of grid row i back to its row_constraint.Type value by
        /// comparing it, without whitespace, to the localized strings. It returns -1 when nothing
        /// matches, which validation reports as an invalid type.
        /// </summary>
        private int get_constraint_type_as_int(int i)
        {
            string s = constraint_base1.get_grid()[i, 5].Text.RemoveWhitespace();
            if (rm.GetString("inhibitpattern") == s) return (int)row_constraint.Type.DAY_PATTERN;
            if (rm.GetString("maxminpattern") == s) return (int)row_constraint.Type.DAY_PATTERN_NUM;
            if (rm.GetString("maxminhours") == s) return (int)row_constraint.Type.HOUR_NUM;
            if (rm.GetString("phasecount") == s) return (int)row_constraint.Type.PHASE_NUM;

            return -1;

        }
        /// <summary>
        /// Inverse of get_constraint_type_as_int, used when filling a row; an unknown code gives an
        /// empty string and therefore an empty type cell.
        /// </summary>
        private string get_constraint_type_as_string(int i)
        {
            switch (i)
            {
                case (int)row_constraint.Type.DAY_PATTERN: return rm.GetString("inhibitpattern");
                case (int)row_constraint.Type.DAY_PATTERN_NUM: return rm.GetString("maxminpattern");
                case (int)row_constraint.Type.HOUR_NUM: return rm.GetString("maxminhours");
                case (int)row_constraint.Type.PHASE_NUM: return rm.GetString("phasecount");

            }

            return "";

        }
        /// <summary>
        /// Validates each data row before a save and returns true without checking when the page
        /// checkbox is off. On the first failing row it reddens that row's header, shows a message
        /// numbered from 1 (grid row 2 shows as (1)) and returns false. Rows that pass, and
        /// disabled rows, get the corner cell's color back, which clears red marks left by an
        /// earlier run.
        /// </summary>
        public bool check_data_gridview()
        {
            if (constraint_base1.get_checkbox().CheckState != CheckState.Checked) return true;
            Color c0 = constraint_base1.get_grid()[0, 0].BackColor;
            string vs = rm.GetString("automaticthismonth");
            StringCollection active_day_type = SingleA.get_active_day_collections(false, vs);
            StringCollection active_group_types = SingleA.get_active_group_members_collections(false);
            StringCollection actove_constraint_type = make_constraint_type_collection(false);


            // Names already seen on enabled rows; a second enabled row with the same name fails.
            SortedSet<string> hs = new SortedSet<string>();

            for (int i = 2; i <= constraint_base1.get_grid().RowCount; i++)
            {
                // A row counts as enabled when its column-1 checkbox text is "true" or when header
                // cell [0,1] holds "True"; disabled rows skip every check below.
                bool uu = constraint_base1.get_grid()[i, 1].Text.ToString() == "true" || constraint_base1.get_grid()[0, 1].Text.ToString() == "True";
                if (uu)
                {
                    string def_name = constraint_base1.get_grid()[i, 2].Text.RemoveWhitespace();
                    if (def_name == "")
                    {
                        constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("name_sb_set"));
                        return false;
                    }
                    if (hs.Contains(def_name))
                    {
                        constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + def_name + ":" + rm.GetString("duplicateddefname"));
                        return false;
                    }
                    hs.Add(def_name);

                    // Day and group values must still be in singleA's current active lists, so a
                    // row whose day type or group has since been removed fails here.
                    string primary_day_type = constraint_base1.get_grid()[i, 3].Text.RemoveWhitespace();

                    if (!active_day_type.Contains(primary_day_type))
                    {
                        constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("invaliddaytype"));
                        return false;
                    }
                    string staff_property_type = constraint_base1.get_grid()[i, 4].Text.RemoveWhitespace();
                    if (!active_group_types.Contains(staff_property_type))
                    {
                        constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("invalidgrouptype"));
                        return false;
                    }
                    string constraint_type = constraint_base1.get_grid()[i, 5].Text.RemoveWhitespace();
                    if (!actove_constraint_type.Contains(constraint_type))
                    {
                        constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("invalidconstrainttype"));
                        return false;
                    }

                    int c_type = get_constraint_type_as_int(i);
                    // The inhibit-pattern type needs no max or min; the three count types must
                    // have at least one of them.
                    switch (c_type)
                    {
                        case (int)row_constraint.Type.DAY_PATTERN:
                            break;
                        case (int)row_constraint.Type.DAY_PATTERN_NUM:
                        case (int)row_constraint.Type.HOUR_NUM:
                        case (int)row_constraint.Type.PHASE_NUM:
                            // These three cells sit right after the pattern area, at 6 +
                            // col_patterns, +1 and +2.
                            string max_ = constraint_base1.get_grid()[i, 6 + col_patterns].Text.RemoveWhitespace();
                            string min_ = constraint_base1.get_grid()[i, 6 + col_patterns + 1].Text.RemoveWhitespace();
                            string soft_constraint_level = constraint_base1.get_grid()[i, 6 + col_patterns + 2].Text.RemoveWhitespace();

                            if (max_ == "" && min_ == "")
                            {
                                constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                                MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("atleastmaxmin"));
                                return false;
                            }
                            // A soft constraint level is refused for the hours type but allowed
                            // for pattern-count and phase-count.
                            if (soft_constraint_level != "")
                            {
                                if (get_constraint_type_as_int(i) == (int)row_constraint.Type.HOUR_NUM)
                                {
                                    constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                                    MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("no_soft_constraint"));
                                    return false;
                                }
                            }
                            break;
                        default:
                            constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                            MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("invalidconstrainttype"));
                            return false;
                    }


                    // Scans the image columns (7, 9, ... below 6 + col_patterns) and keeps the
                    // last one that has an image. With 14 pattern columns it checks 7 through 19,
                    // and 0 means no slot holds a shift.
                    int max_pattern_ix_active = 0;
                    for (int j = 6 + 1; j < 6 + col_patterns; j += 2)
                    {
                        if (constraint_base1.get_grid()[i, j].ImageIndex >= 0)
                        {
                            max_pattern_ix_active = j;
                        }
                    }
                    if (max_pattern_ix_active == 0)
                    {
                        constraint_base1.get_grid()[i, 0].BackColor = Color.Red;
                        MessageBox.Show("(" + (i - 1).ToString() + ")" + rm.GetString("atleastonepatternsbdefined"));
                        return false;
                    }

                }
                // Restores the header color for rows that passed or are disabled.
                constraint_base1.get_grid()[i, 0].BackColor = c0;

            }
            return true;
        }
        /// <summary>
        /// Saves only when check_data_gridview passes; otherwise the stored group stays unchanged.
        /// Every data row is saved, disabled ones included, with use taken from the enable test.
        /// </summary>
        private void save_data_grid()
        {
            if (!check_data_gridview()) return;
            list = new List<row_constraint>();
            for (int i = 2; i <= constraint_base1.get_grid().RowCount; i++)
            {
                bool uu = constraint_base1.get_grid()[i, 1].Text.ToString() == "true" || constraint_base1.get_grid()[0, 1].Text.ToString() == "True";
                {
                    // The name comes from column 2; the false argument matches the one used for
                    // the blank rows in row_insert and row_add.
                    row_constraint cc = new row_constraint(constraint_base1.get_grid()[i, 2].Text.RemoveWhitespace(), false);
                    cc.use = uu;
                    string primary_day_type = constraint_base1.get_grid()[i, 3].Text.RemoveWhitespace();

                    cc.primary_day_type = primary_day_type;
                    string staff_property_type = constraint_base1.get_grid()[i, 4].Text.RemoveWhitespace();
                    cc.staff_property_type = staff_property_type;
                    cc.constraint_type = get_constraint_type_as_int(i);
                    string max_ = constraint_base1.get_grid()[i, 6 + col_patterns].Text.RemoveWhitespace();
                    string min_ = constraint_base1.get_grid()[i, 6 + col_patterns + 1].Text.RemoveWhitespace();
                    string soft_constraint_level = constraint_base1.get_grid()[i, 6 + col_patterns + 2].Text.RemoveWhitespace();


                    string first_day_type, last_day_type;
                    // The first and last day type columns exist only on non-phase pages, so phase
                    // constraints keep the values row_constraint gives them.
                    if (!phase_mode)
                    {
                        first_day_type = constraint_base1.get_grid()[i, 6 + col_patterns + 3].Text.RemoveWhitespace();
                        cc.first_day_type = first_day_type;
                        last_day_type = constraint_base1.get_grid()[i, 6 + col_patterns + 4].Text.RemoveWhitespace();
                        cc.last_day_type = last_day_type;
                    }


                    // Max and min strings go to row_constraint together with singleA, so macro or
                    // group names from the choice list are resolved there; an empty string is
                    // passed as it is.
                    cc.set_max_value(SingleA, max_);
                    cc.set_min_value(SingleA, min_);

                    // A non-empty level is parsed as an integer; the dropdown offers singleA's
                    // level list.
                    if (soft_constraint_level.Length >= 1) cc.soft_constraint_level = int.Parse(soft_constraint_level);

                    List<bool> ll = new List<bool>();

                    // Invert flags: find the last checked checkbox column (6, 8, ...), then store
                    // one bool per slot up to it, dropping trailing unchecked slots. For example,
                    // with only slot 2 checked (column 10) the flags are [false, false, true].
                    int max_pattern_ix_active = 0;
                    for (int j = 6; j < pattern_start + col_patterns; j += 2)
                    {
                        if (constraint_base1.get_grid()[i, j].CellValue.ToString()== "true")
                        {
                            max_pattern_ix_active = j;
                        }
                    }

                    for (int j = 6; j <= max_pattern_ix_active; j += 2)
                    {
                        if (constraint_base1.get_grid()[i, j].CellValue.ToString() == "true")
                        {
                            ll.Add(true);
                        }
                        else
                        {
                            ll.Add(false);

                        }
                    }
                    cc.inv_pattern = ll;

                    List<ShiftLevel> patterns = new List<ShiftLevel>();

                    // The shift pattern is trimmed the same way on the image columns; an empty
                    // slot before the last image becomes a ShiftLevel with an empty shift and a_ix
                    // -1.
                    int max_pattern_ix2_active = 0;
                    for (int j = 6 + 1; j < 6 + col_patterns; j += 2)
                    {
                        if (constraint_base1.get_grid()[i, j].ImageIndex >= 0)
                        {
                            max_pattern_ix2_active = j;
                        }
                    }


                    for (int j = 6 + 1; j <= max_pattern_ix2_active; j += 2)
                    {
                        ShiftLevel SL = get_shiftlevel(constraint_base1.get_grid()[i, j].ImageIndex);
                        patterns.Add(SL);
                    }

                    cc.pattern = patterns;
                    // Pads the invert flags with false until they are as long as the pattern; a
                    // 3-slot pattern with only slot 0 checked gives [true, false, false]. Flags
                    // beyond the last image are kept.
                    while (cc.pattern.Count > cc.inv_pattern.Count)
                    {
                        cc.inv_pattern.Add(false);
                    }
                    cc.phase_mode = phase_mode;
                    list.Add(cc);
                }

            }
            // Replaces the name, enable state and member list of entry page_no in singleA's row
            // constraints, then asks the form to refresh its solving parameters.
            row_constraints rcc = SingleA.get_row_constraints();
            rcc.members[page_no].def_name = constraint_base1.get_textbox().Text.RemoveWhitespace();
            rcc.members[page_no].use = constraint_base1.get_checkbox().CheckState == CheckState.Checked;
            rcc.members[page_no].members = list;
            ccf.solving_parameter_update();


        }

        /// <summary>
        /// Wired to both the page checkbox and the save button, so toggling the checkbox also
        /// validates and saves.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            save_data_grid();
        }

        /// <summary>
        /// Keeps the tab title equal to the group name as it is typed.
        /// </summary>
        private void text_changed(object sender, EventArgs e)
        {
            tabpage.Text = constraint_base1.get_textbox().Text;
        }

        private void insert_page(object sender, EventArgs e)
        {
            ccf.insert_page(page_no, false);
        }
        private void insert_page_phase(object sender, EventArgs e)
        {
            ccf.insert_page(page_no, true);
        }

        private void delete_page(object sender, EventArgs e)
        {
            ccf.delete_page(page_no);
        }
        /// <summary>
        /// Applies the chosen color to the group passed in at setup, then lets the form update its
        /// tabs; Cancel changes nothing.
        /// </summary>
        private void set_tab_color(object sender, EventArgs e)
        {
            ColorDialog colorChangeForm = new ColorDialog();
            DialogResult colorChangeFormResult = colorChangeForm.ShowDialog();
            if (colorChangeFormResult != DialogResult.Cancel)
            {
                CCG.set_tab_color(colorChangeForm.Color);
                ccf.tab_color_update();
            }
        }
        private void move_left(object sender, EventArgs e)
        {
            ccf.move_left(page_no);
        }
        private void move_right(object sender, EventArgs e)
        {
            ccf.move_right(page_no);
        }

        /// <summary>
        /// Right-click menu for page commands, each of which forwards this page's page_no to the
        /// owning form.
        /// </summary>
        private void table_layout_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {

                ContextMenuStrip CMS = new ContextMenuStrip
                {

                    Items =
                  {
                        { rm.GetString("insertpage") ,null ,insert_page},
                        { rm.GetString("insertpagephase") ,null ,insert_page_phase},

                        { rm.GetString("deletepage") ,null ,delete_page},
                        { rm.GetString("settabcolor") ,null ,set_tab_color},
                        { rm.GetString("moveleft") ,null ,move_left},
                        { rm.GetString("moveright") ,null ,move_right},


                  }
                };
                CMS.Show();
                // The menu is shown first and then moved to the current mouse position.
                Point cp = System.Windows.Forms.Control.MousePosition;
                CMS.Top = cp.Y;
                CMS.Left = cp.X;
            }
        }


        /// <summary>
        /// Turns a grid image index into a ShiftLevel. A negative index means an empty slot, and an
        /// index within label_list maps to that label with level 0. A larger index is split into
        /// level = index / count and label = index % count; for example, 5 labels and index 12 give
        /// level 2 and label 2.
        /// </summary>
        private ShiftLevel get_shiftlevel(int Image_idx)
        {
            ShiftLevel SL = new ShiftLevel();
            if (Image_idx < 0)
            {
                SL.shift = "";
                SL.level = 0;
                SL.a_ix = -1;
                return SL;
            }
            else if (Image_idx < label_list.Count)
            {
                SL.shift = label_list[Image_idx].shift_name;
                SL.level = 0;
                SL.a_ix = label_list[Image_idx].another_index;

                return SL;
            }
            else
            {
                int level_ = Image_idx / label_list.Count;
                int sheft_ = Image_idx % label_list.Count;

                SL.shift = label_list[sheft_].shift_name;
                SL.level = level_;
                SL.a_ix = label_list[sheft_].another_index;
                return SL;

            }

        }


        /// <summary>
        /// Inverse lookup used when filling the grid: it returns the first label whose shift_name
        /// and another_index both match. The level is not part of the match, and an empty or
        /// unmatched shift yields -1, which is an empty image cell.
        /// </summary>
        private int get_imageidx(ShiftLevel SL)
        {
            if (SL.shift =="")
            {
                return -1;
            }
            else
            {
                int i=0;
                foreach (var ll in label_list)
                {
                    if(ll.shift_name== SL.shift)
                    {
                        if(ll.another_index== SL.a_ix)
                        {
                            return i;
                        }
                    }
                    i++;
                }
                return -1;

            }
        }


        /// <summary>
        /// Rebuilds label_list, the image list and the toolbar from singleA, choosing phase or
        /// shift labels by phase_mode. It must run before draw_format, whose image lookups read
        /// label_list.
        /// </summary>
        public void draw_image_list()
        {
            constraint_base1.get_toolstripcontainter().Visible = true;


            constraint_base1.get_toostrip().Items.Clear();


            label_list = new List<label_tag_class>();

            im.Images.Clear();

            if (phase_mode)
                SingleA.make_label_tag_class(label_list, true, label_tag_class.Type.ROW_PHASE_CONSTRAINT);
            else
                SingleA.make_label_tag_class(label_list, true, label_tag_class.Type.ROW_SHIFT_CONSTRAINT);
            constraint_base1.get_toostrip().ImageScalingSize = new System.Drawing.Size(32, 32);
            constraint_base1.get_toostrip().AutoSize = true;


            int i = 0;
            foreach (label_tag_class ltc in label_list)
            {
                int chart_height = 0;
                // Renders each label as a 32-pixel bitmap; the same bitmap goes into the image
                // list and onto the toolbar button, so both stay in label_list order.
                Bitmap bi = gloval.get_bitmap(32, ltc.label, ltc.label_color, true, ref chart_height, 0);
                im.Images.Add(bi);

                var toolstrip_ctrl = new ToolStripButton
                {
                    DisplayStyle = ToolStripItemDisplayStyle.Image,
                    Image = bi
                };
                toolstrip_ctrl.Click += TC0_Click;
                // The first button carries -1 instead of 0, so clicking it clears an image cell;
                // every other button carries its label index.
                if (i == 0)
                    toolstrip_ctrl.Tag = -1;
                else
                    toolstrip_ctrl.Tag = i;
                i++;
                toolstrip_ctrl.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                constraint_base1.get_toostrip().Items.Add(toolstrip_ctrl);
            }
            im.ImageSize = new Size(32, 32);



            // From here on, ImageIndex in any grid cell refers to im and so to label_list.
            constraint_base1.get_grid().TableStyle.ImageList = im;

        }
        /// <summary>
        /// Writes a toolbar choice into the current cell and the selected ranges, then moves two
        /// columns right to the next image column.
        /// </summary>
        public void set_cell_data(int image_idx, int soft_level)
        {
            int col = constraint_base1.get_grid().CurrentCell.ColIndex;
            // Columns before the pattern area are ignored. On an even column past the pattern area
            // (max, soft level, last day) the cursor only moves right.
            if (col < 6) return;
            if (col >= pattern_start + col_patterns && col % 2 == 0)
            {
                constraint_base1.get_grid().CurrentCell.MoveRight();
                return;
            }
            int row = constraint_base1.get_grid().CurrentCell.RowIndex;
            if (row < 2) return;
            // The current cell is set only when it is an image cell, so a click while on a
            // checkbox column leaves that cell alone.
            if (constraint_base1.get_grid()[row, col].CellType == Syncfusion.Windows.Forms.Grid.GridCellTypeName.Image)
            {
                constraint_base1.get_grid()[row, col].ImageIndex = image_idx;
            }
            // Applies the same image to every selected image column (odd, inside the pattern area)
            // of the data rows; the type test inside checks the current cell, not each target.
            foreach (Syncfusion.Windows.Forms.Grid.GridRangeInfo gr in constraint_base1.get_grid().Model.SelectedRanges)
            {
                for (int r = gr.Top; r <= gr.Bottom; r++)
                {

                    if (r >= 2)
                    {
                        for (int c = gr.Left; c <= gr.Right; c++)
                        {
                            if (c >= 6 && c < pattern_start + col_patterns && c % 2 != 0)
                            {
                                if (constraint_base1.get_grid()[row, col].CellType == Syncfusion.Windows.Forms.Grid.GridCellTypeName.Image)
                                {
                                    constraint_base1.get_grid()[r, c].ImageIndex = image_idx;
                                }
                            }

                        }
                    }
                }
            }
            // Two moves skip the checkbox column between slots, for example from image column 7 to
            // image column 9.
            constraint_base1.get_grid().CurrentCell.MoveRight();
            constraint_base1.get_grid().CurrentCell.MoveRight();
        }
        private void TC0_Click(object sender, EventArgs e)
        {
            ToolStripButton TSB = (ToolStripButton)sender;
            Bitmap B = (Bitmap)TSB.Image;
            int image_idx = (int)TSB.Tag;
            set_cell_data(image_idx, 0);
        }
        /// <summary>
        /// Inserts a blank formatted row above the current row and re-shades all rows so the
        /// stripes keep alternating.
        /// </summary>
        private void row_insert(object sender, EventArgs e)
        {
            int ix = constraint_base1.get_grid().CurrentCell.RowIndex;
            if (ix >= 1)
            {

                constraint_base1.get_grid().Rows.InsertRange(ix, 1);

                // Formats the new row from an empty constraint, then constraint_base's clear_row
                // empties it.
                draw_format(new row_constraint("", false), ix);
                constraint_base1.clear_row(ix);
            }
            make_zebla();
        }

        /// <summary>
        /// Appends a blank formatted row after the last one, at RowCount + 1.
        /// </summary>
        private void row_add(object sender, EventArgs e)
        {

            int ix = constraint_base1.get_grid().RowCount + 1;
            if (ix >= 1)
            {
                constraint_base1.get_grid().Rows.InsertRange(ix, 1);

                draw_format(new row_constraint("", false), ix);
                constraint_base1.clear_row(ix);
            }
            make_zebla();
        }
        /// <summary>
        /// Removes the last slot pair but keeps at least one. For example col_patterns 14 becomes
        /// 12 and columns 18 and 19 are removed, so max moves from 20 to 18. A pattern in the
        /// removed slot is lost at the next save.
        /// </summary>
        private void column_delete(object sender, EventArgs e)
        {
            if (col_patterns <= 2)
                return;

            col_patterns -= 2;
            int ix = pattern_start + col_patterns;
            constraint_base1.get_grid().Cols.RemoveRange(ix, 2);
            make_zebla();
        }
        /// <summary>
        /// Adds one slot pair in front of the max column, shifting max, min and the following
        /// columns right. For example, with col_patterns 14 the pair is inserted at 20 and 21,
        /// col_patterns becomes 16 and row 1 labels the new pair as slot 7.
        /// </summary>
        private void column_insert(object sender, EventArgs e)
        {


            int ix = pattern_start + col_patterns;
            col_patterns += 2;
            constraint_base1.get_grid().Cols.InsertRange(ix, 2);

            constraint_base1.get_grid()[0, pattern_start + col_patterns - 2].Text = rm.GetString("addcol");
            // Row 0 of the new pair is covered as one cell, then the whole pattern header is
            // covered again so that it spans the new pair.
            constraint_base1.get_grid().Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 6 + col_patterns - 2, 0, 6 + col_patterns - 1));
            constraint_base1.get_grid().Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, pattern_start, 0,  6 + col_patterns - 1));
            constraint_base1.get_grid()[1, pattern_start + col_patterns - 2].CellValue = ((col_patterns - 2) / 2).ToString();
            constraint_base1.get_grid().Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(1, 6 + col_patterns - 2, 1, 6 + col_patterns - 1));

            constraint_base1.get_grid().ColWidths[6 + col_patterns - 2] = combo_width;
            constraint_base1.get_grid().ColWidths[6 + col_patterns - 1] = image_width;

            // Existing data rows get checkbox and image cell types in the new columns; their
            // values stay empty.
            for (int r = 2; r <= constraint_base1.get_grid().RowCount; r++)
            {

                constraint_base1.get_grid()[r, pattern_start + col_patterns - 2].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
                constraint_base1.get_grid()[r, pattern_start + col_patterns - 2].CheckBoxOptions = new Syncfusion.Windows.Forms.Grid.GridCheckBoxCellInfo("true", "false", "", true);
                constraint_base1.get_grid()[r, pattern_start + col_patterns - 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.Image;


            }
            make_zebla();
        }

        /// <summary>
        /// Choice list for the max and min of row i: an empty entry, the row macros, a numeric
        /// range and, for types other than code 2, the positive-integer group names. The range is
        /// based on singleA's number of active days.
        /// </summary>
        StringCollection get_max_min_choices(int i)
        {
            StringCollection d = new StringCollection();
            int days = SingleA.get_active_days();
            // Type code 2 (the hour constraint) counts up to eight hours a day in quarter steps:
            // 30 days give 0, 0.25, ... up to 240.75, which is 964 numbers.
            if (get_constraint_type_as_int(i) == 2) days = days * 8;

            d.Add("");
            SingleA.get_macros().get_macro_collections(macro.Type.ROW, d);
            if (get_constraint_type_as_int(i) == 2)//時間制約
            {
                for (int j = 0; j <= days; j++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        d.Add((j + (k * 0.25)).ToString());
                    }
                }
            }
            else if (get_constraint_type_as_int(i) == 3)//フェーズ制約
            {
                // Phase counts run to four per day in whole numbers, for example 0..120 for 30
                // days.
                for (int j = 0; j <= days * 4; j++)
                {
                    d.Add((j).ToString());
                }
            }
            else
            {
                for (int j = 0; j <= days; j++)
                {
                    d.Add((j).ToString());
                }
            }
                if (get_constraint_type_as_int(i)!= 2)
                SingleA.get_group_properties().get_positive_integer_group_collections(d);

            return d;


        }

        /// <summary>
        /// Sets the cell types and choice lists of grid row i and fills the row from rc. It reads
        /// col_patterns for column positions and label_list for images, so both must be current
        /// before the call.
        /// </summary>
        private void draw_format(row_constraint rc, int i)
        {
            string auto_ = rm.GetString("automaticthismonth");
            StringCollection active_day_type = SingleA.get_active_day_collections(false, auto_);
            StringCollection active_all_day = SingleA.get_active_day_collections(true, "");
            StringCollection active_group_types = SingleA.get_active_group_members_collections(false);
            StringCollection active_shift = SingleA.get_active_shift_collections(false);
            StringCollection actove_constraint_type = make_constraint_type_collection(false);
            int days = SingleA.get_active_days();


            // The choice lists set here are a snapshot; the dropdown handler rebuilds them from
            // singleA when a list opens.
            StringCollection max_min_choice = get_max_min_choices(i);
            StringCollection soft_constraint_level = SingleA.get_soft_constraint_level_collection(true);
            constraint_base1.get_grid()[i, 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
            constraint_base1.get_grid()[i, 1].CheckBoxOptions = new Syncfusion.Windows.Forms.Grid.GridCheckBoxCellInfo("true", "false", "", true);


            constraint_base1.get_grid()[i, 3].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, 3].ChoiceList = active_day_type;

            constraint_base1.get_grid()[i, 4].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, 4].ChoiceList = active_group_types;

            constraint_base1.get_grid()[i, 5].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, 5].ChoiceList = actove_constraint_type;

            constraint_base1.get_grid()[i, 6 + col_patterns].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, 6 + col_patterns].ChoiceList = max_min_choice;

            constraint_base1.get_grid()[i, 6 + col_patterns + 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, 6 + col_patterns + 1].ChoiceList = max_min_choice;

            constraint_base1.get_grid()[i, 6 + col_patterns + 2].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, 6 + col_patterns + 2].ChoiceList = soft_constraint_level;

            constraint_base1.get_grid()[i, 6 + col_patterns + 3].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, 6 + col_patterns + 3].ChoiceList = active_all_day;

            constraint_base1.get_grid()[i, 6 + col_patterns + 4].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
            constraint_base1.get_grid()[i, 6 + col_patterns + 4].ChoiceList = active_all_day;

            // Only the checkbox columns get their type in this loop; the image columns get theirs
            // in the loop further down.
            for (int j = 6; j < pattern_start + col_patterns; j += 2)
            {
                constraint_base1.get_grid()[i, j].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
                constraint_base1.get_grid()[i, j].CheckBoxOptions = new Syncfusion.Windows.Forms.Grid.GridCheckBoxCellInfo("true", "false", "", true);

            }

            if (rc.use)
                constraint_base1.get_grid()[i, 1].CellValue = "true";
            else
                constraint_base1.get_grid()[i, 1].CellValue = "false";
            constraint_base1.get_grid()[i, 2].CellValue = rc.def_name;
            constraint_base1.get_grid()[i, 3].CellValue = rc.primary_day_type;
            constraint_base1.get_grid()[i, 4].CellValue = rc.staff_property_type;
            constraint_base1.get_grid()[i, 5].CellValue = get_constraint_type_as_string(rc.constraint_type);
            constraint_base1.get_grid()[i, 6 + col_patterns].CellValue = rc.get_max_value();
            constraint_base1.get_grid()[i, 6 + col_patterns + 1].CellValue = rc.get_min_value();
            constraint_base1.get_grid()[i, 6 + col_patterns + 2].CellValue = rc.get_soft_constraint_level_as_string();
            constraint_base1.get_grid()[i, 6 + col_patterns + 3].CellValue = rc.first_day_type;
            constraint_base1.get_grid()[i, 6 + col_patterns + 4].CellValue = rc.last_day_type;

            // One image and one checkbox per slot; get_pattern and get_inv_pattern are asked for
            // every slot index below col_patterns / 2.
            for (int j = 0; j < col_patterns / 2; j++)
            {
                int w = get_imageidx(rc.get_pattern(j));
                constraint_base1.get_grid()[i, 6 + 2 * j + 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.Image;
                constraint_base1.get_grid()[i, 6 + 2 * j + 1].ImageIndex = w;

            }
            for (int j = 0; j < col_patterns / 2; j++)
            {
                if (rc.get_inv_pattern(j))
                    constraint_base1.get_grid()[i, 6 + 2 * j].CellValue = "true";
                else
                    constraint_base1.get_grid()[i, 6 + 2 * j].CellValue = "false";
            }
        }
        private void gridControl1_CurrentCellControlGotFocus(object sender, ControlEventArgs e)
        {

        }

        /// <summary>
        /// Refreshes a dropdown's choices just before it opens, so the list shows the current
        /// singleA data and, for max and min, follows the row's current type.
        /// </summary>
        private void gridControl1_CurrentCellShowingDropDown(object sender, EventArgs e)
        {
            Syncfusion.Windows.Forms.Grid.GridControlBase grid = sender as Syncfusion.Windows.Forms.Grid.GridControlBase;

            if (grid != null)
            {

                Syncfusion.Windows.Forms.Grid.GridCurrentCell currentcell = grid.CurrentCell;

                if (currentcell.ColIndex == 6 + col_patterns || currentcell.ColIndex == 6 + col_patterns + 1)
                {
                    StringCollection max_min_choice = get_max_min_choices(currentcell.RowIndex);
                    constraint_base1.get_grid()[currentcell.RowIndex, currentcell.ColIndex].ChoiceList = max_min_choice;
                    return;
                }
                if (currentcell.ColIndex == 6 + col_patterns + 2)
                {
                    StringCollection soft_consraint_level = SingleA.get_soft_constraint_level_collection(false);
                    constraint_base1.get_grid()[currentcell.RowIndex, 6 + col_patterns + 2].ChoiceList = soft_consraint_level;
                    return;
                }
                // Opening either the day-type column or the first-day column refreshes both of
                // that row's lists.
                if (currentcell.ColIndex == 6 + col_patterns + 3 || currentcell.ColIndex == 3)
                {
                    string auto_ = rm.GetString("automaticthismonth");
                    StringCollection active_day_type = SingleA.get_active_day_collections(false, auto_);
                    StringCollection active_all_day = SingleA.get_active_day_collections(true, "");
                    constraint_base1.get_grid()[currentcell.RowIndex, 3].ChoiceList = active_day_type;
                    constraint_base1.get_grid()[currentcell.RowIndex, 6 + col_patterns + 3].ChoiceList = active_all_day;
                    return;
                }
                if (currentcell.ColIndex == 4)
                {
                    StringCollection active_group_types = SingleA.get_active_group_members_collections(false);
                    constraint_base1.get_grid()[currentcell.RowIndex, 4].ChoiceList = active_group_types;
                    return;
                }
                if (currentcell.ColIndex == 5)
                {
                    StringCollection actove_constraint_type = make_constraint_type_collection(false);
                    constraint_base1.get_grid()[currentcell.RowIndex, 5].ChoiceList = actove_constraint_type;
                    return;
                }
            }

        }
        /// <summary>
        /// Colors grid row i: even rows light yellow, odd rows white, with some cells darkened by
        /// the type text in column 5. Max and min are darkened for the inhibit-pattern type, the
        /// soft level for the hours type, and the last-day column for every type except inhibit
        /// pattern.
        /// </summary>
        public void make_zebla(int i)
        {

            for (int j = 1; j <= constraint_base1.get_grid().ColCount; j++)
            {
                if (j == col_patterns + 6 || j == col_patterns + 6 + 1)
                {
                    // Compares the raw Text without removing whitespace, unlike
                    // get_constraint_type_as_int.
                    string s = constraint_base1.get_grid()[i, 5].Text;
                    if (rm.GetString("inhibitpattern") == s)
                    {
                        constraint_base1.get_grid()[i, col_patterns + 6].BackColor = Color.FromArgb(228, Color.Black);
                        constraint_base1.get_grid()[i, col_patterns + 6 + 1].BackColor = Color.FromArgb(228, Color.Black);
                    }
                    else
                    {
                        if (i % 2 == 0)
                            constraint_base1.get_grid()[i, j].BackColor = Color.LightYellow;
                        else
                            constraint_base1.get_grid()[i, j].BackColor = Color.White;

                    }
                }
                else
                {

                    {
                        if (i % 2 == 0)
                            constraint_base1.get_grid()[i, j].BackColor = Color.LightYellow;
                        else
                            constraint_base1.get_grid()[i, j].BackColor = Color.White;
                    }
                    if (j == col_patterns + 6 + 2)
                    {
                        string s = constraint_base1.get_grid()[i, 5].Text;
                        if (rm.GetString("maxminhours") == s)
                        {
                            constraint_base1.get_grid()[i, j].BackColor = Color.FromArgb(228, Color.Black);
                        }

                    }
                    if (j == col_patterns + 6 + 4)
                    {
                        string s = constraint_base1.get_grid()[i, 5].Text;
                        if (rm.GetString("inhibitpattern") != s)
                        {
                            constraint_base1.get_grid()[i, j].BackColor = Color.FromArgb(228, Color.Black);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Re-colors each data row from 2 to RowCount; called after each structural change and at
        /// setup.
        /// </summary>
        public void make_zebla()
        {
            for (int i = 2; i <= constraint_base1.get_grid().RowCount; i++)
            {
                make_zebla(i);

            }
        }
        private void make_zebla_handler(object sender, EventArgs e)
        {
            make_zebla();

        }
        /// <summary>
        /// After a new type is picked in column 5, copies the editor's text into the cell first,
        /// because make_zebla reads the cell text and would otherwise shade by the old type.
        /// </summary>
        private void gridControl1_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
        {
            Syncfusion.Windows.Forms.Grid.GridControlBase grid = sender as Syncfusion.Windows.Forms.Grid.GridControlBase;

            if (grid != null)
            {

                Syncfusion.Windows.Forms.Grid.GridCurrentCell currentcell = grid.CurrentCell;
                if (currentcell.ColIndex == 5)
                {

                    string s = constraint_base1.get_grid().CurrentCell.Renderer.ControlText;
                    constraint_base1.get_grid()[currentcell.RowIndex, currentcell.ColIndex].Text = s;
                    make_zebla(currentcell.RowIndex);
                }

            }

        }
        /// <summary>
        /// Only records this page on the form; widths are written when Save is called.
        /// </summary>
        private void colwidthchanged(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeChangedEventArgs e)
        {
            ccf.column_width_changed_page = this;

        }
        /// <summary>
        /// Sets up the page from singleA and the group. Call it once per page, since each call
        /// attaches the event handlers again. Order matters: phase_mode and rm come before the
        /// label and type lists, draw_image_list and col_patterns before draw_format, and the
        /// default widths before SGW.Load.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_, ResourceManager rm_, row_constraints_group ccg)
        {
            phase_mode = ccg.phase_mode;

            SingleA = SingleA_;

            rm = rm_;
            CCG = ccg;
            // image_width as row height lets the 32-pixel shift images fit.
            constraint_base1.get_grid().DefaultRowHeight = image_width;
            constraint_base1.get_checkbox().Click += button1_Click;
            constraint_base1.get_button1().Click += button1_Click;
            constraint_base1.get_textbox().TextChanged += text_changed;
            constraint_base1.get_table_layout().MouseClick += table_layout_MouseClick;
            constraint_base1.get_grid().CurrentCellControlGotFocus += gridControl1_CurrentCellControlGotFocus;
            constraint_base1.make_zebla_Handler += make_zebla_handler;
            constraint_base1.rowinsertHandler += row_insert;

            constraint_base1.rowaddHandler += row_add;
            constraint_base1.columninsertHandler += column_insert;
            constraint_base1.columndeleteHandler += column_delete;

            constraint_base1.get_grid().CurrentCellShowingDropDown += gridControl1_CurrentCellShowingDropDown;
            constraint_base1.get_grid().CurrentCellCloseDropDown += gridControl1_CurrentCellCloseDropDown;
            constraint_base1.get_grid().ColWidthsChanged += colwidthchanged;

            // The page edits a deep copy, so the group changes only through save_data_grid.
            list = ccg.get_members_deep_copy();
            constraint_base1.set_datagridview_from_singleA(SingleA, rm);

            constraint_base1.get_textbox().Text = ccg.def_name;
            draw_image_list();

            // Data rows are 2 to RowCount, one per member; row 1 holds the slot numbers.
            constraint_base1.get_grid().RowCount = ccg.members.Count + 1;


            // The slot count is the longest stored pattern but at least min_patterns, doubled for
            // the checkbox and image pair; a longest pattern of 9 gives 18 pattern columns.
            col_patterns = ccg.get_max_pattern();
            if (col_patterns < min_patterns)
                col_patterns = min_patterns;
            col_patterns = col_patterns * 2;


            // ColCount is the last column index: phase pages end at the soft level column
            // (col_patterns + 8), other pages at the last day type (col_patterns + 10).
            if (phase_mode)
            {
                constraint_base1.get_grid().ColCount = col_patterns + 8;
            }
            else
            {
                constraint_base1.get_grid().ColCount = col_patterns + 10;
            }
            if (ccg.use)
                constraint_base1.get_checkbox().CheckState = CheckState.Checked;
            else
                constraint_base1.get_checkbox().CheckState = CheckState.Unchecked;
            constraint_base1.get_grid()[0, 0].Text = "No.";
            constraint_base1.get_grid()[0, 1].Text = rm.GetString("enable");
            constraint_base1.get_grid()[0, 2].Text = rm.GetString("row_constraint_name");
            constraint_base1.get_grid()[0, 3].Text = rm.GetString("daytype");
            constraint_base1.get_grid()[0, 4].Text = rm.GetString("grouptype");
            constraint_base1.get_grid()[0, 5].Text = rm.GetString("constrainttype");
            constraint_base1.get_grid()[0, col_patterns + 6].Text = rm.GetString("max");
            constraint_base1.get_grid()[0, col_patterns + 6 + 1].Text = rm.GetString("min");
            constraint_base1.get_grid()[0, col_patterns + 6 + 2].Text = rm.GetString("softconstraintlevel");
            if (!phase_mode)
            {
                constraint_base1.get_grid()[0, (col_patterns + 6 + 3)].Text = rm.GetString("firstdaytype");
                constraint_base1.get_grid()[0, (col_patterns + 6 + 4)].Text = rm.GetString("lastdaytype");
            }

            if (phase_mode)
                constraint_base1.get_grid()[0, 6].Text = rm.GetString("patternphase");
            else
                constraint_base1.get_grid()[0, 6].Text = rm.GetString("pattern");

            constraint_base1.get_grid().Rows.HeaderCount = 1;

            // The fixed and trailing columns have their header merged over rows 0 and 1.
            for (int i = 0; i < 6; i++)
            {
                constraint_base1.get_grid().Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, i, 1, i));

            }
            for (int i = col_patterns + 6; i <= constraint_base1.get_grid().ColCount; i++)
            {
                constraint_base1.get_grid().Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, i, 1, i));

            }
            // The pattern area gets one row-0 header across all its columns and one row-1 cell per
            // slot showing its number.
            constraint_base1.get_grid().Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(0, 6, 0, 6 + col_patterns - 1));

            for (int i = 0; i < col_patterns; i += 2)
            {
                constraint_base1.get_grid()[1, 6 + i].CellValue = (i / 2).ToString();
                constraint_base1.get_grid().Model.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(1, 6 + i, 1, 6 + i + 1));

            }

            // The name column is 180 wide; day, group and type columns are 120.
            for (int i = 2; i < 6; i++)
            {
                switch (i)
                {
                    case 2:
                        constraint_base1.get_grid().ColWidths[i] = 180;
                        break;
                    case 1:
                        constraint_base1.get_grid().ColWidths[i] = 50;
                        break;
                    case 6:
                    case 7:
                        constraint_base1.get_grid().ColWidths[i] = 60;
                        break;
                    case 8:
                        constraint_base1.get_grid().ColWidths[i] = 60;
                        break;
                    default:
                        constraint_base1.get_grid().ColWidths[i] = 120;
                        break;
                }
            }
            constraint_base1.get_grid().ColWidths[6 + col_patterns] = 60;
            constraint_base1.get_grid().ColWidths[6 + col_patterns + 1] = 60;
            constraint_base1.get_grid().ColWidths[6 + col_patterns + 2] = 60;
            constraint_base1.get_grid().ColWidths[6 + col_patterns + 3] = 120;
            // The pattern area alternates checkbox width (even columns) and image width (odd
            // columns).
            for (int i = 6; i < 6 + col_patterns; i++)
            {
                if (i % 2 == 1)
                {
                    constraint_base1.get_grid().ColWidths[i] = image_width;
                }
                else
                {
                    constraint_base1.get_grid().ColWidths[i] = combo_width;

                }
            }
            // Phase and normal pages keep widths under separate keys; Load runs after the defaults
            // so stored widths override them.
            if(!phase_mode)
            SGW = new SaveGridControlWidth(6, col_patterns, "row", constraint_base1.get_grid(), 120, 50, 50, 180, 120, 120, 120);
            else
                SGW = new SaveGridControlWidth(6, col_patterns, "rowphase", constraint_base1.get_grid(), 120, 50, 50, 180, 120, 120, 120);

            SGW.Load();
            // 制約一覧の内容
            for (int i = 2; i < 2 + ccg.members.Count; i++)
            {
                // Grid row i shows member i - 2 of the copied list.
                draw_format(list[i - 2], i);
            }

            make_zebla();

            // Freezes the leading columns and rows while scrolling; the enabled command stack
            // gives the grid undo and redo.
            constraint_base1.get_grid().Cols.FrozenCount = 2;
            constraint_base1.get_grid().Rows.FrozenCount = 1;//frozen 
            constraint_base1.get_grid().CommandStack.Enabled = true;
            constraint_base1.get_grid().TableStyle.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            constraint_base1.get_grid().TableStyle.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
        }
        /// <summary>
        /// Writes the current column widths through SaveGridControlWidth;
        /// set_datagridview_from_singleA must have run first.
        /// </summary>
        public void Save()
        {
            SGW.Save();
        }
    }
}
