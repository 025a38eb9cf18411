/*
 * Shows a staff-by-day schedule in a Syncfusion grid. Rows from person_offset on are people, and
 * columns from day_offset on are days, or in phase mode the phases of each day; each cell's
 * ImageIndex encodes a shift label plus a level. set_datagridview_from_singleA must run first,
 * because it stores the singleA objects, resource manager and label list that most other members
 * read, then sizes the grid, draws headers and images and applies the saved filter. Edits come
 * from context menus, paste and the Delete key, and most of them first raise an undo handler so
 * the owner can snapshot cells with cell_to_stack or cell_to_stack_all and later restore them
 * through stack_to_cell. Data leaves the control through save_datagrid, make_online_history, the
 * Excel and CSV writers, printing, and the public handler fields that the owner assigns.
 */
using System ;
using System.Windows.Forms ;
using System.Collections.Specialized;
using Syncfusion.Windows.Forms.Grid ;
using System.ComponentModel ;
using System.Collections.Generic ;
using System.Drawing ;
using System.Text.RegularExpressions ;
using Syncfusion.XlsIO;
using System.Resources;
using ExtensionMethods;
using WindowsFormsApplication1 ;
using System.IO ;
/// <summary>
/// Event data for hiddenHandler. hidden() fills row with the grid row index, s with an empty
/// string, and disable with true when the row was hidden or false when it was shown.
/// </summary>
public class MyEventArgs :  EventArgs
{
	public int row ;
	public string s ;
	public bool disable ;
	public MyEventArgs( int row, string s, bool disable ) {
		this.row = row ;
		this.s = s ;
		this.disable = disable ;
	}
}
namespace WindowsFormsApplication1
{
	/// <summary>
	/// Summary description for data_grid.
	/// </summary>
	public partial class data_grid  : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Signature of hiddenHandler. Unlike the EventHandler fields, it passes no sender, only
		/// the MyEventArgs.
		/// </summary>
		public delegate void MyEventHandler(  MyEventArgs e) ;
		/// <summary>
		/// Source of people, days, properties and colours for the grid, and the object that
		/// save_datagrid writes back into.
		/// </summary>
		private singleA SingleA ;
		/// <summary>
		/// Holds the solution object whose filter name and option are read during setup and written
		/// by show_filter.
		/// </summary>
		private singleA NewSingleA ;
		/// <summary>
		/// Supplies every caption and menu text. It also supplies the option keys that
		/// format_output_to_excel compares against.
		/// </summary>
		private System.Resources.ResourceManager rm;
		public const int default_cellwidth_ = 40 ;
		/// <summary>
		/// Only stored and returned by set_default_cellwidth and get_default_cellwidth; layout code
		/// reads cellwidth instead.
		/// </summary>
		int default_cellwidth = default_cellwidth_ ;
		/// <summary>
		/// Pixel size used as both the row height and the column width of data cells, so data cells
		/// are square. get_view_rows divides the visible area by it.
		/// </summary>
		public int cellwidth = default_cellwidth_ ;
		/// <summary>
		/// When true, each day spans several columns (one per phase), task lists replace shift
		/// lists, and saving goes to the task schedules instead of the shift schedules.
		/// </summary>
		public bool		phase_mode=false ;
		/// <summary>
		/// One ShiftLevel list per person, in grid row order from person_offset. Its shape drives
		/// draw_image, clear_all and the lock-all loops. The entries are the caller's inner lists,
		/// not copies.
		/// </summary>
		private List<List<ShiftLevel>> members  = new List<List<ShiftLevel>>();       
		/// <summary>
		/// Base shift per person and day, used only in phase mode to colour every phase column of a
		/// day whose shift has no phases.
		/// </summary>
		private List<List<ShiftLevel>> members_shift  = new List<List<ShiftLevel>>();      
		/// <summary>
		/// Image list order: the label at position k owns image indexes k, k + Count, k + 2*Count
		/// and so on, one index per level.
		/// </summary>
		List<label_tag_class> label_list;

		public data_grid()
		{
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Cells open for editing only on a double click; a single click just selects.
			gridControl1.Model.Options.ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell ;
			gridControl1.TableStyle.HorizontalAlignment = GridHorizontalAlignment.Center ;
			gridControl1.TableStyle.VerticalAlignment = GridVerticalAlignment.Middle ;
			// The grid's own undo recording is off; undo in this control works through the
			// undo_class snapshots taken by the owner.
			gridControl1.CommandStack.Enabled = false ;

		}
		/// <summary>
		/// Only stores the value; nothing in this class resizes cells from it.
		/// </summary>
		public void set_default_cellwidth( int w ) {
			default_cellwidth = w ;
		}
		public int get_default_cellwidth() {
			return default_cellwidth ;
		}
		/// <summary>
		/// Raised by hidden() each time the filter shows or hides a person row.
		/// </summary>
		public event MyEventHandler	hiddenHandler ;
		/// <summary>
		/// These public delegate fields are assigned directly by the owner. Every call site checks
		/// for null before invoking one, and some menu items appear only when their handler is set.
		/// </summary>
		public EventHandler	cellwidthchangedHandler ;
		public EventHandler	horizontalscrollHandler ;
		public EventHandler	leftcolchangedHandler ;
		public EventHandler	verrticalscrollHandler ;
		public EventHandler	dblclickHandler ;
		public EventHandler sendtoinputHandler ;
		public EventHandler compareHandler ;
		public EventHandler printHandler ;
		public EventHandler excelHandler ;
		public EventHandler clipboard_copyHandler ;
		public EventHandler send_assumptionHandler ;
		public EventHandler undoCellHandler ;
		public EventHandler undoCellAllHandler ;
		public EventHandler undoFilterHandler ;
		public EventHandler undoWidthHandler ;
		public EventHandler undoStackByCellHandler ;
		public EventHandler undoStackBySelectedHandler ;
		public EventHandler undoStackBySelectedAutoHandler ;
		public EventHandler undoStackByDaysHandler ;
		/// <summary>
		/// The owner form. The context menu reads its most_recentfile to decide whether to offer
		/// the CSV export and to name the output file.
		/// </summary>
		public Form1 form1 ;

		/// <summary>
		/// Takes zero-based person and day indexes, shifts them into grid coordinates, and returns
		/// silently for any pair outside the grid. After moving the current cell, it scrolls so the
		/// target shows one row and one column in from the top-left, and paints it red.
		/// undoCellHandler is raised both before and after the scroll. Example: person 0 and day 4
		/// give cell (3, 6), with TopRowIndex 2 and LeftColIndex 5.
		/// </summary>
		public void open_constraint(  int person, int day ) {
			int i = person + person_offset ;
			int j = day + day_offset ;
			if ( j >= this.gridControl1.ColCount ) {
				return ;
			}
			if ( i >= this.gridControl1.RowCount ) {
				return ;
			}
			this.gridControl1.CurrentCell.MoveTo( i, j  ) ;
			if ( undoCellHandler != null ) {
				undoCellHandler(  this,  new EventArgs() ) ;
			}
			this.gridControl1.TopRowIndex = i - 1 ;
			this.gridControl1.LeftColIndex = j - 1 ;
			if ( undoCellHandler != null ) {
				undoCellHandler(  this,  new EventArgs() ) ;
			}
			this.gridControl1[ i, j ].BackColor = System.Drawing.Color.Red ;
		}
		/// <summary>
		/// Last top row and left column recorded by either scroll handler.
		/// </summary>
		public int viewTopRowIndex ;
		public int viewLeftCollIndex ;
		public string filename = "" ;
		public void set_file_name( string s ) {
			this.filename = s ;
		}
		/// <summary>
		/// When true, the context menu drops every editing item and offers the compare item
		/// instead.
		/// </summary>
		public bool clear_disable = false ;
		public void set_clear_disable() {
			clear_disable = true ;
		}
		/// <summary>
		/// Controls whether the random-fill item appears in the context menu.
		/// </summary>
		public bool enable_random_gen = true ;
		/// <summary>
		/// Sets the column header base style to Tahoma 9 when en is true, and to Tahoma 7
		/// otherwise.
		/// </summary>
		public void set_default_font( bool en ) {
			if ( en ) {
				this.gridControl1.BaseStylesMap["Column Header"].StyleInfo.Font.Bold = true ;
				this.gridControl1.BaseStylesMap["Column Header"].StyleInfo.Font = new GridFontInfo(new Font("Tahoma", 9)) ;
			} else {
				this.gridControl1.BaseStylesMap["Column Header"].StyleInfo.Font.Bold = false ;
				this.gridControl1.BaseStylesMap["Column Header"].StyleInfo.Font = new GridFontInfo(new Font("Tahoma", 7)) ;
			}
		}
		/// <summary>
		/// Fixed pixel widths of the name column (0) and the filter column (1).
		/// </summary>
		public const int col0_width = 140 ;
		public const int col1_width = 120 ;
		/// <summary>
		/// Rows 0-2 and columns 0-1 are headers. Grid row person_offset + n holds the nth active
		/// person, and column day_offset + n holds the nth day, or the nth phase column in phase
		/// mode.
		/// </summary>
		public const int person_offset = 3 ;
		public const int day_offset = 2 ;
		/// <summary>
		/// Stores the size and applies it as both row height and column width from the first data
		/// row and column onward. It then raises cellwidthchangedHandler so that linked views can
		/// follow.
		/// </summary>
		public void set_cell_width( int cw ) {
			cellwidth = cw ;
			for( int j = person_offset; j < this.gridControl1.RowCount + person_offset; j ++ )
				this.gridControl1.RowHeights[j] = cw ;
			for( int j = day_offset; j < this.gridControl1.ColCount + day_offset; j++ )
				this.gridControl1.ColWidths[j] =  cw ;
			if ( cellwidthchangedHandler != null ) {
				cellwidthchangedHandler(  this,  new EventArgs() ) ;
			}
		}
		/// <summary>
		/// Gives callers direct access to the grid, outside the lock and undo handling of this
		/// class.
		/// </summary>
		public Syncfusion.Windows.Forms.Grid.GridControl get_grid() {
			return this.gridControl1 ;
		}
		public Color get_back_color( int p, int d ) {
			return gridControl1[p,d].BackColor ;
		}
		/// <summary>
		/// Decodes a cell's ImageIndex into a ShiftLevel. A negative index means empty: level 0, no
		/// shift, a_ix -1. Otherwise the level is index / Count and the label is index % Count, and
		/// the label supplies the shift name and another_index. Example: with 5 labels, index 12
		/// gives level 2 and label 2. A Tag of "locked" sets the lock flag.
		/// </summary>
		private ShiftLevel get_shift_level( int p, int d ) {
			if ( gridControl1[p,d].ImageIndex < 0 ) {
				ShiftLevel sl1 = new ShiftLevel() { level = 0, shift = "", a_ix = -1 } ;
				return sl1 ;
			}
			// Index Count-1 takes this branch, but it still yields level 0. Only indexes of Count
			// and above carry a nonzero level.
			if ( gridControl1[p,d].ImageIndex >= label_list.Count-1 ) {
				int level = gridControl1[p,d].ImageIndex / label_list.Count ;
				int label_ix = gridControl1[p,d].ImageIndex % label_list.Count ;
				ShiftLevel sl1 = new ShiftLevel() ;
				sl1.level = level ;
				sl1.shift = this.label_list[label_ix].shift_name ;
				sl1.a_ix = this.label_list[label_ix].another_index ;
				if ( gridControl1[p,d].Tag != null && gridControl1[p,d].Tag.ToString() == "locked" ) {
					sl1.set_lock( true ) ;
				}
				return sl1 ;
			} else {
				int label_ix = gridControl1[p,d].ImageIndex ;
				ShiftLevel sl1 = new ShiftLevel() ;
				sl1.level = 0 ;
				sl1.shift = this.label_list[label_ix].shift_name ;
				sl1.a_ix = this.label_list[label_ix].another_index ;
				if ( gridControl1[p,d].Tag != null && gridControl1[p,d].Tag.ToString() == "locked" ) {
					sl1.set_lock( true ) ;
				}
				return sl1 ;
			}
		}
		/// <summary>
		/// Builds an OnlineHistory from the grid. Rows are matched to active persons by position,
		/// and only cells holding a plain level-0 label (index below Count) are recorded, each as a
		/// zero-based day number with its shift name. People with no such cell are left out.
		/// </summary>
		public OnlineHistory make_online_history() {
			OnlineHistory his = new OnlineHistory() ;
			SingleA.get_alldays_list() ;
			List<string> plist = SingleA.get_active_persons_list();
			int np=0 ;
			for( int i_person = person_offset; i_person < gridControl1.RowCount+ 1 ; i_person++ ) {
				string person_name = plist[np] ;
				List<int>		idx = new List<int>() ;
				List<string>	shift = new List<string>() ;
				int nd=0 ;
				// nd counts from zero, so the recorded day number does not depend on day_offset.
				for( int i_day = day_offset; i_day < gridControl1.ColCount+1; i_day++ ) {
					if ( gridControl1[i_person,i_day].ImageIndex >= 0 && gridControl1[i_person,i_day].ImageIndex < label_list.Count ) {
						int id = gridControl1[i_person,i_day].ImageIndex ;
						string shift_name = label_list[id].shift_name ;
						idx.Add( nd ) ;
						shift.Add( shift_name ) ;
					}
					nd++ ;
				}
				if ( idx.Count >= 1 ) {
					his.addPHistory( new PHistory( person_name, idx, shift ) ) ;
				}
				np ++ ;
			}
			return his ;
		}
		/// <summary>
		/// Copies every data cell into a per-person list of ShiftLevel. The list goes to the task
		/// schedules in phase mode and to the shift schedules otherwise, and is kept as members.
		/// </summary>
		public void save_datagrid() {
			List<List<ShiftLevel>>	dmem = new List<List<ShiftLevel>>();   
			for( int i = person_offset ; i < gridControl1.RowCount + 1 ; i ++ ) {
				List<ShiftLevel>  shift = new List<ShiftLevel>();    
				for ( int j = day_offset ; j < gridControl1.ColCount + 1 ; j ++ ) {
					shift.Add( get_shift_level( i, j ) ) ;
				}
				dmem.Add( shift ) ;
			}
			if ( phase_mode == false )
				SingleA.get_schedules().set_members( SingleA,  dmem ) ;
			else 
				SingleA.get_task_schedules().set_members( SingleA,  dmem ) ;
			this.members = dmem ;
		}
		/// <summary>
		/// Inverse of get_shift_level. It finds the first label with the same shift name and
		/// another_index, at position n, and returns n + level * Count. Example: a match at
		/// position 2 with level 3 and 5 labels gives 17. An empty shift or no match gives -1,
		/// which clears the image.
		/// </summary>
		private int get_image_idx( ShiftLevel sl ) {
			if ( sl.shift == "" ) {
				return -1 ;
			}
			int n = 0 ;
			foreach( label_tag_class lt in label_list ) {
				if ( sl.shift == lt.shift_name
					 && sl.a_ix == lt.another_index ) {
					if ( sl.level == 0 ) {
						return n ;
					}
					n += sl.level * label_list.Count ;
					return n ;
				}
				n++ ;
			}
			return -1 ;
		}
		/// <summary>
		/// Matches on the label text alone and ignores levels, so any result is a level-0 index.
		/// </summary>
		private int get_image_idx( string label ) {
			if ( label == "" ) {
				return -1 ;
			}
			int n = 0 ;
			foreach( label_tag_class lt in label_list ) {
				if ( label == lt.label ) {
					return n ;
				}
				n ++ ;
			}
			return -1 ;
		}
		public int get_cellsize() {
			return cellwidth ;
		}
		/// <summary>
		/// Recolours data cells to show differences. Cells default to white, turn red where His has
		/// an entry for that person and day, and, when disp_input_diff is set, turn yellow where
		/// only the input schedule's history has one. In phase mode every phase column of a day
		/// gets the same colour.
		/// </summary>
		public void display_diff( singleA SingleA, History His, bool disp_input_diff ) {
			List<DateTime> days = SingleA.get_alldays_list() ;
			List<string> persons = SingleA.get_active_persons_list() ;
			History in_input = SingleA.get_schedules().get_history() ;
			int np=person_offset ;
			if ( phase_mode == true ) {
				int ph_per_day = SingleA.get_phases().get_phases_per_day() ;
				foreach( string p in persons ) {
					int nd=day_offset ;
					foreach( DateTime dd in days ) {
						for ( int np1=0; np1<ph_per_day; np1++ ) {
							gridControl1[np,nd+np1].BackColor = System.Drawing.Color.White ;
							if ( His.has_data( p, dd ) ) {
								gridControl1[np,nd+np1].BackColor = System.Drawing.Color.Red ;
							} else if ( disp_input_diff  ) {
								if ( in_input.has_data( p, dd ) ) {
									gridControl1[np,nd+np1].BackColor = System.Drawing.Color.Yellow ;
								}
							}
						}
						// Jumps to the first phase column of the next day.
						nd += ph_per_day ;
					}
					np ++ ;
				}
			} else {
				foreach( string p in persons ) {
					int nd=day_offset ;
					foreach( DateTime dd in days ) {
						gridControl1[np,nd].BackColor = System.Drawing.Color.White ;
						if ( His.has_data( p, dd ) ) {
							gridControl1[np,nd].BackColor = System.Drawing.Color.Red ;
						} else if ( disp_input_diff  ) {
							if ( in_input.has_data( p, dd ) ) {
								gridControl1[np,nd].BackColor = System.Drawing.Color.Yellow ;
							}
						}
						nd ++ ;
					}
					np ++ ;
				}
			}
		}
		public GridStyleInfo[,] table ;

		
		/// <summary>
		/// Assigns the image only when it differs and ignores locked, so no lock marks are drawn at
		/// this stage.
		/// </summary>
		private void set_initial_cell_image( int i, int j, int image_no, bool locked ) {
			if ( this.gridControl1[i,j].ImageIndex != image_no ) {
				this.gridControl1[i,j].ImageIndex = image_no ;
			}
		}
		/// <summary>
		/// Leaves locked cells untouched. When locked is true, the cell is marked with Tag "locked"
		/// and a yellow background. This method never unlocks a cell.
		/// </summary>
		private void set_cell_image( int i, int j, int image_no, bool locked ) {
				if ( this.gridControl1[i,j].Tag != null 
					&& this.gridControl1[i,j].Tag.ToString() == "locked"  ) {
					return ;
				}
				if ( locked ) {
					this.gridControl1[i,j].Tag = "locked" ;
					this.gridControl1[i,j].BackColor = System.Drawing.Color.Yellow ;
				}
					this.gridControl1[i,j].ImageIndex = image_no ;
			
		}
		/// <summary>
		/// Writes regardless of the current lock and sets the lock state outright: locked cells
		/// turn yellow, and unlocked ones lose the tag and get backcolor. stack_to_cell relies on
		/// this to restore snapshots exactly.
		/// </summary>
		private void set_cell_image_forced( int i, int j, int image_no, bool locked, Color backcolor ) {
			if ( locked ) {
				this.gridControl1[i,j].Tag = "locked" ;
				this.gridControl1[i,j].BackColor = System.Drawing.Color.Yellow ;
			} else {
				this.gridControl1[i,j].Tag = null ;
				this.gridControl1[i,j].BackColor = backcolor ;
			}
			this.gridControl1[i,j].ImageIndex = image_no ;
			
		}
		/// <summary>
		/// Parses pasted text. Text of the form "shift,level,a_ix" selects a label by shift and
		/// another_index at the given level; a level or a_ix that fails to parse stays 0 or -1. Any
		/// other text is looked up as a label. Example: "D,2,-1" gives the index of shift D with
		/// another_index -1 at level 2.
		/// </summary>
		private void set_cell_image( int i, int j, string word ) {
			if ( this.gridControl1[i,j].Tag != null 
				&& this.gridControl1[i,j].Tag.ToString() == "locked"  ) {
				return ;
			}
			string[] ss = word.Split( ',' ) ;
			if ( ss.Length == 3 ) {
				string shift = ss[0] ;
				int level = 0 ;
				try {
					level = Int32.Parse( ss[1] ) ;
				} catch {}
				int a_ix = -1 ;
				try {
					a_ix = Int32.Parse( ss[2] ) ;
				} catch {}
				ShiftLevel sl = new ShiftLevel( ss[0], level, a_ix ) ;
				int image_idx = get_image_idx( sl ) ;
				set_cell_image( i, j, image_idx, false ) ;
			} else {
				int image_idx = get_image_idx( word ) ;
				// The lock check above already ran, so this direct assignment still leaves locked
				// cells alone.
				this.gridControl1[i,j].ImageIndex = image_idx ;
			}
		}
		/// <summary>
		/// Installs the image list and redraws members into the data area, row by row from
		/// person_offset and column by column from day_offset.
		/// </summary>
		public void draw_image( ImageList ix ) {
			this.gridControl1.TableStyle.ImageList = ix ;
			int i = person_offset ;
			table = new GridStyleInfo[gridControl1.RowCount,gridControl1.ColCount] ;
			foreach( List<ShiftLevel> vv_j in this.members ) {
				int j=day_offset- 0 ;
				foreach( ShiftLevel sl in vv_j ) {
					int image_idx = get_image_idx( sl ) ;
					set_initial_cell_image( i, j, image_idx, sl.get_locked()) ;
					j++ ;
				}
				i ++ ;
			}
		}
		/// <summary>
		/// Main setup, which must run before any member that uses SingleA, rm or label_list. It
		/// stores its arguments and sizes the grid so person n sits in row n + person_offset and
		/// day n in column n + day_offset. It then fills names and day headers, draws cell images,
		/// freezes the headers and reapplies the saved filter.
		/// </summary>
		public void set_datagridview_from_singleA( singleA  SingleA_, singleA NewSingleA_, ResourceManager rm_, 
			ImageList im, List<label_tag_class> label_list_, 
			List<List<ShiftLevel>> input_list, List<List<ShiftLevel>> input_list_shift, Form1 f, int Cell_width, 
			bool phase_mode_ = false ) {
			phase_mode = phase_mode_ ;
			cellwidth = Cell_width ;
			SingleA = SingleA_ ;
			NewSingleA = NewSingleA_ ;
			rm = rm_ ;
			form1 = f ;
			label_list = label_list_ ;
			
			gridControl1.Rows.HeaderCount = person_offset-1 ;
			int ppersons = input_list.Count ;
			int pdays = 0 ;
			if ( input_list.Count > 0 ) {
				pdays = input_list[0].Count ;
			}
			// RowCount and ColCount are last indexes. Example: 10 people and 31 days give RowCount
			// 12 and ColCount 32, so data rows are 3-12 and data columns are 2-32.
			gridControl1.RowCount = ppersons + person_offset - 1 ;
			gridControl1.ColCount = pdays + day_offset - 1 ;
			members.Clear();       
			// Stores references to the caller's inner lists, so later changes to those lists show
			// up in members.
			foreach( List<ShiftLevel>  dd in   input_list ) {
				List<ShiftLevel>   vv_j = new List<ShiftLevel>();    
				vv_j = dd ; 
				members.Add( vv_j ) ;
			}
			members_shift.Clear();       
			foreach( List<ShiftLevel>  dd in   input_list_shift ) {
				List<ShiftLevel>   vv_j = new List<ShiftLevel>();    
				vv_j = dd ; 
				members_shift.Add( vv_j ) ;
			}
			// Merges column 0 over the header rows so the staff caption spans them.
			this.gridControl1.Model.CoveredRanges.Add( GridRangeInfo.Cells(0, 0, person_offset-1, 0 ));
			// Number of leading day columns that belong to the previous month.
			int this_set = SingleA.get_previous_month_days() ;
			gridControl1[0,0].Text = rm.GetString( "staffnamename" ) ;
			gridControl1[0,1].Text = rm.GetString( "filter" ) ;
			// Rows 1 and 2 of the filter column are drop-down lists: the first holds the property
			// name, the second the value to filter by.
			gridControl1[1,1].CellType = "ComboBox" ;
			gridControl1[2,1].CellType = "ComboBox" ;
			gridControl1[1,1].ChoiceList = SingleA.get_active_group_collections( rm, true, true ) ;
			gridControl1.ColWidths[0] = col0_width ;
			gridControl1.ColWidths[1] = col1_width ;
			List<staff_property> active_staffs = SingleA.get_staff_properties().get_active_staff_properties() ;
			int rows_=0 ;
			foreach( staff_property s in active_staffs ) {
				gridControl1[person_offset+rows_,0].CellValue = s.def_name ;
				gridControl1.RowHeights[person_offset+rows_] = cellwidth ;
				rows_++ ;
			}
			List<DateTime> days = SingleA.get_alldays_list() ;
			List<DateTime> hday = SingleA.get_holidays_list() ;
			List<DateTime> shday = SingleA.get_sholidays_list() ;
			// Normal mode uses one column per day. Row 0 holds the previous-month and week
			// banners, row 1 the day number, and row 2 the weekday name.
			if ( phase_mode == false ) {
				{
					int cols=0 ;
					if ( this_set >= 1 ) {
						this.gridControl1.Model.CoveredRanges.Add( GridRangeInfo.Cells(0, day_offset, 0, day_offset+this_set-1 ));
						gridControl1[0,day_offset].Text = rm.GetString( "previousmonth" ) ;
					}
					// Each week banner covers seven columns after the previous-month block.
					// Example: 31 days with 3 previous-month days put week 1 in columns 5-11 and
					// week 4 in columns 26-32.
					int remain_weeks = ( pdays / 7 + 1 ) ;
					for ( int ii=1; ii<remain_weeks; ii++ ) {
						if ( pdays > this_set+(ii-1)*7 ) {
							this.gridControl1.Model.CoveredRanges.Add( GridRangeInfo.Cells(0, day_offset+this_set+(ii-1)*7, 0, day_offset+this_set+ii*7-1 ));
							int cc_1 = day_offset + this_set +7*(ii-1) ;
							gridControl1[0,cc_1].Text = rm.GetString( "the" ) + ii.ToString() + rm.GetString( "week" ) ;
						}
					}
					foreach( DateTime dd in days ) {
						int day_of_week = (int)dd.DayOfWeek ;
						string day_name="" ;
						switch( day_of_week ) {
							case 0: day_name = rm.GetString( "String1Sun"); 
								gridControl1[1,day_offset+cols].BackColor = System.Drawing.Color.Orange ;
								gridControl1[2,day_offset+cols].BackColor = System.Drawing.Color.Orange ;
								break ;
							case 1: day_name = rm.GetString( "String1Mon"); break ; 
							case 2: day_name = rm.GetString( "String1Tue"); break ; 
							case 3: day_name = rm.GetString( "String1Wed"); break ; 
							case 4: day_name = rm.GetString( "String1Thu"); break ; 
							case 5: day_name = rm.GetString( "String1Fri"); break ; 
							case 6: day_name = rm.GetString( "String1Sat"); 
								gridControl1[1,day_offset+cols].BackColor = System.Drawing.Color.LightBlue ;
								gridControl1[2,day_offset+cols].BackColor = System.Drawing.Color.LightBlue ;
								break ; 
						}
						// These checks run in order, so a holiday colour replaces the weekend
						// colour and a special-holiday colour replaces both.
						foreach( DateTime d in hday ) {
							if ( dd == d ) {
								gridControl1[1,day_offset+cols].BackColor = System.Drawing.Color.Aqua ;
								gridControl1[2,day_offset+cols].BackColor = System.Drawing.Color.Aqua ;
							}
						}
						foreach( DateTime d in shday ) {
							if ( dd == d ) {
								gridControl1[1,day_offset+cols].BackColor = System.Drawing.Color.Aquamarine ;
								gridControl1[2,day_offset+cols].BackColor = System.Drawing.Color.Aquamarine ;
							}
						}
						gridControl1[1,day_offset+cols].CellValue = dd.Day.ToString() ;
						gridControl1[2,day_offset+cols].CellValue = day_name ;
						gridControl1.ColWidths[day_offset+cols] = cellwidth ;
						cols ++ ;
					}
					this.draw_image( im ) ;
				}
			} else {
				// Phase mode gives each day ph_per_day columns. Row 0 carries "day(weekday)"
				// merged across them, and row 2 carries each phase's colour.
				int all_days = gridControl1.ColCount ;
				pdays = days.Count ;
				int ph_per_day = SingleA.get_shift_phases_per_day() ;
				List<string> pcol = SingleA.get_phase_color_list() ;
				SingleA.get_phase_color_list() ;
				int cols=0 ;
				foreach( DateTime dd in days ) {
					int day_of_week = (int)dd.DayOfWeek ;
					string day_name="" ;
					switch( day_of_week ) {
						case 0: day_name = rm.GetString( "String1Sun"); 
							gridControl1[0,day_offset+cols*ph_per_day].BackColor = System.Drawing.Color.Orange ;
							gridControl1[0,day_offset+cols*ph_per_day].BackColor = System.Drawing.Color.Orange ;
							break ;
						case 1: day_name = rm.GetString( "String1Mon"); break ; 
						case 2: day_name = rm.GetString( "String1Tue"); break ; 
						case 3: day_name = rm.GetString( "String1Wed"); break ; 
						case 4: day_name = rm.GetString( "String1Thu"); break ; 
						case 5: day_name = rm.GetString( "String1Fri"); break ; 
						case 6: day_name = rm.GetString( "String1Sat"); 
							gridControl1[0,day_offset+cols*ph_per_day].BackColor = System.Drawing.Color.LightBlue ;
							break ; 
					}
					foreach( DateTime d in hday ) {
						if ( dd == d ) {
							gridControl1[0,day_offset+cols*ph_per_day].BackColor = System.Drawing.Color.Aqua ;
						}
					}
					foreach( DateTime d in shday ) {
						if ( dd == d ) {
							gridControl1[0,day_offset+cols*ph_per_day].BackColor = System.Drawing.Color.Aquamarine ;
						}
					}
					gridControl1[0,day_offset+cols*ph_per_day].CellValue = dd.Day.ToString() +"("+ day_name + ")" ;
					for ( int i=0; i<ph_per_day; i++ ) {
						gridControl1.ColWidths[day_offset+cols*ph_per_day+i] = cellwidth ;
						gridControl1[2,day_offset+cols*ph_per_day+i].BackColor = System.Drawing.ColorTranslator.FromHtml(pcol[i]) ;
					}
					// Merges row 0 over the day's phase columns. Example: with 3 phases, day 0
					// spans columns 2-4 and day 1 spans columns 5-7.
					this.gridControl1.Model.CoveredRanges.Add( GridRangeInfo.Cells(0, day_offset+cols*ph_per_day, 0, day_offset+(cols+1)*ph_per_day-1 ));
					cols ++ ;
				}
				this.draw_image( im ) ;
				{
					int j = person_offset ;
					j = person_offset ;
					// For each base shift that has no phases, fills every phase column of that day
					// with the shift colour. This runs after draw_image, so the colour sits behind
					// the images.
					foreach( List<ShiftLevel> vv_j in members_shift ) {
						int i=0 ;
						foreach( ShiftLevel s in vv_j ) {
							int col_tmp = day_offset + i*ph_per_day ;
							if ( !SingleA.has_phase( s.shift ) ) {
								string color = SingleA.get_shift_color( s ) ;
								for ( int k=0; k<ph_per_day; k++ ) {
									gridControl1[j,col_tmp].BackColor = System.Drawing.ColorTranslator.FromHtml(color) ;
									col_tmp ++ ;
								}
							}
							i++ ;
						}
						j++ ;
					}
				}
			}
			// Keeps the name and filter columns and the top header rows in view while scrolling.
			gridControl1.Cols.FrozenCount = 1 ;
			gridControl1.Rows.FrozenCount = 2 ;
			this.gridControl1[0,0].HorizontalAlignment = GridHorizontalAlignment.Center ;
			this.gridControl1.BaseStylesMap["Row Header"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center ;
			this.gridControl1.BaseStylesMap["Column Header"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center ;
			this.gridControl1.TableStyle.HorizontalAlignment = GridHorizontalAlignment.Center ;
			this.gridControl1.TableStyle.VerticalAlignment = GridVerticalAlignment.Middle ;
			this.gridControl1.VerticalThumbTrack = true;
			this.gridControl1.HorizontalThumbTrack = true;
			// Restores the filter from the solution object and applies it, which also writes each
			// visible person's property value into column 1.
			gridControl1[1,1].Text = NewSingleA.get_solutions().get_filter_name() ;
			gridControl1[1,1].CellTipText = NewSingleA.get_solutions().get_filter_name() ;
			gridControl1[2,1].Text = NewSingleA.get_solutions().get_filter_option() ;
			gridControl1[2,1].CellTipText = NewSingleA.get_solutions().get_filter_name() ;
			show_filter( NewSingleA.get_solutions().get_filter_name(), 
				NewSingleA.get_solutions().get_filter_option() ) ;
		}
		
		///
		/// Clean up any resources being used.
		/// 
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) {
				components.Dispose() ;
			}
			base.Dispose( disposing ) ;
		}
		


		/// <summary>
		/// Applies an edit to the current cell and to every selected range, skipping header rows
		/// and columns 0-1. With as_is_image false it writes image_idx, so -1 clears. With it true
		/// it keeps each non-empty cell's label and replaces the level with soft_level. Locked
		/// cells are skipped through set_cell_image. undoCellHandler runs first so the owner can
		/// snapshot before the change, and the current cell advances one step at the end.
		/// </summary>
		public void set_cell_data( int image_idx, int soft_level, bool as_is_image=false, bool locked=false ) {
			int col = this.gridControl1.CurrentCell.ColIndex ;
			int row = this.gridControl1.CurrentCell.RowIndex ;
			if ( undoCellHandler != null ) {
				undoCellHandler(  this,  new EventArgs() ) ;
			}
			if ( col > 1 && row > person_offset -1 ) {
				if ( as_is_image == false ) {
					set_cell_image( row, col, image_idx, locked ) ;
				} else {
					if ( this.gridControl1[row,col].ImageIndex >= 0 ) {
						// Example: with 5 labels, index 7 (label 2, level 1) and soft_level 3 give
						// 2 + 15 = 17.
						int ix = this.gridControl1[row,col].ImageIndex % label_list.Count ;
						ix += soft_level*label_list.Count ;
						set_cell_image( row, col, ix, locked ) ;
					}
				}
			}
			foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges )
			{
				for( int i=info.Top;i<=info.Bottom;i++)
				{
					if ( i > person_offset -1 ) {
						for( int j=info.Left;j<=info.Right;j++)
						{
							if ( j > 1 ) {
								if ( as_is_image == false ) {
									set_cell_image( i, j, image_idx, locked ) ;
								} else {
									if ( this.gridControl1[i,j].ImageIndex >= 0 ) {
										int ix = this.gridControl1[i,j].ImageIndex % label_list.Count ;
										ix += soft_level*label_list.Count ;
										set_cell_image( i, j, ix, locked ) ;
									}
								}
							}
						}
					}
				}
			}
			this.inc_current_column_index( this.gridControl1.CurrentCell ) ;
		}
		/// <summary>
		/// Moves one column right. From the last column it moves to the first day column of the
		/// next row, but only while RowIndex is below RowCount - 1.
		/// </summary>
		private void inc_current_column_index( Syncfusion.Windows.Forms.Grid.GridCurrentCell  c ) {
			if ( c == null ) {
				return ;
			}
			if ( c.ColIndex >= this.gridControl1.ColCount ) {
				if ( c.RowIndex < this.gridControl1.RowCount-1 ) {
					c.MoveTo( c.RowIndex+1,day_offset) ;
				}
			} else {
				c.MoveRight() ;
			}
		}
		/// <summary>
		/// Snapshots every data cell with its ShiftLevel, lock and background colour, plus the
		/// scroll position. The true flag marks a whole-grid snapshot.
		/// </summary>
		public scheduling_input.undo_class cell_to_stack_all( ) {
			List<scheduling_input.ShiftLevelPos> lsp ;
			lsp = new List<scheduling_input.ShiftLevelPos>() ;
			for( int p = person_offset; p < this.gridControl1.RowCount + 1 ; p ++ ) {
				for ( int d = day_offset ; d < this.gridControl1.ColCount + 1 ; d ++ ) {
					lsp.Add( new scheduling_input.ShiftLevelPos( get_shift_level( p, d ),p,d, get_back_color( p, d )) ) ;
				}
			}
			return new scheduling_input.undo_class( lsp,  gridControl1.TopRowIndex, gridControl1.LeftColIndex, true ) ;
		}
		/// <summary>
		/// Snapshots the current cell and each selected data cell. A cell that is both current and
		/// selected appears twice, and stack_to_cell simply writes it twice.
		/// </summary>
		public scheduling_input.undo_class cell_to_stack( ) {
			int col = this.gridControl1.CurrentCell.ColIndex ;
			int row = this.gridControl1.CurrentCell.RowIndex ;
			List<scheduling_input.ShiftLevelPos> lsp ;
			lsp = new List<scheduling_input.ShiftLevelPos>() ;
			if ( col > 1 && row > person_offset -1 ) {
				lsp.Add( new scheduling_input.ShiftLevelPos( get_shift_level( row, col ),row,col, get_back_color( row, col )) ) ;
			}
			foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges ) {
				for( int i=info.Top;i<=info.Bottom;i++ ) {
					if ( i > person_offset -1 ) {
						for( int j=info.Left;j<=info.Right;j++) {
							if ( j > 1 ) {
								lsp.Add( new scheduling_input.ShiftLevelPos( get_shift_level( i, j ),i,j, get_back_color( i, j ))) ;
							}
						}
					}
				}
			}

			return new scheduling_input.undo_class( lsp,  gridControl1.TopRowIndex, gridControl1.LeftColIndex, false ) ;
		}
		/// <summary>
		/// Snapshots the present state of exactly the cells listed in uc, so that a restore can be
		/// paired with a snapshot that reverts it.
		/// </summary>
		public scheduling_input.undo_class cell_to_stack( scheduling_input.undo_class uc ) {
			List<scheduling_input.ShiftLevelPos> lsp ;
			lsp = new List<scheduling_input.ShiftLevelPos>() ;
			foreach( scheduling_input.ShiftLevelPos ssp in uc.lists ) {
				int row = ssp.i ;
				int col = ssp.j ;
				lsp.Add( new scheduling_input.ShiftLevelPos( get_shift_level( row, col ), row, col, get_back_color( row, col ))) ;
			}
			return new scheduling_input.undo_class( lsp,  gridControl1.TopRowIndex, gridControl1.LeftColIndex, false ) ;
		}
		/// <summary>
		/// Restores the scroll position first. It then forces each saved cell back, including its
		/// lock mark and colour, regardless of current locks.
		/// </summary>
		public void stack_to_cell( scheduling_input.undo_class uc ) {
			this.gridControl1.TopRowIndex = uc.top_row ;
			this.gridControl1.LeftColIndex = uc.left_col ;
			foreach( scheduling_input.ShiftLevelPos ssp in uc.lists ) {
				int row = ssp.i ;
				int col = ssp.j ;
				ShiftLevel sl = ssp.SL ;
				set_cell_image_forced( row, col, get_image_idx( sl ), sl.get_locked(), ssp.C ) ;
			}
		}
		/// <summary>
		/// After the current cell is drawn, overlays it with the grid's alpha-blend selection
		/// colour.
		/// </summary>
		private void gridControl1_CellDrawn(object sender, Syncfusion.Windows.Forms.Grid.GridDrawCellEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.GridCurrentCell celrenderer = this.gridControl1.CurrentCell;
			if(e.RowIndex==celrenderer.RowIndex &&  e.ColIndex ==celrenderer.ColIndex)
			{
				// Get the alpha blended color to be used based on gridControl1.AlphaBlendSelectionColor
				SolidBrush drawbrush = new SolidBrush(gridControl1.AlphaBlendSelectionColor);
				e.Graphics.FillRectangle(drawbrush,e.Bounds);
				drawbrush.Dispose();
			}
		}

		/// <summary>
		/// After the property drop-down at (1,1) opens, rebuilds the value list at (2,1) for the
		/// property it shows.
		/// </summary>
		private void gridControl1_CurrentCellShowedDropDown(object sender, EventArgs e)
		{
			GridControlBase gc = sender as GridControlBase;
			if ( gc != null )
			{
				GridCurrentCell current = gc.CurrentCell;
				if( current.ColIndex == 1 )
				{
					if( current.RowIndex == 1 )
					{
						object value = current.Renderer.GetCellValue() ;
						string group_name = value.ToString() ;
						gridControl1[2,1].ChoiceList = SingleA.get_group_properties().get_members_collections( group_name, true ) ;
						return ;
					}
				}
			}
		}

		/// <summary>
		/// Before the value drop-down at (2,1) opens, rebuilds its list from the property in (1,1)
		/// so the two stay consistent.
		/// </summary>
		private void gridControl1_CurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellShowingDropDownEventArgs e)
		{
			GridControlBase gc = sender as GridControlBase;
			if ( gc != null )
			{
				GridCurrentCell current = gc.CurrentCell;
				if( current.ColIndex == 1 )
				{
					if( current.RowIndex == 2 )
					{
						object value = gridControl1[1,1].CellValue ;
						string group_name = value.ToString() ;
						gridControl1[2,1].ChoiceList = SingleA.get_group_properties().get_members_collections( group_name, true ) ;
					}
				}
			}
		}
		/// <summary>
		/// Users cannot resize columns or rows by dragging. Sizes are set only from cellwidth and
		/// the fixed header widths.
		/// </summary>
		private void gridControl1_ResizingColumns(object sender, Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventArgs e)
		{
			if ( e != null ) {
				e.Cancel = true ;
			}
		}

		private void gridControl1_ResizingRows(object sender, Syncfusion.Windows.Forms.Grid.GridResizingRowsEventArgs e)
		{
			if ( e != null ) {
				e.Cancel = true ;
			}
		}


		public int get_column_width( int i ) {
			return this.gridControl1.ColWidths[i] ;
		}
		public int get_row_height( int i ) {
			return this.gridControl1.RowHeights[i] ;
		}
		/// <summary>
		/// Records the new viewport, then forwards the scroll event with its original arguments.
		/// </summary>
		private void gridControl1_VerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			this.viewTopRowIndex = gridControl1.TopRowIndex ;
			this.viewLeftCollIndex = gridControl1.LeftColIndex ;
			if ( this.verrticalscrollHandler != null ) {
				verrticalscrollHandler(  this,  e ) ;
			}
		}

		private void gridControl1_HorizontalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			this.viewTopRowIndex = gridControl1.TopRowIndex ;
			this.viewLeftCollIndex = gridControl1.LeftColIndex ;
			if ( this.horizontalscrollHandler != null )  {
				this.horizontalscrollHandler(this, e ) ;
			}
		}
		/// <summary>
		/// Estimates how many whole data cells fit on screen after removing header columns 0-1 and
		/// header rows 0-1. Example: a width of 763 less 140 and 120 leaves 503, which gives 12
		/// columns at cellwidth 40.
		/// </summary>
		public void get_view_rows( ref int view_rows, ref int view_columns ) {
			int width = this.gridControl1.Size.Width ;
			int height = this.gridControl1.Size.Height ;
			int max_col = this.gridControl1.ColCount ;
			int max_row = this.gridControl1.RowCount ;
			width -= get_column_width( 0 ) + get_column_width( 1 ) ;
			height -= get_row_height( 0 )  + get_row_height( 1 ) ;
			view_rows = height/ cellwidth ;
			view_columns = width / cellwidth ;
		}

		/// <summary>
		/// Clears the current and selected unlocked cells, then tells the owner the assumptions
		/// changed.
		/// </summary>
		private void clear_selected_portions(object sender, System.EventArgs e) {
			set_cell_data( -1, 0 ) ;
			if ( this.send_assumptionHandler != null ) {
				this.send_assumptionHandler(  this,  new EventArgs() ) ;
			}
		}

		/// <summary>
		/// Keeps the labels of the current and selected cells but resets their level to 0.
		/// </summary>
		private void set_hard_constraint(object sender, System.EventArgs e) {
			set_cell_data( -1,0,true ) ;
			if ( this.send_assumptionHandler != null ) {
				this.send_assumptionHandler(  this,  new EventArgs() ) ;
			}
		}

		/// <summary>
		/// Pops up the lock submenu, then moves it to the mouse position after showing it.
		/// </summary>
		private void set_lock(object sender, System.EventArgs e) {
			ContextMenuStrip m = new ContextMenuStrip();
			m.Items.Add( rm.GetString( "lockselectedportions" ), null, new EventHandler(set_lock_on_selected_portions)) ;
			m.Items.Add( rm.GetString( "unlockselectedportions" ), null, new EventHandler(set_unlock_on_selected_portions)) ;
			m.Items.Add( rm.GetString( "lockall" ), null, new EventHandler(set_lock_all)) ;
			m.Items.Add( rm.GetString( "unlockall" ), null, new EventHandler(set_unlock_all)) ;
			m.Show();
			Point point ;
			point = Control.MousePosition ;
			m.Top = point.Y ;
			m.Left = point.X ;
		}
		/// <summary>
		/// After the whole-grid undo handler runs, clears every unlocked cell in the area covered
		/// by members.
		/// </summary>
		private void clear_all(object sender, System.EventArgs e) {
			if ( undoCellAllHandler != null ) {
				undoCellAllHandler(  this,  new EventArgs() ) ;
			}
			int i=person_offset ;
			foreach( List<ShiftLevel> vv_j in members )
			{
				int j=day_offset ;
				foreach(  ShiftLevel s in vv_j )
				{
					set_cell_image( i, j, -1, false ) ;
					j++ ;
				}
				i++ ;
			}
			if ( this.send_assumptionHandler != null ) {
				this.send_assumptionHandler(  this,  new EventArgs() ) ;
			}
		}
		/// <summary>
		/// Locks only non-empty cells and marks them yellow.
		/// </summary>
		private void set_lock_all(object sender, System.EventArgs e) {
			if ( undoCellAllHandler != null ) {
				undoCellAllHandler(  this,  new EventArgs() ) ;
			}
			int i=person_offset ;
			foreach( List<ShiftLevel> vv_j in members )
			{
				int j=day_offset ;
				foreach(  ShiftLevel s in vv_j )
				{
					if ( this.gridControl1[i,j].ImageIndex >= 0 ) {
						this.gridControl1[i,j].Tag = "locked" ;
						this.gridControl1[i,j].BackColor = System.Drawing.Color.Yellow ;
					}
					j++ ;
				}
				i++ ;
			}
		}
		/// <summary>
		/// Unlocks every cell in the members area and paints it white, whether or not it holds a
		/// shift.
		/// </summary>
		private void set_unlock_all(object sender, System.EventArgs e) {
			if ( undoCellAllHandler != null ) {
				undoCellAllHandler(  this,  new EventArgs() ) ;
			}
			int i=person_offset ;
			foreach( List<ShiftLevel> vv_j in members )
			{
				int j=day_offset ;
				foreach(  ShiftLevel s in vv_j )
				{
					this.gridControl1[i,j].Tag = null ;
					this.gridControl1[i,j].BackColor = System.Drawing.Color.White ;
					j++ ;
				}
				i++ ;
			}
		}
		/// <summary>
		/// Uses the same rule as set_lock_all, limited to the current cell and selected ranges,
		/// with header rows and columns skipped.
		/// </summary>
		private void set_lock_on_selected_portions(object sender, System.EventArgs e) {
			if ( undoCellHandler != null ) {
				undoCellHandler(  this,  new EventArgs() ) ;
			}
			int col = this.gridControl1.CurrentCell.ColIndex ;
			int row = this.gridControl1.CurrentCell.RowIndex ;
			if ( col >= day_offset && row >= person_offset ) {
				if ( this.gridControl1[row,col].ImageIndex >= 0 ) {
					this.gridControl1[row,col].Tag = "locked" ;
					this.gridControl1[row,col].BackColor = System.Drawing.Color.Yellow ;
				}
			}
			foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges )
			{
				for( int i=info.Top;i<=info.Bottom;i++)
				{
					if ( i >= person_offset ) {
						for( int j=info.Left;j<=info.Right;j++) {
							if ( j >= day_offset ) {
								if ( this.gridControl1[i,j].ImageIndex >= 0 ) {
									this.gridControl1[i,j].Tag = "locked" ;
									this.gridControl1[i,j].BackColor = System.Drawing.Color.Yellow ;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Unlocks only non-empty cells within the current cell and the selection, painting them
		/// white.
		/// </summary>
		private void set_unlock_on_selected_portions(object sender, System.EventArgs e) {
			if ( undoCellHandler != null ) {
				undoCellHandler(  this,  new EventArgs() ) ;
			}
			int col = this.gridControl1.CurrentCell.ColIndex ;
			int row = this.gridControl1.CurrentCell.RowIndex ;
			if ( col >= day_offset && row >= person_offset ) {
				if ( this.gridControl1[row,col].ImageIndex >= 0 ) {
					this.gridControl1[row,col].Tag = null ;
					this.gridControl1[row,col].BackColor = System.Drawing.Color.White ;
				}
			}
			foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges )
			{
				for( int i=info.Top;i<=info.Bottom;i++)
				{
					if ( i >= person_offset ) {
						for( int j=info.Left;j<=info.Right;j++) {
							if ( j >= day_offset ) {
								if ( this.gridControl1[i,j].ImageIndex >= 0 ) {
									this.gridControl1[i,j].Tag = null ;
									this.gridControl1[i,j].BackColor = System.Drawing.Color.White ;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Offers levels 1-7. Each item's text is the localized word followed by the number.
		/// </summary>
		private void set_soft_constraint(object sender, System.EventArgs e) {
			ContextMenuStrip m = new ContextMenuStrip();
			for ( int i=1; i<=7; i++ ) {
				string l = rm.GetString( "level" ) + i.ToString() ;
				m.Items.Add( l, null, new EventHandler(make_soft_constraint_level)) ;
			}
			m.Show();
			Point point ;
			point = Control.MousePosition ;
			m.Top = point.Y ;
			m.Left = point.X ;
		}
		private void make_soft_constraint_level(object sender, System.EventArgs e) {
			// The level comes from the digits left after every other character is stripped.
			// Example: "Level3" gives 3.
			int level = System.Convert.ToInt32( Regex.Replace( ((ToolStripDropDownItem)sender).Text, @"[^\d]", "")) ;
			set_cell_data( -1, level,true ) ;
		}
		
		private void compare(object sender, System.EventArgs e) {
			if ( this.compareHandler != null ) {
				compareHandler(  this,  new EventArgs() ) ;
			}
		}
		/// <summary>
		/// Picks a random day index from property_days and returns its grid column (index + 2, the
		/// day offset; in phase mode the day's first phase column) when that cell is empty. After
		/// 1000 tries it gives up and returns -1, so a person whose matching days are all filled
		/// gets no more entries.
		/// </summary>
		private int get_non_active_day( int p, SortedSet<int> property_days, Random rnd) {
			int pdays = property_days.Count ;
			int ph_per_day = phase_mode ? SingleA.get_shift_phases_per_day() : 1 ;
			int count=0 ;
			while( count++ < 1000 ) {
				int ix = rnd.Next( pdays ) ;
				int ii=0 ;
				int nnew=0 ;
				// A SortedSet has no indexer, so the ix-th element is found by walking it. With an
				// empty set, rnd.Next(0) returns 0 and nnew stays 0.
				foreach( int n in property_days ) {
					if ( ii == ix ) {
						nnew = n ;
					}
					ii++ ;
				}
				if ( gridControl1[p,nnew*ph_per_day+2].ImageIndex < 0 ) {
					return nnew*ph_per_day + 2 ;
				}
			}
			return -1 ;
		}
		/// <summary>
		/// Fills random empty days for every active person allowed to work the shift, or the task
		/// in phase mode. Each person gets up to num cells on days with the given property,
		/// stopping early when get_non_active_day returns -1. The whole grid is offered to undo
		/// first, and the assumptions are announced afterwards.
		/// </summary>
		private void gen_random(string shift, int num, string day_property) {
			SingleA.get_alldays_list() ;
			List<string> persons = SingleA.get_active_persons_list();
			SortedSet<int> property_days = SingleA.get_property_days( day_property ) ;
			// Grid row of the first person. np advances once per person, including skipped ones,
			// so rows stay aligned with the persons list.
			int np = 3 ;
			if ( this.undoCellAllHandler != null ) {
				this.undoCellAllHandler(  this,  new EventArgs() ) ;
			}
			Random rnd = new Random();
			foreach( string p in persons ) {
				int pix = SingleA.get_staff_properties().get_persons_no( p, true ) ;
				// Persons not found in the staff properties (pix < 0) are filled without the
				// eligibility check.
				if ( pix >= 0 ) {
					if ( this.phase_mode == false ) {
						if ( !SingleA.get_staff_properties().members[pix].shifts.Contains( shift ) ) {
							np ++ ;
							continue ;
						}
					} else {
						if ( !SingleA.get_staff_properties().members[pix].tasks.Contains( shift ) ) {
							np ++ ;
							continue ;
						}
					}
				}
				for( int i=0; i<num; i++ ) {
					int dd = get_non_active_day( np, property_days, rnd ) ;
					if ( dd < 0 ) {
						break ;
					}
					gridControl1[np,dd].ImageIndex = this.get_image_idx( new ShiftLevel( shift ) ) ;
				}
				np++ ;
			}
			if ( this.send_assumptionHandler != null ) {
				this.send_assumptionHandler(  this,  new EventArgs() ) ;
			}
		}
		/// <summary>
		/// Last step of the random-fill menus. The item text is "shift count" and the Tag holds the
		/// day property. Example: "N 3" places three N cells per eligible person.
		/// </summary>
		private void add_initial_assign3(object sender, System.EventArgs e) {
			ToolStripMenuItem n = (ToolStripMenuItem)sender ;
			string[] s = n.Text.Split( ' ' ) ;
			string shift = s[0]; 
			int num = Int32.Parse( s[1] ) ;
			string day_property = n.Tag.ToString() ;
			this.gen_random( shift, num, day_property ) ;
		}
		/// <summary>
		/// Second step: offers counts 1-5 for the chosen shift, carrying the day property forward
		/// in each item's Tag.
		/// </summary>
		private void add_initial_assign2(object sender, System.EventArgs e) {
			ToolStripMenuItem n = (ToolStripMenuItem)sender ;
			string s = n.Text ;
			string property = n.Tag.ToString() ;
			ContextMenuStrip m = new ContextMenuStrip();

			for ( int ii=1; ii<=5; ii++ ) {
				ToolStripMenuItem n1 = new ToolStripMenuItem() ;
				n1.Text = s + " " + ii.ToString() ;
				n1.Tag = property ;
				n1.Click += new EventHandler(add_initial_assign3);
				m.Items.Add( n1 ) ;
			}
			m.Show();
			Point point ;
			point = Control.MousePosition ;
			m.Top = point.Y ;
			m.Left = point.X ;

		}
		/// <summary>
		/// First step after the day group is picked: lists shifts, or tasks in phase mode, and tags
		/// each item with the chosen group name.
		/// </summary>
		private void add_initial_assign(object sender, System.EventArgs e) {
			string s = ((ToolStripDropDownItem)sender).Text ;
			StringCollection sc  = SingleA.get_primitive_shift_collections(false);
			if ( phase_mode ) {
				sc = SingleA.get_primitive_task_collections(false) ;
			}
			ContextMenuStrip m = new ContextMenuStrip();

			foreach( string ss in sc ) {
				ToolStripMenuItem n = new ToolStripMenuItem() ;
				n.Text = ss ;
				n.Tag = s ;
				n.Click += new EventHandler(add_initial_assign2);
				m.Items.Add( n ) ;
			}
			m.Show();
			Point point ;
			point = Control.MousePosition ;
			m.Top = point.Y ;
			m.Left = point.X ;
		}

		/// <summary>
		/// Entry point of the random-fill menus. It offers at most four day groups that are marked
		/// for use.
		/// </summary>
		private void gen_random(object sender, System.EventArgs e) {

			ContextMenuStrip m = new ContextMenuStrip();
			List<string>	daysname = new List<string>() ;
			for ( int i=0; i<SingleA.get_date_aggregates().members.Count; i++ ) {
				if ( SingleA.get_date_aggregates().members[i].use ) {
					daysname.Add( SingleA.get_date_aggregates().members[i].def_name ) ;
				}
				if ( daysname.Count >= 4 ) {
					break ;
				}
			}
			for( int ii=0; ii<daysname.Count; ii++ ) {
				m.Items.Add( daysname[ii], null, new EventHandler(add_initial_assign));
			}
			m.Show();
			Point point ;
			point = Control.MousePosition ;
			m.Top = point.Y ;
			m.Left = point.X ;
		}
		/// <summary>
		/// Makes one single-cell undo entry per selected data cell that holds a level-0 label whose
		/// shift is not flagged as non-auto. Each entry blanks its cell and uses the cell's own row
		/// and column as the scroll position, so replaying it scrolls to that cell.
		/// </summary>
		public List<scheduling_input.undo_class> get_undo_list_by_selected_portions_auto() {
			List<scheduling_input.undo_class> uc = new List<scheduling_input.undo_class>() ;
			foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges )
			{
				for( int i=info.Top;i<=info.Bottom;i++)
				{
					if ( i >= person_offset ) {
						for( int j=info.Left;j<=info.Right;j++) {
							if ( j >= day_offset ) {
								if ( this.gridControl1[i,j].ImageIndex >= 0 && this.gridControl1[i,j].ImageIndex < label_list.Count ) {
									int label_ix = this.gridControl1[i,j].ImageIndex  ;
									string shift = label_list[label_ix].shift_name ;
									if ( !SingleA.get_shift_objects().is_non_auto_schedule( shift ) ) {
										List<scheduling_input.ShiftLevelPos> lsp = new List<scheduling_input.ShiftLevelPos>() ;
										lsp.Add( new scheduling_input.ShiftLevelPos( new ShiftLevel( "" ), i,j)) ;
										uc.Add( new scheduling_input.undo_class( lsp, i, j, false )) ;
									}
								}
							}
						}
					}
				}
			}
			return uc ;
		}
		/// <summary>
		/// Same as the auto variant, but covers every selected level-0 cell regardless of its
		/// shift.
		/// </summary>
		public List<scheduling_input.undo_class> get_undo_list_by_selected_portions() {
			List<scheduling_input.undo_class> uc = new List<scheduling_input.undo_class>() ;
			foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges )
			{
				for( int i=info.Top;i<=info.Bottom;i++)
				{
					if ( i >= person_offset ) {
						for( int j=info.Left;j<=info.Right;j++) {
							if ( j >= day_offset ) {
								if ( this.gridControl1[i,j].ImageIndex >= 0 && this.gridControl1[i,j].ImageIndex < label_list.Count ) {
										List<scheduling_input.ShiftLevelPos> lsp = new List<scheduling_input.ShiftLevelPos>() ;
										lsp.Add( new scheduling_input.ShiftLevelPos( new ShiftLevel( "" ), i,j)) ;
										uc.Add( new scheduling_input.undo_class( lsp, i, j, false )) ;
								}
							}
						}
					}
				}
			}
			return uc ;
		}
		/// <summary>
		/// Same entry form, built for every data cell in the grid that holds a level-0 label.
		/// </summary>
		public List<scheduling_input.undo_class> get_undo_list_by_all_cells() {
			List<scheduling_input.undo_class> uc = new List<scheduling_input.undo_class>() ;
			for( int p = person_offset; p < this.gridControl1.RowCount + 1 ; p ++ ) {
				int dd=0 ;
				for ( int d = day_offset ; d < this.gridControl1.ColCount + 1 ; d ++ ) {
					if ( gridControl1[p,d].ImageIndex >= 0 && gridControl1[p,d].ImageIndex < label_list.Count ) {
							List<scheduling_input.ShiftLevelPos> lsp = new List<scheduling_input.ShiftLevelPos>() ;
							lsp.Add( new scheduling_input.ShiftLevelPos( new ShiftLevel( "" ), p,d)) ;
							uc.Add( new scheduling_input.undo_class( lsp, p, d, false)) ;
					}
					dd ++ ;
				}
			}
			return uc ;
		}
		/// <summary>
		/// Each of these three menu handlers only forwards to the matching owner handler.
		/// </summary>
		private void undo_by_each_staff_and_day(object sender, System.EventArgs e) {
			if ( this.undoStackByCellHandler != null ) {
				this.undoStackByCellHandler(  this,  new EventArgs() ) ;
			}
		}
		private void undo_by_selected_portions(object sender, System.EventArgs e) {
			if ( this.undoStackBySelectedHandler != null ) {
				this.undoStackBySelectedHandler(  this,  new EventArgs() ) ;
			}
		}
		private void undo_by_selected_portions_auto(object sender, System.EventArgs e) {
			if ( this.undoStackBySelectedAutoHandler != null ) {
				this.undoStackBySelectedAutoHandler(  this,  new EventArgs() ) ;
			}
		}
		/// <summary>
		/// Offers the three undo-stack modes: per cell, per selection, and per selection limited to
		/// auto-scheduled shifts.
		/// </summary>
		private void gen_undo_stack(object sender, System.EventArgs e) {

			ContextMenuStrip m = new ContextMenuStrip();
			m.Items.Add(rm.GetString( "undo_by_each_staff_and_day" ), null, new EventHandler(undo_by_each_staff_and_day));
			m.Items.Add(rm.GetString( "selected_portions" ), null, new EventHandler(undo_by_selected_portions));
			m.Items.Add(rm.GetString( "selected_portions_auto_shift" ), null, new EventHandler(undo_by_selected_portions_auto));

			m.Show();
			Point point ;
			point = Control.MousePosition ;
			m.Top = point.Y ;
			m.Left = point.X ;
		}

		/// <summary>
		/// Computes the bounding box of the current cell and all selected ranges. Example: current
		/// cell (3,2) with a selection of rows 3-5 and columns 2-4 gives 3 lines, 3 columns and
		/// row_min 3.
		/// </summary>
		public void get_selected_lines_columns( ref int lines, ref int columns, ref int row_min ) {
			row_min = int.MaxValue ;
			int row_max = -1 ;
			int col_min = int.MaxValue ;
			int col_max = -1 ;
			int col = gridControl1.CurrentCell.ColIndex ;
			int row = gridControl1.CurrentCell.RowIndex ;
			col_min = col ;
			col_max = col ;
			row_min = row ;
			row_max = row ;
			foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges )
			{
				for( int i=info.Top;i<=info.Bottom;i++)
				{
					for( int j=info.Left;j<=info.Right;j++)
					{
						if ( j < col_min ) {
							col_min = j ;
						}
						if ( j > col_max ) {
							col_max = j ;
						}
					}
					if ( i < row_min ) {
						row_min = i ;
					}
					if ( i > row_max ) {
						row_max = i ;
					}
				}
			}
			
			lines = row_max - row_min + 1 ;
			columns = col_max - col_min + 1 ;
		}
		/// <summary>
		/// With as_label, returns the cell's label text regardless of level; otherwise returns the
		/// ShiftLevel's own copy form. An empty label list gives "".
		/// </summary>
		private string get_copy_string( int idy, int idx, bool as_label ) {
			if ( label_list.Count == 0 ) {
				return "" ;
			}
			if ( as_label ) {
				if ( this.gridControl1[idy,idx].ImageIndex < 0 ) {
					return "" ;
				}
				int label_ix = this.gridControl1[idy,idx].ImageIndex % label_list.Count ;
				return label_list[label_ix].label ;
			} else {
				return get_shift_level( idy, idx ).get_copy_string();
			}
		}
		/// <summary>
		/// Collects the current cell and the selected cells (rows and columns from 1) into a map
		/// sorted by row and then column. It then writes the values tab-separated, ending a line
		/// after each group of columns values. Example: a 2-by-3 selection yields
		/// "a\tb\tc\nd\te\tf\n".
		/// </summary>
		private void copy( bool as_text ) {
			int lines=0 ;
			int columns=0 ;
			int row_min=Int32.MaxValue ;
			get_selected_lines_columns( ref lines, ref columns, ref row_min ) ;
			int lines_out=0 ;
			int columns_out=0 ;
			SortedDictionary<int,SortedDictionary<int,string>> a = new SortedDictionary<int,SortedDictionary<int,string>>() ;
			int current_col = gridControl1.CurrentCell.ColIndex ;
			int current_row = gridControl1.CurrentCell.RowIndex ;
			// The current cell is entered first, so it is copied even when nothing is selected.
			a[current_row] = new SortedDictionary<int,string>() ;
			a[current_row][current_col] = get_copy_string( current_row, current_col, as_text ) ;
			foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges )
			{
				for( int row=info.Top;row<=info.Bottom;row++)
				{
					if ( row >= 1 ) 
					{
						for( int j=info.Left;j<=info.Right;j++)
						{
							if ( j >= 1  )
							{
								if ( !a.ContainsKey( row ) ) {
									a[row] = new SortedDictionary<int,string>() ;
								}
								columns_out ++ ;
								if ( columns_out == columns) {
									a[row][j] = get_copy_string( row, j, as_text ) ;
									lines_out ++ ;
									columns_out = 0 ;
								} else {
									a[row][j] = get_copy_string( row, j, as_text ) ;
								}
							}
						}
					}
				}
			}

			string all_copy_string="" ;
			foreach( SortedDictionary<int,string> i in a.Values ) {
				int count=0 ;
				foreach( string j in i.Values ) {
					all_copy_string += j ;
					count ++ ;
					if ( count == columns ) {
						all_copy_string += "\n" ;
						count = 0 ;
					} else {
						all_copy_string += "\t" ;
					}
				}
			}
			Clipboard.SetDataObject( all_copy_string ) ; 
			
		}
		private void CopyasLabel(object sender, System.EventArgs e) {
			copy( true ) ;
		}
		private void Copy(object sender, System.EventArgs e) {
			copy( false ) ;
		}

		/// <summary>
		/// Pastes clipboard text after offering the whole grid to undo. A single value (one column,
		/// and either one line or one line plus an empty one) is written to the current cell and
		/// every selected cell. Otherwise the text is pasted as a block whose top-left is the
		/// selection's first row and the current column, cut off at the grid edges and at the first
		/// empty line. Locked cells keep their content.
		/// </summary>
		private void Paste(object sender, System.EventArgs e) {
			if ( undoCellAllHandler != null ) {
				undoCellAllHandler(  this,  new EventArgs() ) ;
			}
			string[] text_lines = Clipboard.GetText().Split( '\n') ;
			int row = gridControl1.CurrentCell.RowIndex ;
			int col = gridControl1.CurrentCell.ColIndex ;
			int lines=0 ;
			int columns=0 ;
			int row_min=Int32.MaxValue ;
			get_selected_lines_columns( ref lines, ref columns, ref row_min ) ;
			row = row_min ;
			int x_max=0 ;
			int y = 0 ;
			string to_pass="" ;
			// Measures the clipboard text: x_max is the widest line's field count, y the line
			// count, and to_pass the last non-empty field.
			foreach( string line in text_lines ) {
				string[] st = line.Split( '\t' );
				int x=0 ;
				foreach( string j in st ) {
					if ( j != "" ) {
						to_pass = j ;
					}
					x ++ ;
					if ( x > x_max ) {
						x_max = x ;
					}
				}
				y ++ ;
			}
			if ( x_max == 1 ) {
				// Example: "D\n" splits into "D" and "", so x_max is 1, y is 2, and "D" is written
				// to every target cell.
				if ( y == 1 || ( y ==2 && text_lines[1] =="" && to_pass != "" ) ) {
					
					int col1 = gridControl1.CurrentCell.ColIndex ;
					int row1 = gridControl1.CurrentCell.RowIndex ;
					if ( col1 >= 1 && row1 >= 1 ) {
						set_cell_image( row1, col1, to_pass.RemoveWhitespace() ) ;
					}
					foreach( GridRangeInfo info in this.gridControl1.Model.SelectedRanges )
					{
						for( int row2=info.Top;row2<=info.Bottom;row2++)
						{
							if ( row2 >= 1 ) 
							{
								for( int col2=info.Left;col2<=info.Right;col2++)
								{
									if ( col2 >= 1  )
									{
										set_cell_image( row2, col2, to_pass.RemoveWhitespace() ) ;
									}
								}
							}
						}
					}
					if ( send_assumptionHandler != null ) {
						send_assumptionHandler(  this,  new EventArgs() ) ;
					}
					return ;
				}
			}
			if ( row_min < 1 ) return ;
			if ( col < 1 ) col = 1 ;
			if ( col > this.gridControl1.ColCount  ) return ;
			row = row_min ;
			foreach( string line in text_lines ) {
				if ( row > this.gridControl1.RowCount  ) break ;
				if ( line.Length <= 0 ) break ;
				string[] s = line.Split( '\t' );
				for( int i=0; i<s.GetLength( 0 ); i++ ) {
					if ( col+i > this.gridControl1.ColCount  ) break ;
					set_cell_image( row, col+i, s[i].RemoveWhitespace() ) ;
				}
				row ++ ;
			}
			if ( send_assumptionHandler != null ) {
				send_assumptionHandler(  this,  new EventArgs() ) ;
			}
		}
		/// <summary>
		/// Values up to 31 are taken as day numbers already. Larger values are Excel serial day
		/// counts, and serials above 59 are reduced by one to skip the extra leap day that Excel's
		/// numbering includes early in its range. Only the day of the month is returned.
		/// </summary>
		public int FromExcelSerialDate(int SerialDate)
		{
			System.DateTime dt ;
			if (SerialDate > 31)
				dt = new DateTime(1899, 12, 31).AddDays(
					(SerialDate > 59) ?SerialDate-1 : SerialDate );
			else
				return SerialDate ;
			return dt.Day ;
		}
		/// <summary>
		/// Empty or non-integer text gives 0, which callers treat as no day.
		/// </summary>
		public int FromExcelSerialDate(string s)
		{
			if ( s.Length == 0 ) {
				return 0 ;
			} 
			int k ;
			if ( Int32.TryParse( s, out k ) ) {
				return FromExcelSerialDate( k ) ;
			}
			return 0 ;
		}

		/// <summary>
		/// Removes outer whitespace and every full-width space (U+3000), ASCII space and tab, so
		/// names match however they are spaced.
		/// </summary>
		private string trim( string person_name ) {
			person_name = person_name.Trim() ;
			person_name = person_name.Replace( "\u3000", "");
			person_name = person_name.Replace( " ", "");
			person_name = person_name.Replace( "\t", "");
			return person_name ;
		}
		/// <summary>
		/// Scans the rectangle row by row and returns the range positioned on the first cell whose
		/// trimmed value equals s. Cells whose value cannot be computed are skipped, and null means
		/// not found.
		/// </summary>
		private IMigrantRange find_text( Syncfusion.XlsIO.IWorksheet ws, string s, int row_min, int row_max, int col_min, int col_max  ) {
			IMigrantRange migrantRange = ws.MigrantRange;
			for( int row=row_min; row<= row_max; row++ ) {
				for( int col=col_min; col<= col_max; col++ ) {
					migrantRange.ResetRowColumn( row, col ) ;
					try {
						string ss = migrantRange.CalculatedValue.Trim() ;
						if ( trim( s ) == trim( ss ) ) {
							return migrantRange ;
						}
					} catch ( Exception ) {
					}
				}
			}
			return null ;
		}
		/// <summary>
		/// Scans rows 1 to row_max across the column band for the first cell that yields a positive
		/// day number. It returns that cell with day set, or null with day -1.
		/// </summary>
		private IMigrantRange find_number( Syncfusion.XlsIO.IWorksheet ws, int row_max, int col_min, int col_max, out int day ) {
			IMigrantRange migrantRange = ws.MigrantRange;
			for( int row=1; row<= row_max; row++ ) {
				for( int col=col_min; col<= col_max; col++ ) {
					migrantRange.ResetRowColumn( row, col ) ;
					string str = migrantRange.CalculatedValue.Trim() ;
					int day_ = FromExcelSerialDate( str ) ;
					if ( day_ > 0 ) {
						day = day_ ;
						return migrantRange ;
					}
				}
			}
			day = -1 ;
			return null ;
		}
		
		/// <summary>
		/// Finds the grid row whose text in columns 0-1 or rows 0-2 equals person_name after trim.
		/// 0 means no match.
		/// </summary>
		private int get_grid_line_no( string person_name ) {
			int row_min = 1 ;
			person_name = trim( person_name ) ;
			for( int ii=row_min; ii<= this.gridControl1.RowCount+1; ii++ ) {
				for( int ji=0; ji<= this.gridControl1.ColCount; ji++ ) {
					if ( ji < day_offset || ii < person_offset ) {
						if ( trim( this.gridControl1[ii,ji].Text ) == person_name ) {
							return ii ;
						}
					}
				}
			}
			return 0 ;
		}

		/// <summary>
		/// Turns a day of the month into a grid column. It first counts this month's dates before
		/// the match, starting from the previous-month column count. If the match is the first
		/// date, or there are no dates, it returns last_day_ + day_offset. Otherwise it walks back
		/// one day at a time from StartDate, lowering the index, until the day of the month
		/// matches.
		/// </summary>
		private int get_grid_col_idx( int day ) {
			date_object  dt = SingleA.get_date_objects().get_date_object_by_name( "ThisMonth" ) ;
			int last_day_ = SingleA.get_previous_month_days() ;
			int index_ = last_day_ ;
			foreach( DateTime dd in dt.dates ) {
				if ( dd.Day == day ) {
					break ;
				}
				index_ ++ ;
			}
			int real_index = index_ ;
			if ( real_index <= last_day_ ) {
				return real_index + day_offset ;
			}
			DateTime dt1 = SingleA.get_date_objects().get_datetime( "StartDate" ) ;
			index_ = last_day_ ;
			while( true ) {
				if ( dt1.Day == day ) {
					return index_ + day_offset ;
				}
				dt1 = dt1.AddDays( - 1 ) ;
				index_ -- ;
			}
		}
		/// <summary>
		/// Writes the grid into a pre-formatted sheet, with options in sub_types matched against
		/// localized keys. It finds the staff caption within rows and columns 1-10, then the first
		/// day number above and to the right of it, and maps that day to a grid column. Each sheet
		/// row below the caption whose name matches a grid row is written cell by cell until
		/// write_grid_data stops. The scan ends after more than ten blank name cells, and a second
		/// pass fills extra header columns from grid1.
		/// </summary>
		public void format_output_to_excel( singleA SingleAA, Syncfusion.XlsIO.IWorksheet ws, List<string2> sub_types, bool phase_mode, GridControl grid1 ) {
			ws.EnableSheetCalculations();
			
			ws.CalcEngine.MaximumRecursiveCalls = 1000 ;
			ws.CalcEngine.RethrowLibraryComputationExceptions = true ;
			ws.CalcEngine.AllowShortCircuitIFs = true ;
			ws.CalcEngine.UseFormulaValues = true ;
			ws.CalcEngine.CalculatingSuspended = true ;
			string output_str = rm.GetString( "staffname" ) ;
			bool monochrome_color = false ;
			List<string> for_blanks = new List<string>() ;
			List<string> row_constraints = new List<string>() ;
			bool mark_scheduled_input = false ;
			foreach( string2 s in sub_types ) {
				if ( s.first ==  rm.GetString( "MONOCHROME" ) ) {
					monochrome_color = true ;
				}
				if ( s.first ==  rm.GetString( "BRANKED_LABEL" ) ) {
					for_blanks.Add( s.second ) ;
				}
				if ( s.first ==  rm.GetString( "MARK_SCHEDULED_INPUT" ) ) {
					mark_scheduled_input = true ;
				}
				if ( s.first == rm.GetString( "staffname" ) ) {
					output_str = s.second ;
				}
				if ( s.first == rm.GetString( "rowconstraint" ) ) {
					row_constraints.Add( s.second ) ;
				}
			}
			// A sheet without the caption text cannot be mapped, so it raises an exception here
			// rather than writing anything.
			IMigrantRange found_name = find_text( ws, output_str, 1, 10, 1, 10 ) ;
			if ( found_name == null ) {
				throw new Exception( "can not find " + output_str + " in " + ws.Name ) ;
			}
			int row_start = found_name.Row+1 ;
			int col_start = found_name.Column ;
			int real_day ;
			// Day numbers are searched in the rows above the caption, across the ten columns to
			// its right.
			IMigrantRange found_number = find_number( ws, found_name.Row-1, found_name.Column+1, found_name.Column+10, out real_day ) ;
			if ( found_number == null ) {
				throw new Exception( "can not find Date number in " + ws.Name ) ;
			}
			int col_start_1 = get_grid_col_idx( real_day ) ;
			int number_col = found_number.Column ;

			SingleAA.get_active_staffs() ;
			SingleAA.get_active_days() ;
			int blank_rows = 0 ;
			int col_end = 0 ;
			int row_end = 0 ;
			int row = row_start ;
			while( true ) {
				IMigrantRange migrantRange = ws.MigrantRange;
				migrantRange.ResetRowColumn( row, col_start  ) ;
				string person_name = migrantRange.CalculatedValue.Trim() ;
				if ( person_name.Length == 0 ) {
					blank_rows ++ ;
					if ( blank_rows > 10 ) {
						row_end = row ;
						break ;
					}
				} else {
					int line_no = get_grid_line_no( person_name ) ;
					if ( line_no != 0 ) {
						for( int col=number_col; true; col++ ) {
							// Sheet columns map one-to-one onto grid columns from the day found.
							// Example: if day numbers start in sheet column 3 at grid column 5,
							// then sheet column 7 writes grid column 9.
							if ( !write_grid_data( SingleAA, ws, for_blanks, monochrome_color, mark_scheduled_input, row, col, line_no, col_start_1 + col - number_col ) ) {
								col_end = col ;
								break ;
							}
						}
					}
				}
				row ++ ;
			}
			// Scans the header cells to the right of the last written column. Each one whose text
			// equals row 1 of a grid1 column receives that column's values for every matched
			// person. The scan stops once ten blank header cells have been counted.
			int blank_cols = 0 ;
			for( int col_1=col_end; true; col_1++ ) {
				IMigrantRange migrantRange = ws.MigrantRange;
				migrantRange.ResetRowColumn(  row_start-1, col_1 ) ;
				string res = migrantRange.CalculatedValue.Trim() ;
				if ( res.Length == 0 ) {
					blank_cols ++ ;
				} else {
					for ( int grid_col = 0; grid_col < grid1.ColCount; grid_col ++ ) {
						if ( grid1[1,grid_col].Text.Trim() == res ) {
							for ( int parse_person = row_start; parse_person < row_end; parse_person ++ ) {
								migrantRange = ws.MigrantRange;
								migrantRange.ResetRowColumn(  parse_person, col_start  ) ;
								string person_name = migrantRange.CalculatedValue.Trim() ;
								int line_no = get_grid_line_no( person_name ) ;
								if ( line_no > 1 ) {
									migrantRange.ResetRowColumn(  parse_person, col_1  ) ;
									migrantRange.Value = grid1[line_no,grid_col].Text ;
								}
							}
						}
					}
				}
				if ( blank_cols >= 10 ) {
					break ;
				}
			}
		}
		/// <summary>
		/// Writes one sheet cell for grid cell (grid_row, grid_col). It returns false past the last
		/// grid column or past the last day of the two months, which ends the row, and returns true
		/// without writing left of the day columns. Text and colour come from the solution in phase
		/// mode, and otherwise from the cell's label and ShiftLevel. Hard input turns red when
		/// marking is on, and labels listed in for_blanks are written as empty.
		/// </summary>
		private bool write_grid_data( singleA SingleAA, Syncfusion.XlsIO.IWorksheet ws, List<string> for_blanks, bool monochrome_color, 
		                             bool mark_scheduled_input, int p, int d, int grid_row, int grid_col ) {
			if ( grid_col > this.gridControl1.ColCount ) {
				return false ;
			}
			if ( grid_col - day_offset < 0 ) {
				return true ;
			}
			int last_month = SingleAA.get_previous_month_days() ;
			int this_month = SingleAA.get_this_month_days() ;
			if ( grid_col - day_offset >= this_month + last_month ) {
				return false ;
			}
			bool hard = SingleAA.get_schedules().is_hard_input( grid_row - person_offset, grid_col - day_offset ) ;
			string str="" ;
			string str1="" ;
			if ( phase_mode ) {
				ShiftLevel sl = SingleAA.get_solutions().get_shift( 0, grid_row - person_offset, grid_col - day_offset ) ;
				str1 =  SingleAA.get_shift_color( sl ) ;
				str = SingleAA.get_label( sl ) ;
				
			} else {
				str =  get_copy_string( grid_row, grid_col, true ) ;
				ShiftLevel sl = get_shift_level( grid_row, grid_col ) ;
				str1 =  SingleAA.get_shift_color( sl ) ;
			}
			IMigrantRange migrantRange = ws.MigrantRange;
			migrantRange.ResetRowColumn(  p,  d ) ;
			if ( monochrome_color ) {
				migrantRange.CellStyle.Color = System.Drawing.Color.Transparent ;
				if ( hard == true && mark_scheduled_input == true ) {
					migrantRange.CellStyle.Font.Color = ExcelKnownColors.Red;
				} else {
					migrantRange.CellStyle.Font.Color = ExcelKnownColors.Black;
				}
				
			} else {
				migrantRange.CellStyle.Color = System.Drawing.ColorTranslator.FromHtml( str1 ) ;
				if ( hard == true && mark_scheduled_input == true ) {
					migrantRange.CellStyle.Font.Color = ExcelKnownColors.Red ;
				} else {
					migrantRange.CellStyle.Font.Color = ExcelKnownColors.Black ;
				}
			}
			migrantRange.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
			migrantRange.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
			
			bool found_blank=false ;
			foreach( string tt in for_blanks ) {
				if ( str == tt ) {
					found_blank = true ;
				}
			}
			if ( found_blank ) {
				migrantRange.Value = "" ;
			} else {
				migrantRange.Value = str ;
			}
			return true ;
		}
		/// <summary>
		/// Copies the grid into ws, writing grid cell (r, c) to sheet cell (r+1, c+1) because XlsIO
		/// is 1-based. Header rows 0-2 and columns 0-1 keep their text and background. Data cells
		/// get their label and the shift colour, or in phase mode the task colour, or the grid
		/// background when the cell is empty. Panes freeze at C4 to match the three header rows and
		/// two header columns, and an auto-filter covers column B.
		/// </summary>
		public void output_to_excel( Syncfusion.XlsIO.IWorksheet ws, bool phase_mode ) {
			ws.Range["C4"].FreezePanes();
			int rows_=1 ;
			rows_ = 0 ;
			SingleA.get_phases().get_phases_per_day() ;
			for( int row1=rows_; row1<=this.gridControl1.RowCount + 1; row1 ++ ) {
				IMigrantRange migrantRange = ws.MigrantRange;
				for( int col1=0; col1<=this.gridControl1.ColCount; col1 ++ ) {
					int row = row1 + 1 ;
					int col = col1 + 1 ;
					string str = "" ;
					if ( col1 <= 1 || row1 <= 2 ) {
						str = gridControl1[row1,col1].Text ;
						Color back_color = gridControl1[row1,col1].BackColor ;
						migrantRange.ResetRowColumn( row, col ) ;
						migrantRange.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
						migrantRange.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
						migrantRange.CellStyle.Color = back_color ;
					} else {
						str = get_copy_string( row1, col1, true ) ;
						ShiftLevel sl = get_shift_level( row1, col1 ) ;
						string str1 = "" ;
						if ( phase_mode == false ) {
							str1 = SingleA.get_shift_color( sl.shift ) ;
						} else if ( sl.shift == "" ) {
							str1 = System.Drawing.ColorTranslator.ToHtml( gridControl1[row1,col1].BackColor ) ;
						} else {
							str1 = SingleA.get_task_color( sl.shift ) ;
						}
						migrantRange.ResetRowColumn( row, col ) ;
						migrantRange.CellStyle.Color = System.Drawing.ColorTranslator.FromHtml( str1 ) ;
					}
					migrantRange.ResetRowColumn( row1 + 1, col1 + 1 ) ;
					migrantRange.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
					migrantRange.CellStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
					migrantRange.Value = str ;
				}
			}
			ws.AutoFilters.FilterRange = ws.Range [2, 2, this.gridControl1.RowCount + 1 , 2] ;
		}
		/// <summary>
		/// Writes the grid as UTF-8 CSV next to the owner's most recent file, with the same name
		/// and a .csv extension. Any failure to open the file is shown in a message box and stops
		/// the export. Rows from 1 on are written (row 0 is left out) and joined with commas:
		/// header cells as text and data cells as labels.
		/// </summary>
		private void csv(object sender, System.EventArgs e) {
			string file_name = Path.GetDirectoryName( form1.most_recentfile ) ;
			file_name = file_name + @"\" + Path.GetFileNameWithoutExtension( form1.most_recentfile ) ;
			file_name = file_name + @".csv" ; 
			StreamWriter objWriter;
			try
			{
				objWriter = new StreamWriter( file_name, false, System.Text.Encoding.GetEncoding("UTF-8"));
			} catch (FileNotFoundException e1){
				MessageBox.Show( e1.Message);
				return ;
			} catch( IOException e2) {
				MessageBox.Show( e2.Message ) ;
				return ;
			} catch (System.UnauthorizedAccessException e3 )	{
				MessageBox.Show( e3.Message ) ;
				return ;
			} catch (System.Exception e4) {
				MessageBox.Show( e4.Message ) ;
				return ;
			}

			for( int row1=1; row1<=this.gridControl1.RowCount + 1; row1 ++ ) {
				List<string>	s_list = new List<string>() ;
				for( int col1=0; col1<=this.gridControl1.ColCount; col1 ++ ) {
					string str = "" ;
					if ( (col1 <= 1) || (row1 <= 2) ) {
						str = gridControl1[row1,col1].Text ;
					} else {
						str = get_copy_string( row1, col1, true ) ;
					}
					s_list.Add( str ) ;
				}
				string[] s_ary = s_list.ToArray();
				string s = string.Join( ",", s_ary ) ;
				objWriter.WriteLine( s );
			}
			objWriter.Close();

		}
		/// <summary>
		/// Prints through the grid's print document only after the user confirms the print dialog.
		/// StandardPrintController prints without a status window.
		/// </summary>
		private void print(object sender, System.EventArgs e) {
			Syncfusion.Windows.Forms.Grid.GridPrintDocument grid_printer = new GridPrintDocument(this.gridControl1, true);
			grid_printer.PrintController = new System.Drawing.Printing.StandardPrintController();
			PrintDialog Print = new PrintDialog();
			Print.UseEXDialog = true ;
			Print.Document = grid_printer;
			if (Print.ShowDialog() != DialogResult.OK) return;
			grid_printer.Print();
		}
		/// <summary>
		/// Builds the right-click menu afresh on each click. clear_disable swaps the editing items
		/// for the compare item; owner-provided actions appear only when their handler is set, and
		/// the CSV export only when a recent file exists.
		/// </summary>
		private void gridControl1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Right ) {
				ContextMenuStrip mn = new ContextMenuStrip();
				if ( sendtoinputHandler != null ) {
					mn.Items.Add( rm.GetString( "sendtoinput" ), null, sendtoinputHandler ) ;
				}
				if ( !this.clear_disable ) {
					mn.Items.Add(rm.GetString( "paste" ), null, new EventHandler(Paste));
				}
				mn.Items.Add( rm.GetString( "copy" ), null, new EventHandler(Copy));
				mn.Items.Add( rm.GetString( "copyaslabel" ), null, new EventHandler(CopyasLabel));
				if ( !this.clear_disable ) {
					mn.Items.Add( rm.GetString( "clearselectedportions" ), null, new EventHandler(clear_selected_portions));
				}
				if ( !this.clear_disable ) {
					mn.Items.Add( rm.GetString( "clearall" ), null, new EventHandler(clear_all)) ;
				}
				if ( !this.clear_disable ) {
					mn.Items.Add( rm.GetString( "sethardconstraint" ), null, new EventHandler(set_hard_constraint));
				}
				if ( !this.clear_disable ) {
					mn.Items.Add( rm.GetString( "setsoftconstraint" ), null, new EventHandler(set_soft_constraint));
				}
				if ( !this.clear_disable ) {
					mn.Items.Add( rm.GetString( "lock" ), null, new EventHandler(set_lock));
				}
				if ( !this.clear_disable && enable_random_gen ) {
					mn.Items.Add( rm.GetString( "genrandom" ), null, new EventHandler(gen_random));
				}
				if ( this.clear_disable ) {
					mn.Items.Add( rm.GetString( "compareresultwithschedule" ), null, new EventHandler(compare));
				}
				mn.Items.Add( rm.GetString( "print" ), null, new EventHandler(print));
				if ( this.printHandler != null ) {
					mn.Items.Add( rm.GetString( "hardcopy" ), null,  printHandler );
				}
				if ( this.excelHandler != null ) {
					mn.Items.Add( rm.GetString( "output_to_excel" ), null,  excelHandler );
				}
				if ( this.clipboard_copyHandler != null ) {
					mn.Items.Add( rm.GetString( "clipboardcopy" ), null,  clipboard_copyHandler );
				}
				if ( this.form1.most_recentfile != "" ) {
					mn.Items.Add( rm.GetString( "csv" ), null, new EventHandler(csv));
				}
				mn.Show();
				Point point ;
				point = Control.MousePosition ;
				mn.Top = point.Y ;
				mn.Left = point.X ;
			}
		}

		private void gridControl1_DoubleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Double clicks on header rows or columns 0-1 are ignored. On data cells the owner's
		/// dblclickHandler is raised.
		/// </summary>
		private void gridControl1_CurrentCellControlDoubleClick(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			if ( this.gridControl1.CurrentCell.RowIndex <= person_offset-1 ) {
				return ;
			}
			if ( this.gridControl1.CurrentCell.ColIndex <= 1 ) {
				return ;
			}
			if ( this.dblclickHandler != null ) {
				dblclickHandler(  this,  new EventArgs() ) ;
			}
		}
		/// <summary>
		/// Uses the same gate when editing starts, so the owner's dblclickHandler runs for data
		/// cells.
		/// </summary>
		private void gridControl1_CurrentCellStartEditing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( this.gridControl1.CurrentCell.RowIndex <= person_offset-1 ) {
				return ;
			}
			if ( this.gridControl1.CurrentCell.ColIndex <= 1 ) {
				return ;
			}
			if ( this.dblclickHandler != null ) {
				dblclickHandler(  this,  new EventArgs() ) ;
			}
		}
		/// <summary>
		/// Hides or shows one row, then notifies hiddenHandler.
		/// </summary>
		private void hidden( int row, bool hide ) {
			this.gridControl1.Rows.Hidden[row] = hide ;
			if ( hiddenHandler != null ) {
				hiddenHandler( new MyEventArgs( row, "", hide ) ) ;
			}
		}
		/// <summary>
		/// Puts the filter text back into the two filter cells and reapplies it; used when undoing
		/// a filter change.
		/// </summary>
		public void undo_show_filter( string key, string word ) {
			gridControl1[2,1].Text = word ;
			gridControl1[1,1].Text = key ;
			this.show_filter( key, word ) ;
		}
		/// <summary>
		/// Saves the filter in NewSingleA, then walks the persons in row order from person_offset.
		/// An empty word shows every row; otherwise only rows whose property value equals word stay
		/// visible. Each row left visible gets its property value in column 1.
		/// </summary>
		private void show_filter( string key, string word ) {
			NewSingleA.get_solutions().set_filter_name( key ) ;
			NewSingleA.get_solutions().set_filter_option( word ) ;
			List<string> persons = SingleA.get_active_persons_list() ;
			if ( word == "" ) {
				int rc = person_offset ;
				foreach( string p in persons ) {
					string pp = SingleA.get_staff_properties().get_property( rm, p, key ) ;
					hidden( rc, false ) ;
					gridControl1[rc,1].Text = pp ;
					rc ++ ;
				}
			} else {
				int rc = person_offset ;
				foreach( string p in persons ) {
					string pp = SingleA.get_staff_properties().get_property( rm, p, key ) ;
					if ( word == pp ) {
						hidden( rc, false ) ;
						gridControl1[rc,1].Text = pp ;
					} else {
						hidden( rc, true ) ;
					}
					rc ++ ;
				}
			}
		}
		/// <summary>
		/// When the property drop-down closes, the value choices are refreshed. When the value
		/// drop-down closes, undoFilterHandler is raised and the typed or chosen text is applied as
		/// the filter.
		/// </summary>
		private void gridControl1_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
		{
			GridControlBase gc = sender as GridControlBase;
			if ( gc != null )
			{
				GridCurrentCell current = gc.CurrentCell;
				if( current.ColIndex == 1 )
				{
					if( current.RowIndex == 1 )
					{
						object value = gridControl1[1,1].CellValue ;
						string group_name = value.ToString() ;
						gridControl1[2,1].ChoiceList = SingleA.get_group_properties().get_members_collections( group_name, true ) ;
						return ;
					}
					if( current.RowIndex == 2 )
					{
						string word = gridControl1.CurrentCell.Renderer.ControlText ;
						string key = gridControl1[1,1].Text ;
						if ( this.undoFilterHandler != null ) {
							this.undoFilterHandler(  this,  new EventArgs() ) ;
						}
						this.show_filter( key, word ) ;
					}
				}
			}
		}
		/// <summary>
		/// Every key press in the current cell is suppressed, so cells are never typed into. Delete
		/// and Backspace instead clear the current and selected unlocked cells.
		/// </summary>
		private void gridControl1_CurrentCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			e.SuppressKeyPress = true ;
			if ( e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back ) {
				set_cell_data( -1, 0 ) ;
			}
		}

		/// <summary>
		/// Forwards the grid's left-column change to the owner with the original arguments.
		/// </summary>
		private void LeftColChanged(object sender, GridRowColIndexChangedEventArgs  e) {
			if ( this.leftcolchangedHandler != null ) {
				leftcolchangedHandler(  this,  e ) ;
			}
		}
	}
}
