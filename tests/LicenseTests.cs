/*
 * Checks the license class after clearing the current user's registry key at KeyPath. Any saved
 * value is put back afterwards.
 */
using ClassLibrary1;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class LicenseTests
    {
        const string KeyPath = "Software\\zenvora-systems\\schedule_nurse";

        [Fact]
        public void Refuses_without_a_code_and_with_a_code_lacking_the_words()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath);
            object saved = key == null ? null : key.GetValue("string");
            try
            {
                // The false argument stops the deletion from throwing when the key is absent.
                Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
                license l = new license();
                Assert.False(l.has_license());
                Assert.False(l.has_option_license("excel"));

                // Writing the code succeeds but unlocks only the trial option.
                Assert.True(l.write_license_code("trial-2026"));
                Assert.False(l.has_license());
                Assert.False(l.has_option_license("excel"));
                Assert.True(l.has_option_license("trial"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
                if (saved != null)
                {
                    Registry.CurrentUser.CreateSubKey(KeyPath).SetValue("string", saved);
                }
            }
        }
    }
}
