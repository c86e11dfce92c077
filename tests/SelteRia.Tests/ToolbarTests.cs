/*
 * Checks that the toolbar control's example page renders a disabled button with the aspNetDisabled
 * class and its disabled image, and an enabled button with its enabled image, matching the exact
 * attribute order of the rendered tags.
 */
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    public class ToolbarTests
    {
        [Fact]
        public async Task ADisabledButtonShowsItsDisabledImage()
        {
            var site = await Site.LoggedIn();
            await site.Get("/UserControl/MasterFunctionControlBarExample.aspx");
            Assert.Contains("id=\"ctl00_MainContent_toolbar_btnSave\" title=\"保存\" class=\"aspNetDisabled\" src=\"../Image/Toolbar-Save_Disable.png\"", site.Html);
            Assert.Contains("id=\"ctl00_MainContent_toolbar_btnPrint\" title=\"打印\" src=\"../Image/Toolbar-Print_Enable.png\"", site.Html);
        }
    }
}
