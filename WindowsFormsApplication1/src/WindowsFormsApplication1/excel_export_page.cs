/*
 * Holds one export page definition (name, enabled flag, type text and a list of members) and
 * writes it as an Excel workbook with Syncfusion XlsIO. The page type is kept as localized text
 * and turned back into the PageType enum by comparing it with resource strings. The enums are also
 * turned into display lists for selection. An export first checks the enabled flag and the type,
 * then builds a one-sheet workbook, hands the sheet to SingleA's solutions object to fill, and
 * saves it to the given file.
 */
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    [Serializable]
    public class excel_export_page   //エクセルエクスポート定義＋エクスポート
    {
        /// <summary>
        /// Enum.GetValues returns these in ascending value order, so the order here sets the order
        /// of the display list built below.
        /// </summary>
        public enum PageType
        {
            EXCEL_EXPORT = 0,
            EXCEL_USER_FORMATTED_EXPORT = 1, // ユーザー定義と列入れ替え
            /// <summary>
            /// Takes the implicit value 2.
            /// </summary>
            EXCEL_EXPORT_SOLRINIA,
        };

        /// <summary>
        /// Values run 0 to 3 in declaration order, and the display list follows that order.
        /// </summary>
        public enum SubType
        {
            MONOCHROME = 0,  //モンクロ
            STAFF_NAME = 1,  //担当名
            BRANKED_LABEL = 2,　//空ラベルあり
            MARK_SCHEDULED_INPUT = 3,//予定入力マーク

        }

        public bool use;

        /// <summary>
        /// Matching depends on the resource text for the current culture, so the stored text must
        /// equal one of the localized names exactly.
        /// </summary>
        public string page_type; // PageType を文字列化
        /// <summary>
        /// The SOLRINIA name is checked first, then the formatted name, and any other text falls
        /// back to EXCEL_EXPORT.
        /// </summary>
        private PageType get_page_type(ResourceManager rm)
        {
            string rmstr = rm.GetString("excel_export_solrinia");
            if (this.page_type == rmstr)
                return PageType.EXCEL_EXPORT_SOLRINIA;
            if (this.page_type == rm.GetString("excel_formatted_export"))
                return PageType.EXCEL_USER_FORMATTED_EXPORT;
            return PageType.EXCEL_EXPORT;
        }
        public bool is_specific_customer_export(ResourceManager rm)
        {
            // True only for EXCEL_EXPORT_SOLRINIA, since the other two enum values both yield false.
            return get_page_type(rm) == PageType.EXCEL_EXPORT ? false : get_page_type(rm) == PageType.EXCEL_USER_FORMATTED_EXPORT ? false : true;
        }

        public string name = "ExcelExportPageDef";
        public string page_name = "";
        public List<string2> members = new List<string2>();

        public excel_export_page()
        {
            use = false;
            name = "ExceImportPageDef";
            page_type = "";
            members = new List<string2>();
        }
        public excel_export_page(string page_name_, string page_type_, List<string2> array_, bool use_)
        {
            page_name = page_name_;
            // A null or empty page name forces use to false, so make_export skips unnamed pages
            // whatever use_ says.
            use = page_name == null || page_name == "" ? false : use_;
            name = "ExcelImportPageDef";
            page_type = page_type_;
            // The caller's list is stored by reference, so later changes to it show up here.
            members = array_;
        }

        public string get_page_type_string(PageType pt, ResourceManager rm)
        {
            switch (pt)
            {
                case PageType.EXCEL_EXPORT:
                    return rm.GetString("excel_export");
                case PageType.EXCEL_USER_FORMATTED_EXPORT:
                    return rm.GetString("excel_formatted_export");
                case PageType.EXCEL_EXPORT_SOLRINIA:
                    return rm.GetString("excel_export_solrinia");
                default:
                    return "";
            }
        }
        public string get_sub_type_string(SubType pt, ResourceManager rm)
        {
            switch (pt)
            {
                case SubType.MONOCHROME:
                    return rm.GetString("MONOCHROME");
                case SubType.BRANKED_LABEL:
                    return rm.GetString("BRANKED_LABEL");
                case SubType.MARK_SCHEDULED_INPUT:
                    return rm.GetString("MARK_SCHEDULED_INPUT");
                case SubType.STAFF_NAME:
                    return rm.GetString("staffname");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Any exception while building or saving is caught and its message shown in a message box,
        /// so the caller gets no error back and the file may be missing.
        /// </summary>
        public void make_excel_export(string file, singleA SingleA, ResourceManager rm)
        {
            try
            {
                ExcelEngine excelEngine = new ExcelEngine();
                IApplication excelApp = excelEngine.Excel;
                excelApp.DefaultVersion = ExcelVersion.Excel2013;
                //Create a workbook with a worksheet
                IWorkbook workBook = excelApp.Workbooks.Create(1);
                //Access first worksheet from the workbook.
                IWorksheet workSheet = workBook.Worksheets[0];
                // The worksheet takes the page name before the solutions object fills it.
                workSheet.Name = this.page_name;

                SingleA.get_solutions().make_excel_export(this, workSheet, SingleA, rm);

                // Saving happens only after the worksheet has been filled.
                workBook.SaveAs(file);
            }
            catch (Exception c)
            {
                MessageBox.Show(c.Message);
            }
        }
        public void make_export(string file, singleA SingleA, ResourceManager rm)
        {
            // Disabled pages produce no output at all.
            if (!use)
                return;
            // Only EXCEL_EXPORT_SOLRINIA writes a file here; the other types do nothing.
            if (get_page_type(rm) == excel_export_page.PageType.EXCEL_EXPORT_SOLRINIA)
            {
                make_excel_export(file, SingleA, rm);
            }
        }

        public StringCollection get_page_type_string_collection(ResourceManager rm)
        {
            StringCollection sc = new StringCollection();
            // The list index matches the enum value (0, 1, 2), so a selected index can be cast
            // straight back to PageType.
            foreach (var v in Enum.GetValues(typeof(PageType)))
            {
                PageType _page = (PageType)v;
                string a_name = get_page_type_string(_page, rm);
                sc.Add(a_name);
            }
            return sc;
        }
        public StringCollection get_sub_type_string_collection(ResourceManager rm, bool add_blank = true)
        {
            StringCollection sc = new StringCollection();
            // With the blank entry, every index is shifted by one: index 0 is blank and index 1 is
            // MONOCHROME. Without it, index 0 is MONOCHROME.
            if (add_blank)
                sc.Add("");

            foreach (var v in Enum.GetValues(typeof(SubType)))
            {
                SubType _page = (SubType)v;
                string a_name = get_sub_type_string(_page, rm);
                sc.Add(a_name);
            }
            return sc;
        }

    }
}
