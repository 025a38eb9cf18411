/*
 * Edits one page of column constraints in a Syncfusion grid hosted by constraint_base1, with one
 * constraint per row from grid row 2 and rows 0 and 1 merged into the column headers.
 * set_datagridview_from_singleA must run first: it stores the singleA model, resource manager and
 * group, picks phase mode and the column layout (cstart 6 or 7), wires the grid and toolbar
 * events, and draws each member row through draw_format. While the user edits, dropdown handlers
 * rebuild each cell's choice list from the current model, and make_zebla shades the rows and
 * darkens cells the chosen constraint type does not use. save_data_grid runs check_data_gridview,
 * then rebuilds the member list from every row and writes it, with the page name and enable flag,
 * into the model's column_constraints at page_no before notifying the owning form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using WindowsFormsApplication1.ExtensionMethods;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using Syncfusion.XlsIO;




namespace WindowsFormsApplication1{
    /// <summary>
    /// One tab page of column constraints; the owning column_constraint_form creates it with its
    /// tab and index, then fills it through set_datagridview_from_singleA.
    /// </summary>
    public class column_constraint_page : UserControl{
        /// <summary>
        /// Index of this page both in the owning form's page operations and in SingleA's
        /// column_constraints members; set_page_no keeps it in step when pages are inserted or
        /// moved.
        /// </summary>
        private int page_no;
        private column_constraint_form ccf;
        /// <summary>
        /// Model that supplies every choice list and receives the saved constraints; assigned only
        /// in set_datagridview_from_singleA.
        /// </summary>
        private singleA SingleA;
        /// <summary>
        /// Supplies all header labels, messages and the constraint type names, so stored type text
        /// must match these strings exactly.
        /// </summary>
        System.Resources.ResourceManager rm;
        public System.Windows.Forms.TabPage tabpage;
        private SaveGridControlWidth SGW;
        /// <summary>
        /// When true, column 6 holds the task type and every later column moves right by one
        /// (cstart becomes 7).
        /// </summary>
        private bool phase_mode;
        /// <summary>
        /// Working copy of the rows: a deep copy of the group's members while the grid is drawn,
        /// then replaced by the rows read back on save.
        /// </summary>
        private List<column_constraint> list = new List<column_constraint>();
        private column_constraints_group CCG;
        /// <summary>
        /// Column of the constraint type; max, min, soft level max and soft level follow at
        /// cstart+1 to cstart+4.
        /// </summary>
        private int cstart;
        private IContainer components;
        private constraint_base constraint_base1;

        public column_constraint_page(TabPage tabpage_ , int page_no_ , column_constraint_form ccf_ ){
            this.tabpage = tabpage_;
            this.page_no = page_no_;
            this.ccf = ccf_;
            this.InitializeComponent();
        }

        public void set_page_no(int p){
            this.page_no = p;
        }

        /// <summary>
        /// Maps constraint index no to grid row no+2, so index 0 is row 2. The row is scrolled to
        /// the top and its row header turned red; an index past the last row is ignored.
        /// </summary>
        public void open_constraint(int no){
            if(no + 2 < constraint_base1.get_grid().RowCount    ){
                constraint_base1.get_grid().TopRowIndex = no + 2;
                constraint_base1.get_grid()[no + 2, 0].BackColor = Color.Red;
            }
        }

        /// <summary>
        /// Wired to both the save button and the page checkbox, so toggling the checkbox also saves
        /// the page.
        /// </summary>
        private void button1_Click(object sender, EventArgs e){
            this.save_data_grid();
        }

        private void text_changed(object sender, EventArgs e){
            // Keeps the tab caption equal to the page name typed in the textbox.
            this.tabpage.Text = constraint_base1.get_textbox().Text;
        }



        /// <summary>
        /// Builds the type choices in index order 0 to 4 as used by get_constraint_type_as_int.
        /// Phase mode uses the task wording and drops working hours, giving 4 entries instead of 5.
        /// </summary>
        private StringCollection make_constraint_type_collection(bool add_empty){
            StringCollection ret = new StringCollection();
            if(add_empty){
                ret.Add("");
            }
            if(phase_mode){
                ret.Add(rm.GetString("inhibittask"));
            }
            else{
                ret.Add(rm.GetString("inhibitshift"));
            }
            ret.Add(rm.GetString("nbrofstaffs"));
            if(phase_mode){
                ret.Add(rm.GetString("forcetask"));
            }
            else{
                ret.Add(rm.GetString("forceshift"));
            }
            if(!phase_mode){
                ret.Add(rm.GetString("nbofworkinghours"));
            }
            ret.Add(rm.GetString("nbrofstaffs_maxmin_soft"));
            return ret;
        }

        /// <summary>
        /// Reads the type cell of row i (cstart) with whitespace removed and maps it to 0 inhibit,
        /// 1 staff count, 2 force, 3 working hours, 4 soft max/min staff count; unknown or empty
        /// text gives -1. Both wordings of inhibit and force are accepted whatever the mode.
        /// </summary>
        private int get_constraint_type_as_int(int i){
            string s = constraint_base1.get_grid()[i,phase_mode ? 7 : 6].Text.RemoveWhitespace();
            if( (rm.GetString("inhibitshift") == s )|| (rm.GetString("inhibittask") == s ) ){
                return 0;
            }
            else if( rm.GetString("nbrofstaffs")==s ){
                return 1;
            }
            else if( (rm.GetString("forceshift")==s) || (rm.GetString("forcetask")==s )){
                return 2;
            }
            else if( rm.GetString("nbofworkinghours")==s ){
                return 3;
            }
            else if( rm.GetString("nbrofstaffs_maxmin_soft")==s ){
                return 4;
            }
            else{
                return -1;
            }
        }

        /// <summary>
        /// Inverse of get_constraint_type_as_int for the current mode; any other value, including
        /// -1, becomes an empty string so the cell shows blank.
        /// </summary>
        private string get_constraint_type_as_string(int i){
            if( 0 == i ){
                return phase_mode ? rm.GetString("inhibittask") : rm.GetString("inhibitshift");
            }
            else if( 1 == i ){
                return rm.GetString("nbrofstaffs");
            }
            else if( 2 == i ){
                return phase_mode ? rm.GetString("forcetask") : rm.GetString("forceshift");
            }
            else if( 3 == i ){
                return rm.GetString("nbofworkinghours");
            }
            else if( 4 == i ){
                return rm.GetString("nbrofstaffs_maxmin_soft");
            }
            else{
                return "";
            }
        }
        /// <summary>
        /// Shades one row: even rows light yellow, odd rows white, and cells that the row's type
        /// does not use are overlaid with a near-opaque black (alpha 228).
        /// </summary>
        public void make_zebla(int i){
            for(int j =1;j<=constraint_base1.get_grid().ColCount;j++){
                // Columns 7 and 8 are max and min when cstart is 6; inhibit and force types carry
                // no counts, so both are darkened. This branch reads column 6 in either mode.
                if( j == 7  || j == 8 ){
                    string s = constraint_base1.get_grid()[i, 6].Text;
                    if( ( rm.GetString("inhibitshift") == s ) || ( rm.GetString("forceshift") == s ) ||
                        ( rm.GetString("inhibittask") == s ) || ( rm.GetString("forcetask") == s ) ){
                        constraint_base1.get_grid()[i,7].BackColor = Color.FromArgb(228,Color.Black);
                        constraint_base1.get_grid()[i,8].BackColor = Color.FromArgb(228,Color.Black);
                    }
                    else{
                        if( i % 2 == 0){
                            constraint_base1.get_grid()[i,j].BackColor = Color.LightYellow;
                        }
                        else{
                            constraint_base1.get_grid()[i,j].BackColor = Color.White;
                        }
                    }
                }
                else if(j== cstart+3){
                    {
                        string s = constraint_base1.get_grid()[i, 6].Text;
                        if( phase_mode == true){
                            s = constraint_base1.get_grid()[i,7].Text;
                        }
                        if( rm.GetString("nbrofstaffs_maxmin_soft") != s ){
                            constraint_base1.get_grid()[i,j].BackColor = Color.FromArgb(228,Color.Black);
                        }
                        else{
                            if( i % 2 == 0){
                                constraint_base1.get_grid()[i,j].BackColor = Color.LightYellow;
                            }
                            else{
                                constraint_base1.get_grid()[i,j].BackColor = Color.White;
                            }
                        }
                    }
                }
                else {
                    if( i % 2 == 0){
                        constraint_base1.get_grid()[i,j].BackColor = Color.LightYellow;
                    }
                        else{
                            constraint_base1.get_grid()[i,j].BackColor = Color.White;
                    }
                }
                // Runs after the branch above, so it overrides the zebra color: with cstart 6,
                // column 10 is the soft level, and working hours rows have it darkened because
                // check_data_gridview rejects a soft level for that type.
                string s1 = constraint_base1.get_grid()[i, 6].Text;
                if( j == 10 && rm.GetString("nbofworkinghours") == s1 ){
                    constraint_base1.get_grid()[i,j].BackColor = Color.FromArgb(228,Color.Black);
                }
            }
        }
        /// <summary>
        /// Shades rows 2 to RowCount; called after any row insertion because one new row flips the
        /// parity of every row below it.
        /// </summary>
        public void make_zebla(){
            for(int i =2;i<=constraint_base1.get_grid().RowCount;i++){
                make_zebla(i);
            }
        }

        /// <summary>
        /// Validates the page only when its checkbox is checked; an unchecked page always passes.
        /// The first failing row gets a red row header and a message prefixed with its 1-based
        /// number (grid row i shown as i-1), and validation stops there.
        /// </summary>
        public bool  check_data_gridview(){
            if(constraint_base1.get_checkbox().CheckState == CheckState.Checked){
                {   Color  original_color = constraint_base1.get_grid()[0,0].BackColor;
                    StringCollection day_collection = SingleA.get_active_day_collections(false,"");
                    StringCollection group_collection = SingleA.get_active_group_members_collections(false);
                    StringCollection shift_collection = SingleA.get_active_shift_and_phase_object_collections(false);
                    // In phase mode column 5 holds phase primitives instead of shifts and phase
                    // objects, matching draw_format and the dropdown handler.
                    if(phase_mode){
                        shift_collection = SingleA.get_phase_primitive_collections(false);
                    }
                    StringCollection kind_collection = this.make_constraint_type_collection(false);

                    // Names of rows already checked; a second enabled row with the same trimmed
                    // name fails. Disabled rows are neither checked nor added.
                    SortedSet<string> set = new SortedSet<string>();
                    for(int i=2;i <= constraint_base1.get_grid().RowCount ;i++){
                        if(constraint_base1.get_grid()[i,1].Text.ToString() == "true" ||
                            constraint_base1.get_grid()[0,1].Text.ToString() == "True" ){
                            string s = constraint_base1.get_grid()[i,2].Text.RemoveWhitespace();
                            if(s == "" ){
                                constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("name_sb_set"));
                                return false;
                            }
                            if(set.Contains(s)){
                                constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+s+":"+rm.GetString("duplicateddefname"));
                                return false;
                            }
                            set.Add(s);
                            string t = constraint_base1.get_grid()[i,3].Text.RemoveWhitespace();
                            if(!day_collection.Contains(t) ){
                                constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("invaliddaytype"));
                                return false;
                            }
                            string c =  constraint_base1.get_grid()[i,4].Text.RemoveWhitespace();
                            if(!group_collection.Contains(c) ){
                                constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("invalidgrouptype"));
                                return false;
                            }
                            string h =  constraint_base1.get_grid()[i,5].Text.RemoveWhitespace();
                            if(!shift_collection.Contains(h) ){
                                constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                if(phase_mode){
                                    System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("invalidphasetype"));
                                }
                                else{
                                    System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("invalidshifttype"));
                                }
                                return false;
                            }
                            string k =  constraint_base1.get_grid()[i,phase_mode ? 7 : 6].Text.RemoveWhitespace();
                            if(!kind_collection.Contains(k) ){
                                constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("invalidconstrainttype"));
                                return false;
                            }
                            int type = this.get_constraint_type_as_int(i);
                            // Inhibit and force need no max, min or level, so nothing more is
                            // checked.
                            if(0 == type ||2 == type){


                            }
                            else if(1 == type || 3 == type || 4 == type){
                                // Same columns as cstart+1 and cstart+2. For example a type 1 row
                                // with max 3 and min empty passes, while a type 4 row with the
                                // same values fails on bothmaxmin.
                                string max = constraint_base1.get_grid()[i,phase_mode ? 8 : 7].Text.RemoveWhitespace();
                                string min= constraint_base1.get_grid()[i,phase_mode ? 9 : 8].Text.RemoveWhitespace();
                                string level =  constraint_base1.get_grid()[i,cstart + 4].Text.RemoveWhitespace();
                                {
                                    if(this.get_constraint_type_as_int(i) == 4){
                                        if(max == "" || min == ""){
                                            constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                            System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("bothmaxmin"));
                                            return false;
                                        }
                                    }
                                    if((max == "" && min ==  "" )){
                                        constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                        System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("atleastmaxmin"));
                                        return false;
                                    }
                                    // The soft level column, the one make_zebla darkens for working
                                    // hours. Type 3 cannot occur in phase mode,
                                    // because make_constraint_type_collection leaves working hours
                                    // out there and the kind check above already rejects it.
                                    if( !(level == "") && (this.get_constraint_type_as_int(i) == 3 ) ){
                                        constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                        System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("no_soft_constraint"));
                                        return false;
                                    }
                                }
                            }
                            else{
                                // Reached only for -1, which the kind check above already rejects,
                                // so this serves as a fallback.
                                constraint_base1.get_grid()[i,0].BackColor = Color.Red;
                                System.Windows.Forms.MessageBox.Show("("+(i-1).ToString()+")"+rm.GetString("invalidconstrainttype"));
                                return false;
                            }                                            
                        }
                        // Runs for every row reached, enabled or not, so each row header reverts
                        // until the first failure.
                        constraint_base1.get_grid()[i,0].BackColor = original_color;
                    }    
                    return true;                
                }
            }
            else{
                return true;
            }
        }

        /// <summary>
        /// Does nothing when validation fails, so the model keeps its previous members. On success
        /// every row is saved, including disabled ones with use set to false.
        /// </summary>
        public void save_data_grid(){
                if(this.check_data_gridview() == false){
                    ;
                }
                else{
                    this.list = new List<column_constraint>();
                    for(int i = 2 ; i <= constraint_base1.get_grid().RowCount; i++){
                        // A row counts as used when its checkbox value is "true", the checked
                        // value set in draw_format.
                        bool use = constraint_base1.get_grid()[i,1].Text.ToString() == "true" 
                            || constraint_base1.get_grid()[0,1].Text.ToString() == "True";
                        column_constraint cc = new column_constraint(constraint_base1.get_grid()[i,2].Text.RemoveWhitespace());
                        cc.use = use;
                        {
                            string s = constraint_base1.get_grid()[i,3].Text.RemoveWhitespace();
                            cc.primary_day_type = s;
                        }
                        { 
                            string s =  constraint_base1.get_grid()[i,4].Text.RemoveWhitespace();
                            cc.staff_property_type = s;
                        }
                        {
                            string s =  constraint_base1.get_grid()[i,5].Text.RemoveWhitespace();
                            cc.shift_type = s;
                        }
                        // Only phase mode has a task type; the type is then read from column 7
                        // through get_constraint_type_as_int.
                        if(!phase_mode){
                            string s = constraint_base1.get_grid()[i,6].Text.RemoveWhitespace();
                            cc.constraint_type=this.get_constraint_type_as_int(i); 
                        }
                        else{
                            string s = constraint_base1.get_grid()[i,6].Text.RemoveWhitespace();
                            cc.task_type = s;
                            string r = constraint_base1.get_grid()[i,7].Text.RemoveWhitespace();
                            cc.constraint_type=this.get_constraint_type_as_int(i);
                        }
                        {
                            // Max and min text go to the constraint through set_max_value and
                            // set_min_value together with SingleA, so their meaning is decided
                            // there.
                            string max = constraint_base1.get_grid()[i,cstart + 1].Text.RemoveWhitespace();
                            string min= constraint_base1.get_grid()[i,cstart + 2].Text.RemoveWhitespace();
                            string max_level =  constraint_base1.get_grid()[i,cstart + 3].Text.RemoveWhitespace();
                            cc.set_max_value(SingleA , max );
                            cc.set_min_value(SingleA , min );
                            string level =  constraint_base1.get_grid()[i,cstart + 4].Text.RemoveWhitespace();
                            // Non-empty level text is parsed with int.Parse, which throws on any
                            // non-numeric text; an empty cell leaves soft_constraint_level
                            // unchanged.
                            if(level.Length >= 1){
                                cc.soft_constraint_level = int.Parse(level);
                            }
                            // Only type 4 keeps a separate level max; for any other type it copies
                            // the level. For example type 1 with level 3 and level max 5 saves 3
                            // and 3.
                            if(cc.constraint_type == 4 && (max_level.Length >=1)){
                                cc.soft_constraint_level_max = int.Parse(max_level);
                            }
                            else{
                                cc.soft_constraint_level_max = cc.soft_constraint_level;
                            }
                        }
                        list.Add(cc);
                    }
                    // Writes into the model entry at page_no, so page_no must be a valid index
                    // into cs.members; the form is then told to refresh its solving parameters.
                    column_constraints cs = SingleA.get_column_constraints();
                    cs.members[page_no].def_name = constraint_base1.get_textbox().Text.RemoveWhitespace();
                    cs.members[page_no].use = constraint_base1.get_checkbox().CheckState == CheckState.Checked ;
                    cs.members[page_no].members = list;
                    ccf.solving_parameter_update();
            }
        }

        private void insert_page(object sender, EventArgs e){
                ccf.insert_page(page_no,false);
        }
        private void insert_phase_page(object sender, EventArgs e){
                ccf.insert_page(page_no,true);
        }
        private void delete_page(object sender, EventArgs e){
                ccf.delete_page(page_no);
        }
        /// <summary>
        /// A cancelled dialog changes nothing; otherwise the color is stored on this page's group
        /// and the form redraws the tab colors.
        /// </summary>
        private void set_tab_color(object sender, EventArgs e){
                ColorDialog dialog = new ColorDialog();
                DialogResult result = dialog.ShowDialog();
                if(result != DialogResult.Cancel){
                    CCG.set_tab_color(dialog.Color);
                    ccf.tab_color_update();
                }
        }
        private void move_left(object sender, EventArgs e){
                ccf.move_left(page_no);
        }
        private void move_right(object sender, EventArgs e){
                ccf.move_right(page_no);
        }
        /// <summary>
        /// Right-click shows a page menu whose actions all act on page_no through the owning form;
        /// the menu is shown first and then moved to the cursor position.
        /// </summary>
        private void table_layout_MouseClick(object sender,MouseEventArgs e){
                if ( e.Button == MouseButtons.Right ){
                    ContextMenuStrip menu = new ContextMenuStrip(){
                        Items = {
                            { rm.GetString("insertpage"), null, insert_page},
                            { rm.GetString("insertpagephase"), null, insert_phase_page},
                            { rm.GetString("deletepage"), null, delete_page},
                            { rm.GetString("settabcolor"), null, set_tab_color},
                            { rm.GetString("moveleft"), null, move_left},
                            { rm.GetString("moveright"), null, move_right},
                        }
                    };
                    menu.Show();
                    Point p = System.Windows.Forms.Control.MousePosition;
                    menu.Top = p.Y;
                    menu.Left = p.X;
                }
        }
        private void make_zebla_handler(object sender, EventArgs e){
                this.make_zebla();
        }


        /// <summary>
        /// Inserts a blank row above the current row, fills its cell types and empty values from a
        /// new column_constraint, then reshades the whole grid.
        /// </summary>
        private void row_insert(object sender, EventArgs e){
                int row = constraint_base1.get_grid().CurrentCell.RowIndex;
                if(row>=1){
                    constraint_base1.get_grid().Rows.InsertRange(row,1);
                    this.draw_format(new column_constraint(""),row);               
                }
                this.make_zebla();
        }
        private void row_add(object sender, EventArgs e){
                // RowCount+1 places the new row after the last one, so the check below always
                // holds.
                int row = constraint_base1.get_grid().RowCount + 1;
                if(row>=1){
                    constraint_base1.get_grid().Rows.InsertRange(row,1);
                    this.draw_format(new column_constraint(""),row);               
                }
                this.make_zebla();
        }

        /// <summary>
        /// Adds ten rows one at a time, each with its own formatting and full reshading.
        /// </summary>
        private void rows_add(object sender, EventArgs e){
                for(int i=0;i<10;i++){
                    row_add(sender,e);
                }
        }

        /// <summary>
        /// Builds max or min choices for row i: an empty entry, then column macros, then counts
        /// from 0 to the number of active staffs. For working hours the range is multiplied by 8 in
        /// quarter steps: with 2 staffs, n is 16 and the list runs 0, 0.25, 0.5, 0.75 up to 16.75.
        /// </summary>
        private StringCollection get_max_min_choices(int i, bool max){
                StringCollection column_choices;
                column_choices = new StringCollection();
                int n = SingleA.get_active_staffs();
                if(get_constraint_type_as_int(i) == 3){
                    n = n * 8;
                }
                column_choices.Add("");
                SingleA.get_macros().get_macro_collections(macro.Type.COLUMN , column_choices);
                if(get_constraint_type_as_int(i) == 3){
                    for(int m = 0 ; m <= n ; m ++){
                        for(int k =0; k < 4 ; k++){
                            column_choices.Add((m + k * 0.25).ToString());
                        }
                    }
                }
                else{
                    for(int m = 0 ; m <= n ; m ++){
                        column_choices.Add(m.ToString());
                    }
                    // In phase mode the task schedule adds its own choices, with max telling it
                    // whether the list is for max or min.
                    if(phase_mode && (get_constraint_type_as_int(i) != 3)){
                        SingleA.TSch.add_column_choises( column_choices, max);
                    }
                }
                return column_choices;
        }


        /// <summary>
        /// Sets the cell types and choice lists of row i, then copies cc's values into the cells.
        /// The max/min lists use the type already in the row, so a new row gets the plain count
        /// list until its dropdown is opened again.
        /// </summary>
        private void draw_format(column_constraint cc, int i){
                StringCollection day_collection = SingleA.get_active_day_collections(false,"");
                StringCollection group_collection = SingleA.get_active_group_members_collections(false);
                StringCollection shift_collection = SingleA.get_active_shift_and_phase_object_collections(false);
                if(phase_mode){
                    shift_collection = SingleA.get_phase_primitive_collections(false);
                }
                StringCollection kind_collection = this.make_constraint_type_collection(false);
                StringCollection max_choices = this.get_max_min_choices(i,true);
                StringCollection min_choices = this.get_max_min_choices(i,false);
                StringCollection soft_choises = SingleA.get_soft_constraint_level_collection(true);
                StringCollection task_type_collection = SingleA.get_active_task_collections(true);
                constraint_base1.get_grid()[i,1].CellType = GridCellTypeName.CheckBox;
                {
                    // The checkbox stores "true" or "false" as text, the strings that validation
                    // and save compare against.
                    GridCheckBoxCellInfo info = new GridCheckBoxCellInfo("true","false","",true);
                    constraint_base1.get_grid()[i,1].CheckBoxOptions = info ;
                }
                constraint_base1.get_grid()[i,3].CellType = GridCellTypeName.ComboBox;
                constraint_base1.get_grid()[i,3].ChoiceList = day_collection;
                constraint_base1.get_grid()[i,4].CellType = GridCellTypeName.ComboBox;
                constraint_base1.get_grid()[i,4].ChoiceList = group_collection;
                constraint_base1.get_grid()[i,5].CellType = GridCellTypeName.ComboBox;
                constraint_base1.get_grid()[i,5].ChoiceList = shift_collection;
                if(phase_mode){
                    constraint_base1.get_grid()[i,6].CellType = GridCellTypeName.ComboBox;
                    constraint_base1.get_grid()[i,6].ChoiceList = task_type_collection;
                    constraint_base1.get_grid()[i,7].CellType = GridCellTypeName.ComboBox;
                    constraint_base1.get_grid()[i,7].ChoiceList = kind_collection;
                }
                else{
                    constraint_base1.get_grid()[i,6].CellType = GridCellTypeName.ComboBox;
                    constraint_base1.get_grid()[i,6].ChoiceList = kind_collection;
                }
                constraint_base1.get_grid()[i,cstart+1].CellType = GridCellTypeName.ComboBox;
                constraint_base1.get_grid()[i,cstart+1].ChoiceList = max_choices;
                constraint_base1.get_grid()[i,cstart+2].CellType = GridCellTypeName.ComboBox;
                constraint_base1.get_grid()[i,cstart+2].ChoiceList = min_choices;
                constraint_base1.get_grid()[i,cstart+3].CellType = GridCellTypeName.ComboBox;
                constraint_base1.get_grid()[i,cstart+3].ChoiceList = soft_choises;
                constraint_base1.get_grid()[i,cstart+4].CellType = GridCellTypeName.ComboBox;
                constraint_base1.get_grid()[i,cstart+4].ChoiceList = soft_choises;
                if(cc.use){
                    constraint_base1.get_grid()[i,1].CellValue = "true";
                }
                else{
                    constraint_base1.get_grid()[i,1].CellValue = "false";
                }
                constraint_base1.get_grid()[i,2].CellValue = cc.def_name;
                constraint_base1.get_grid()[i,3].CellValue = cc.primary_day_type;
                constraint_base1.get_grid()[i,4].CellValue = cc.staff_property_type;
                constraint_base1.get_grid()[i,5].CellValue = cc.shift_type;
                if(phase_mode){
                    constraint_base1.get_grid()[i,6].CellValue = cc.task_type;
                }
                constraint_base1.get_grid()[i,cstart].CellValue = this.get_constraint_type_as_string(cc.constraint_type);
                constraint_base1.get_grid()[i,cstart+1].CellValue = cc.get_max_value();
                constraint_base1.get_grid()[i,cstart+2].CellValue = cc.get_min_value();
                // Soft levels below 1 are shown as blank cells instead of numbers.
                if(cc.soft_constraint_level_max >=1 ){
                    constraint_base1.get_grid()[i,cstart+3].CellValue = cc.soft_constraint_level_max;
                }
                else{
                        constraint_base1.get_grid()[i,cstart+3].CellValue = "";
                }
                if(cc.soft_constraint_level >=1 ){
                    constraint_base1.get_grid()[i,cstart+4].CellValue = cc.soft_constraint_level;
                }
                else{
                        constraint_base1.get_grid()[i,cstart+4].CellValue = "";
                }
                return;
        }

        /// <summary>
        /// Rebuilds the choice list of the cell whose dropdown is opening, so it reflects the
        /// current model and, for max and min, the row's current type.
        /// </summary>
        private void gridControl1_CurrentCellShowingDropDown(object sender, EventArgs e){
            GridControlBase grid = sender as GridControlBase;
            if (grid != null){
                GridCurrentCell currentcell = grid.CurrentCell;
                if(currentcell.ColIndex == cstart + 1 ||
                    currentcell.ColIndex == cstart + 2 ){
                    System.Collections.Specialized.StringCollection column_choices = 
                        this.get_max_min_choices(currentcell.RowIndex,currentcell.ColIndex == cstart + 1);
                    constraint_base1.get_grid()[currentcell.RowIndex, currentcell.ColIndex].ChoiceList = column_choices;
                }
                else if(currentcell.ColIndex == 3){
                    StringCollection day_collection = SingleA.get_active_day_collections(false,"");
                    constraint_base1.get_grid()[currentcell.RowIndex,3].ChoiceList = day_collection;
                }
                else if(currentcell.ColIndex == 4){
                    StringCollection group_collection = SingleA.get_active_group_members_collections(false);
                    constraint_base1.get_grid()[currentcell.RowIndex,4].ChoiceList = group_collection;
                }
                else if(currentcell.ColIndex == 5){
                    StringCollection shift_collection = SingleA.get_active_shift_and_phase_object_collections(false);
                    if(phase_mode){
                        shift_collection = SingleA.get_phase_primitive_collections(false);
                    }
                    constraint_base1.get_grid()[currentcell.RowIndex,5].ChoiceList = shift_collection;
                }
                else if((currentcell.ColIndex == 6) && phase_mode){
                    StringCollection task_type_collection = SingleA.get_active_task_collections(false);
                    constraint_base1.get_grid()[currentcell.RowIndex,6].ChoiceList = task_type_collection;
                }
                else if(currentcell.ColIndex == cstart){
                    StringCollection kind_collection = this.make_constraint_type_collection(false);
                    constraint_base1.get_grid()[currentcell.RowIndex,cstart].ChoiceList = kind_collection;
                }
                else if(currentcell.ColIndex == cstart+3){
                    StringCollection soft_choises = SingleA.get_soft_constraint_level_collection(true);
                    constraint_base1.get_grid()[currentcell.RowIndex,cstart+3].ChoiceList = soft_choises;
                }
                else if(currentcell.ColIndex == cstart+4){
                    StringCollection soft_choises = SingleA.get_soft_constraint_level_collection(true);
                    constraint_base1.get_grid()[currentcell.RowIndex,cstart+4].ChoiceList = soft_choises;
                }
            }

        }
        /// <summary>
        /// After a new type is picked, its displayed text is copied into the cell first, so
        /// make_zebla reads the new type when reshading the row.
        /// </summary>
        private void gridControl1_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e){
            
            GridControlBase grid = sender as GridControlBase;
            if (grid != null){
                GridCurrentCell currentcell = grid.CurrentCell;
               
                if(currentcell.ColIndex == cstart ){
                    string s = constraint_base1.get_grid().CurrentCell.Renderer.ControlText ;
                    constraint_base1.get_grid()[currentcell.RowIndex,currentcell.ColIndex].Text = s;
                    this.make_zebla(currentcell.RowIndex);
                }
            }
        }

        /// <summary>
        /// Records this page on the form as the one whose column widths changed.
        /// </summary>
        void colwidthchanged(object sender, GridRowColSizeChangedEventArgs e){
            ccf.column_width_changed_page = this;
        }

        /// <summary>
        /// Must be called once before any other method: it sets the model, mode, resources and
        /// group that everything else reads, and each call subscribes the handlers again.
        /// </summary>
        public void set_datagridview_from_singleA(singleA SingleA_ ,System.Resources.ResourceManager rm_,column_constraints_group ccg){
            this.SingleA = SingleA_;
            this.phase_mode = ccg.phase_mode;
            this.rm = rm_;
            this.CCG = ccg;
            constraint_base1.rowinsertHandler += this.row_insert;
            constraint_base1.rowaddHandler += this.row_add;
            constraint_base1.rowsaddHandler += this.rows_add;
            constraint_base1.make_zebla_Handler += this.make_zebla_handler;
            constraint_base1.get_checkbox().Click += button1_Click;
            constraint_base1.get_button1().Click += button1_Click;
            constraint_base1.get_textbox().TextChanged += text_changed;
            constraint_base1.get_table_layout().MouseClick += table_layout_MouseClick;  
            
            constraint_base1.get_grid().CurrentCellShowingDropDown += gridControl1_CurrentCellShowingDropDown;
            constraint_base1.get_grid().CurrentCellCloseDropDown +=  gridControl1_CurrentCellCloseDropDown;
            constraint_base1.get_grid().ColWidthsChanged += new GridRowColSizeChangedEventHandler(colwidthchanged);
            

            // Works on a deep copy, so edits reach the model only through save_data_grid.
            list =  ccg.get_members_deep_copy();
            constraint_base1.set_datagridview_from_singleA(SingleA,rm);
            constraint_base1.get_textbox().Text = ccg.def_name;
            
            // Data rows run from 2 to RowCount, so Count+1 gives exactly one row per member; for 3
            // members rows 2 to 4 map to list[0] to list[2].
            constraint_base1.get_grid().RowCount = ccg.members.Count + 1;
            if(phase_mode){
                // ColCount equals cstart+4, the soft level column.
                constraint_base1.get_grid().ColCount = 11;
            }
            else{ 
                constraint_base1.get_grid().ColCount = 10;
            }
            if(ccg.use){
                constraint_base1.get_checkbox().CheckState = CheckState.Checked;
            }
            else{
                constraint_base1.get_checkbox().CheckState = CheckState.Unchecked;
            }
            constraint_base1.get_grid()[0,0].Text = "No.";
            constraint_base1.get_grid()[0,1].Text = rm.GetString("enable");
            constraint_base1.get_grid()[0,2].Text = rm.GetString("column_constraint_name");
            constraint_base1.get_grid()[0,3].Text = rm.GetString("daytype");
            constraint_base1.get_grid()[0,4].Text = rm.GetString("grouptype");
            constraint_base1.get_grid()[0,5].Text = rm.GetString("shifttype");
            if(phase_mode){
                constraint_base1.get_grid()[0,5].Text = rm.GetString("phasetype");
                constraint_base1.get_grid()[0,6].Text = rm.GetString("tasktype");
                this.cstart = 7;
            }
            else{
                this.cstart = 6;
            }
            constraint_base1.get_grid()[0,this.cstart].Text = rm.GetString("constrainttype");
            constraint_base1.get_grid()[0,this.cstart+1].Text = rm.GetString("max");
            constraint_base1.get_grid()[0,this.cstart+2].Text = rm.GetString("min");
            constraint_base1.get_grid()[0,this.cstart+3].Text = rm.GetString("softconstraintlevelmax");
            constraint_base1.get_grid()[0,this.cstart+4].Text = rm.GetString("softconstraintlevel");
            
            constraint_base1.get_grid().Rows.HeaderCount = 1;
            // Merges rows 0 and 1 of each column into a single header cell.
            for(int i=0 ; i<= this.cstart+4 ;i++){
                constraint_base1.get_grid().Model.CoveredRanges.Add(GridRangeInfo.Cells(0,i,1,i));
            }
            for(int i=2;i<= this.cstart+4;i++){
                if(i== 1) { constraint_base1.get_grid().ColWidths[i] = 180; }
                else if(i == 2){ constraint_base1.get_grid().ColWidths[i] = 50; } 
                else if(i ==  this.cstart+1 || i ==  this.cstart+2){ constraint_base1.get_grid().ColWidths[i] = 70; } 
                else if(i == this.cstart+3){ constraint_base1.get_grid().ColWidths[i] = 140;} 
                else{constraint_base1.get_grid().ColWidths[i] = 120;}
            }

            // Widths are kept under separate keys for the two modes because the phase layout has
            // one more column.
            if(phase_mode == false){
            SGW = new SaveGridControlWidth("column",
                constraint_base1.get_grid(),
                120,//0
                50,50,//1,2
                180,//3
                120,//4
                120,//5
                120,//6
                120,//7
                70,70,//8,9
                140,//10
                140//11
            );
            }
            else{
            SGW = new SaveGridControlWidth("columnphase",
                constraint_base1.get_grid(),
                120,//0
                50,50,//1,2
                180,//3
                120,//4
                120,//5
                120,//6
                120,//7
                120,//8
                70,70,//9,10
                140,//11
                140//12
            );
            }
            SGW.Load();
            // Fills each row from its member, then shades all rows once.
            for(int i=2 ; i <= constraint_base1.get_grid().RowCount;i++){
                draw_format(list[i-2],i);
            }
            //Initial zebla drawing.
            make_zebla();


            // Keeps the row header, enable and name columns and the header rows in view while
            // scrolling, and turns on the grid's undo/redo command stack.
            constraint_base1.get_grid().Cols.FrozenCount = 2;
            constraint_base1.get_grid().Rows.FrozenCount = 1;
            constraint_base1.get_grid().CommandStack.Enabled = true;
            constraint_base1.get_grid().TableStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
            constraint_base1.get_grid().TableStyle.VerticalAlignment = GridVerticalAlignment.Middle;

        }
        /// <summary>
        /// Stores the column widths; SGW exists only after set_datagridview_from_singleA.
        /// </summary>
        public void Save(){
            SGW.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates the constraint_base control that supplies the grid, textbox, checkbox, button
        /// and table layout, and docks it to fill the page.
        /// </summary>
        private void InitializeComponent()
        {
            this.constraint_base1 = new WindowsFormsApplication1.constraint_base();
            this.SuspendLayout();
            // 
            // constraint_base1
            // 
            this.constraint_base1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.constraint_base1.Location = new System.Drawing.Point(0, 0);
            this.constraint_base1.Name = "constraint_base1";
            this.constraint_base1.Size = new System.Drawing.Size(662, 415);
            this.constraint_base1.TabIndex = 0;
            // 
            // column_constraint_page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.constraint_base1);
            this.Name = "column_constraint_page";
            this.Size = new System.Drawing.Size(662, 415);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
