/*
 * Test the ABClearInOut and ABClearInOutByMType reports. Queried logs in, opens ABClearInOut and
 * queries with both times at 20:00:00, so only the dates vary. Lines drops a grid's header and
 * joins each row's cells with spaces, so whole rows compare as strings; most tests sort them so
 * grid order does not matter.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>Report/ABClearInOut and Report/ABClearInOutByMType on tests/data/ab_clear_in_out.sql.</summary>
    public class ABClearInOutTests
    {
        const string Page = "/Report/ABClearInOut.aspx", M = "ctl00$MainContent$";

        static async Task<Site> Queried(string start, string end)
        {
            var site = await Site.LoggedIn();
            await site.Get(Page);
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = start, [M + "txtEndDate"] = end, [M + "txtStartTime"] = "20:00:00", [M + "txtEndTime"] = "20:00:00" });
            return site;
        }

        /// <summary>
        /// An empty cell leaves two spaces in a row, as in "合计  15".
        /// </summary>
        static string[] Lines(Site site, string id) => site.Table("ctl00_MainContent_" + id).Skip(1).Select(r => string.Join(" ", r)).ToArray();

        [Fact]
        public async Task QueryShowsEachShiftDayWithTotalsAndExportsItWithBothCharts()
        {
            var site = await Queried("2026/03/02", "2026/03/03");
            Assert.Contains("AB清洗进出站报表", site.Html);
            // Totals: in-lots 3+3+5+4 = 15, in-quantity 30+30+50+40 = 150, out-lots 15,
            // out-quantity 27+26+45+36 = 134; the blank shift cell gives the double space.
            Assert.Equal(new[] { "20260302 D 3 30 3 27", "20260302 N 3 30 3 26", "20260303 D 5 50 5 45", "20260303 N 4 40 4 36", "合计  15 150 15 134" },
                Lines(site, "gvData").OrderBy(r => r));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("ABClearInOut.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            Assert.Equal(new[] { "日期", "班别", "进站批数", "进站数量", "出站批数", "出站数量" }, sheet[0]);
            // Header and the four shift days; the total row is not exported.
            Assert.Equal(5, sheet.Count);
            // The two pictures are the quantity and lot charts.
            Assert.Equal(2, site.Workbook().GetAllPictures().Count);
        }

        [Fact]
        public async Task ChartsShowTheQuantitiesAndLotsOfEachShiftDay()
        {
            var site = await Queried("2026/03/02", "2026/03/03");
            var quantities = Lines(site, "DataChartNum");
            // Two series, in-quantity and out-quantity, each over the four shift days, labelled by
            // date.
            Assert.Equal(8, quantities.Length);
            Assert.Contains("进站数量 20260303 50", quantities);
            Assert.Contains("出站数量 20260302 26", quantities);
            Assert.Contains("进站批数 20260303 4", Lines(site, "DataChartLot"));
        }

        [Theory]
        [InlineData("2026/03/03", "2026/03/02", "结束日期必须大于或等于开始日期！")]
        [InlineData("2026/03/01", "2026/04/01", "查询区间不得大于31天!")]
        public async Task ABackwardRangeOrOneOver31DaysIsRefused(string start, string end, string alert)
        {
            // A backward range or one the page judges over 31 days must alert and show no grid.
            var site = await Queried(start, end);
            Assert.Contains(alert, site.Alerts());
            Assert.DoesNotContain("ctl00_MainContent_gvData", site.Html);
        }

        [Fact]
        public async Task ByMTypeListsTheMachineTypesFanNumbersAndQueriesOneWithTotalsAndExport()
        {
            var site = await Site.LoggedIn();
            await site.Get("/Report/ABClearInOutByMType.aspx");
            Assert.Contains("AB清洗机种进出站报表", site.Html);
            // Choosing type AB7 posts back and refills the fan list with F71 and F72, followed by
            // the selected "%" option.
            await site.PostBack(M + "ddlType", "", new() { [M + "ddlType"] = "AB7" });
            Assert.Matches("<option value=\"F71\">F71</option>\\s*<option value=\"F72\">F72</option>\\s*<option selected=\"selected\" value=\"%\">", site.Html);
            await site.Click(M + "ImgBtnQuery", new() { [M + "ddlFan"] = "F71", [M + "txtStartDate"] = "2026/03/02", [M + "txtEndDate"] = "2026/03/03", [M + "txtStartTime"] = "20:00:00", [M + "txtEndTime"] = "20:00:00" });
            // Totals of the two F71 rows: 3+4 = 7 lots, 30+40 = 70, 3+4 = 7 and 26+36 = 62; the
            // five blank cells give the run of spaces.
            Assert.Equal(new[] { "20260302 N P AB7-F71#A 12 3 30 3 26", "20260303 N P AB7-F71#A 12 4 40 4 36", "合计     7 70 7 62" }, Lines(site, "gvData").OrderBy(r => r));

            await site.Click(M + "ImgBtnExport");
            // The file name reads ABCleanInOutByMType, not the page name ABClearInOutByMType.
            Assert.Equal("ABCleanInOutByMType.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // Header and the two rows, without the total.
            Assert.Equal(3, site.Sheet().Count);
        }
    }
}
