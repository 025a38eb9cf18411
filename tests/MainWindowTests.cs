using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

namespace Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void Main_window_opens_as_mdi_parent_with_its_menu_and_closes()
        {
            Form1 form = TestApp.Start();
            Assert.True(form.IsMdiContainer);
            Assert.NotNull(form.MainMenuStrip);
            Assert.NotEqual("", form.MainMenuStrip.Items[0].Text);
            form.Close();
            Application.DoEvents();
            Assert.True(form.IsDisposed);
        }
    }
}
