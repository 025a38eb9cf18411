/*
 * Holds the Excel import and export settings for the application: an import file path, an export
 * file path, a list of import page definitions and a list of export page definitions. Export
 * queries read the first export page whose use flag is set, and fall back to a resource string, an
 * empty string or an empty list when none is. make_import opens the import workbook once, hands it
 * to each import page in order, and then refreshes the schedules and task schedules. The two
 * export methods pass a file path to each page instead, and initialize and maintenance seed the
 * default pages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using System.IO;
using System.Collections.Specialized;
using System.Resources;
using System.Data;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class excel_import_pages : BaseClass
    {
        public string name = "excel_imports";
        public string import_file_path = "";
        public string export_file_path = "";
        public List<excel_import_page> members = new List<excel_import_page>();
        public List<excel_export_page> ex_members = new List<excel_export_page>();

        /// <summary>
        /// Returns the page_name of the first export page with use set; when no page is in use it
        /// falls back to the resource string keyed "solution".
        /// </summary>
        public string get_page_name(ResourceManager rm)
        {
            foreach (excel_export_page ex_member in ex_members)
            {
                if (ex_member.use)
                {
                    return ex_member.page_name;
                }
            }
            return rm.GetString("solution");
        }

        /// <summary>
        /// Uses the same first-used-page lookup as get_page_name, but returns an empty string when
        /// no export page is in use.
        /// </summary>
        public string get_page_type(ResourceManager rm)
        {
            foreach (excel_export_page ex_member in ex_members)
            {
                if (ex_member.use)
                {
                    return ex_member.page_type;
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the used page's own member list rather than a copy, so changes the caller makes
        /// alter that page; a fresh empty list is returned when no page is in use.
        /// </summary>
        public List<string2> get_sub_type(ResourceManager rm)
        {
            foreach (excel_export_page ex_member in ex_members)
            {
                if (ex_member.use)
                {
                    return ex_member.members;
                }
            }
            return new List<string2>();
        }

        /// <summary>
        /// Any save failure is shown in a message box and not rethrown, so the caller cannot tell
        /// whether the file was written.
        /// </summary>
        public void save(IWorkbook wb)
        {
            try
            {
                wb.SaveAs(export_file_path);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Only the first export page is consulted, whatever its use flag, because the loop returns
        /// on its first pass; the result is false only when the list is empty.
        /// </summary>
        public bool is_specific_customer_export(ResourceManager rm)
        {
            foreach (excel_export_page ex_member in ex_members)
            {
                return ex_member.is_specific_customer_export(rm);
            }
            return false;
        }

        /// <summary>
        /// Every export page, used or not, is given export_file_path and performs its export in
        /// list order.
        /// </summary>
        public void make_specific_export(singleA SingleA, ResourceManager rm)
        {
            foreach (excel_export_page ex_member in ex_members)
            {
                ex_member.make_export(export_file_path, SingleA, rm);
            }
            string s = SingleA.get_excel_import_pages().export_file_path;
        }

        /// <summary>
        /// All import pages append to the one collection in list order, so the result holds every
        /// page's keywords together.
        /// </summary>
        StringCollection get_group_key_words(ResourceManager rm)
        {
            StringCollection sc = new StringCollection();
            foreach (excel_import_page member in members)
            {
                member.get_group_key_words(sc, rm);
            }
            return sc;
        }


        public void make_shift_schedule_export109(singleA SingleA, ResourceManager rm)
        {
            // Keeps the previous cursor so it can be put back after the wait cursor is shown.
            var x = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            foreach (excel_import_page member in members)
            {
                // Only pages of type STAFF_SCHEDULE_BY109 take part; all other pages are skipped.
                if (member.get_page_type(rm) != excel_import_page.PageType.STAFF_SCHEDULE_BY109)
                {
                    continue;
                }
                // These pages receive import_file_path, not export_file_path.
                member.schedule_shift_to_excel109(import_file_path, SingleA, rm);
            }
            Cursor.Current = x;
        }

        public void make_import(singleA SingleA, ResourceManager rm)
        {
            var x = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ExcelEngine ex = new ExcelEngine();
                // FileShare.ReadWrite allows the file to be opened even while another process
                // holds it open for writing.
                FileStream fileStream = new FileStream(import_file_path, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite);
                // The workbook is opened once and shared by all import pages, which read from it
                // in list order.
                IWorkbook wb = ex.Excel.Workbooks.Open(fileStream);
                foreach (excel_import_page member in members)
                {
                    // When a page throws, the stream is closed, the message is shown and the
                    // method returns at once, so later pages, the schedule refresh and the cursor
                    // restore are all skipped.
                    try
                    {
                        member.make_import(wb, SingleA, rm);
                    }
                    catch(Exception e)
                    {
                        fileStream.Close();
                        MessageBox.Show(e.Message);
                        return;
                    }
                }
                fileStream.Close();
            }
            catch (Exception e)
            {
                // A failure while opening the file is only reported, and execution then carries on
                // to the schedule refresh below.
                MessageBox.Show(e.Message);
            }
            // The schedules are refreshed before the task schedules, and both use the SingleA
            // state as it stands after the import.
            SingleA.get_schedules().update(SingleA);
            SingleA.get_task_schedules().update(SingleA);
            Cursor.Current = x;
        }

        /// <summary>
        /// DeepClone gives an independent copy, so callers can edit it and hand it back through
        /// set_members or set_ex_members.
        /// </summary>
        public List<excel_import_page> get_members_deep_copy()
        {
            return this.members.DeepClone();
        }
        public List<excel_export_page> get_ex_members_deep_copy()
        {
            return this.ex_members.DeepClone();
        }

        /// <summary>
        /// When the export list is null or empty, it is rebuilt with one default "Sheet1" export
        /// page; a non-empty list is left untouched.
        /// </summary>
        public void maintenance(singleA SingleA, ResourceManager rm)
        {
            if (ex_members == null || ex_members.Count == 0)
            {
                ex_members = new List<excel_export_page>();
                List<string2> sub_type = new List<string2>();
                string2 task_ = new string2(rm.GetString("processnamelist"), rm.GetString("processname"));
                ex_members.Add(new excel_export_page("Sheet1", rm.GetString("excel_export"), sub_type, false));
            }
        }

        /// <summary>
        /// The given list is stored by reference, not copied.
        /// </summary>
        public void set_members(List<excel_import_page> mem)
        {
            this.members = mem;
        }
        public void set_ex_members(List<excel_export_page> mem)
        {
            this.ex_members = mem;
        }
        /// <summary>
        /// Appends to the existing lists rather than replacing them, so each call adds another full
        /// set of default pages.
        /// </summary>
        public override void initialize(singleA SingleA, ResourceManager rm)
        {
            // The first import page is "Sheet1", with three blank spec rows, process-name targets
            // and an empty second key pair.
            List<string3> spec_members = new List<string3>();
            string2 targets = new string2(rm.GetString("processnamelist"), rm.GetString("processname"));
            string3 s3_1 = new string3("", "", "");
            spec_members.Add(s3_1);
            string3 s3_2 = new string3("", "", "");
            spec_members.Add(s3_2);
            string3 s3_3 = new string3("", "", "");
            spec_members.Add(s3_3);
            members.Add(new excel_import_page("Sheet1", rm.GetString("task_def"), targets, new string2("", ""), spec_members, false));

            List<string3> spec_members1 = new List<string3>();
            string2 targets1 = new string2(rm.GetString("processnamelist"), rm.GetString("processname"));
            // The second import page is "Sheet2": it is keyed by the staff name pair, targets
            // process names and has no spec rows.
            members.Add(new excel_import_page("Sheet2", rm.GetString("taskperperson"), new string2(rm.GetString("staffname_num"), rm.GetString("staffname")), targets1, spec_members1, false));
            List<string2> sub_type = new List<string2>();
            string2 task_ = new string2(rm.GetString("processnamelist"), rm.GetString("processname"));
            // A single default export page on "Sheet1" is added with an empty sub-type list.
            ex_members.Add(new excel_export_page("Sheet1", rm.GetString("excel_export"), sub_type, false));
        }

    }
}
