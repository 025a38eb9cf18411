/*
 * Stores a license code as a string value under a fixed current-user registry key and reads it
 * back, granting access by substring matches on that text; nothing is found until
 * write_license_code has run.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace ClassLibrary1
{
    public class license
    {
        void write_text_to_registory(string str)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\zenvora-systems\\schedule_nurse");
            key.SetValue("string", str);
            key.Close();
        }
        /// <summary>
        /// Returns an empty string when the key is absent, but null when the key exists without the
        /// value.
        /// </summary>
        string get_lecense_code_from_registory()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\zenvora-systems\\schedule_nurse");
            if (key == null)
            {
                return "";
            }
            return (string)key.GetValue("string");
        }
        public bool write_license_code(string str)
        {
            // Any registry error surfaces as an exception, so the result is true whenever the call
            // returns.
            write_text_to_registory(str);
            return true;
        }
        public bool has_license()
        {
            string license = get_lecense_code_from_registory();
            if(license == null)
            {
                return false;
            }
            // Either marker anywhere in the stored code grants the full license.
            if (license.Contains("永久") || license.Contains("eternal"))
            {
                return true;
            }
            return false;
        }
        public bool has_option_license(string option)
        {
            string license = get_lecense_code_from_registory();
            if (license == null)
            {
                return false;
            }
            // For example, a stored code containing "print" passes has_option_license("print").
            if (license.Contains(option))
            {
                return true;
            }
            return false;
        }
    }
}
