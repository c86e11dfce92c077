/*
 * Drive the ABCleanOutDetail and ABCleanSCRAP reports, and BlackQCReport for rows per page, over
 * HTTP through Site: log in, open the page, set the start date with a postback, query, then read
 * the grid and the exported sheet. Opened also checks that the page copies the start date into the
 * end date. Each test works on its own Site.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>Report/ABCleanOutDetail on tests/data/ab_clean_out_detail.sql, Report/ABCleanSCRAP on ab_clean_scrap.sql, the time window they share and the rows per page
    /// their query takes, as BlackQCReport's.</summary>
    public class ABCleanOutDetailTests
    {
        /// <summary>
        /// Prefix of the posted names of controls in the master page's MainContent; the same
        /// controls carry the "ctl00_MainContent_" form as HTML ids, as the grid lookups use.
        /// </summary>
        const string M = "ctl00$MainContent$";

        static async Task<Site> Opened(string page)
        {
            var site = await Site.LoggedIn();
            await site.Get(page);
            // Posts back with txtStartDate as the event target and an empty argument, as the text
            // box's change event would.
            await site.PostBack(M + "txtStartDate", "", new() { [M + "txtStartDate"] = "2026/03/05" });
            Assert.Equal("2026/03/05", site.FormFields()[M + "txtEndDate"]);   // the end date follows the start date
            return site;
        }

        [Fact]
        public async Task QueryShowsTheDaysPlatesWithTheirCountAndExportsThem()
        {
            var site = await Opened("/Report/ABCleanOutDetail.aspx");
            await site.Click(M + "ImgBtnQuery");
            var table = site.Table("ctl00_MainContent_gvData");
            // Header, three plates and the total row, whose count cell is 3.
            Assert.Equal(5, table.Count);
            Assert.Contains(new[] { "2026/3/5 21:40:00", "N", "L0305C", "AB7-F71#A", "R03", "K03", "U801" }, table);
            Assert.Equal(new[] { "合计", "3", "", "", "", "", "" }, table.Last());

            await site.Click(M + "ImgBtnExport");
            // The header carries the Chinese file name URL-encoded, so it is decoded before the
            // comparison.
            Assert.Equal("AB清洗出站明细报表ABCleanOutDetail.xls", WebUtility.UrlDecode(site.Response.Content.Headers.ContentDisposition.FileName));
            var sheet = site.Sheet();
            Assert.Equal(new[] { "出站时间", "班别", "批号", "机种番号", "AB版批号", "架号", "出站人员" }, sheet[0]);
            // Header plus the three plates; the total row is not exported.
            Assert.Equal(4, sheet.Count);
        }

        [Fact]
        public async Task ScrapSumsEachSecondsHolesAndCountsTheRowsAndExportsThem()
        {
            var site = await Opened("/Report/ABCleanSCRAP.aspx");
            // These fields replace the ones from Opened, moving the window to 2026/03/07 with end
            // hour 23.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/07", [M + "txtEndDate"] = "2026/03/07", [M + "ddlEndTime"] = "23" });
            var table = site.Table("ctl00_MainContent_gvData");
            Assert.Contains(new[] { "2026/03/07", "10:15:00", "D", "U803", "F71", "AB7", "S0307A", "A", "5", "刮伤" }, table);
            // Only cells 0 and 5 of the total row are checked: the label and the row count 2.
            Assert.Equal(new[] { "总记录数", "2" }, table.Last().Where((c, i) => i is 0 or 5));

            await site.Click(M + "ImgBtnExport");
            // The sheet must equal the grid without its last row, the total.
            Assert.Equal(table.SkipLast(1), site.Sheet());
        }

        [Theory]
        [InlineData("/Report/ABCleanOutDetail.aspx", "2026/03/07")]
        [InlineData("/Report/ABCleanSCRAP.aspx", "2026/03/09")]
        [InlineData("/Report/BlackQCReport.aspx", "2026/02/11")]   // on tests/data/black_qc.sql
        public async Task QueryShowsTheRowsPerPageChosen(string page, string date)
        {
            var site = await Site.Opened(page);
            // Chooses 30 rows per page before querying, so the day's 16 rows fit on one page.
            await site.PostBack(M + "ddltopN", "", new() { [M + "ddltopN"] = "30" });
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = date, [M + "txtEndDate"] = date });
            Assert.Equal(18, site.Table("ctl00_MainContent_gvData").Count);   // the header, the day's 16 rows and their total
            // The label text keeps its trailing space.
            Assert.Equal("1 ", site.Text("ucPaging_lblCurrentPageValue"));   // one page
        }

        [Theory]
        [InlineData("/Report/ABCleanOutDetail.aspx", "2026/03/04", "23", "结束时间不能大于开始时间!")]
        [InlineData("/Report/ABCleanOutDetail.aspx", "2026/03/06", "00", "查询区间不得大于1天!")]
        [InlineData("/Report/ABCleanSCRAP.aspx", "2026/03/04", "23", "结束时间不能大于开始时间!")]
        [InlineData("/Report/ABCleanSCRAP.aspx", "2026/03/06", "00", "查询区间不得大于1天!")]
        public async Task AnEndBeforeTheStartOrOverADayLaterIsRefused(string page, string end, string endHour, string alert)
        {
            var site = await Opened(page);
            // The start stays 2026/03/05 from Opened; only the end date and hour change.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = end, [M + "ddlEndTime"] = endHour });
            Assert.Contains(alert, site.Alerts());
            // No grid id in the HTML means the query was not run.
            Assert.DoesNotContain("ctl00_MainContent_gvData", site.Html);
        }
    }
}
