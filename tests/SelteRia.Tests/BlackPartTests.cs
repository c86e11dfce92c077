/*
 * Drives the black part report pages against seeded data: opening each from the menu, hour-range
 * and shift queries, cascading dropdowns, totals and Excel exports of grids and charts. Tests use
 * a logged-in Site, post query or export buttons with prefixed control names, and inspect the
 * returned grid table, labels, alerts, options or workbook. Several tests chain clicks, where a
 * later click posts only the changed fields and its assertions depend on the state left by the
 * earlier query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>The black part report pages on tests/data/black_*.sql.</summary>
    public class BlackPartTests
    {
        /// <summary>
        /// M prefixes posted control names and Grid is the client id of the result table.
        /// </summary>
        const string M = "ctl00$MainContent$", Grid = "ctl00_MainContent_gvData";

        /// <summary>
        /// Logs in, opens the page and posts the query with each value's key prefixed by M.
        /// </summary>
        static async Task<Site> Queried(string page, Dictionary<string, string> values)
        {
            var site = await Site.LoggedIn();
            await site.Get(page);
            await site.Click(M + "ImgBtnQuery", values.ToDictionary(kv => M + kv.Key, kv => kv.Value));
            return site;
        }

        /// <summary>
        /// Builds an hour-range query starting on the fixture day; the end date defaults to the
        /// same day, so an end hour at or before the start is a reversed range.
        /// </summary>
        static Dictionary<string, string> Hours(string start, string end, string endDate = "2026/02/10") =>
            new() { ["txtStartDate"] = "2026/02/10", ["ddlStartTime"] = start, ["txtEndDate"] = endDate, ["ddlEndTime"] = end };

        /// <summary>
        /// Cuts out the select element whose id ends in the given name, with Singleline so the lazy
        /// match spans lines up to its first closing tag, then lists each option's value attribute
        /// in order. An empty value is kept as "", and a missing select yields an empty array.
        /// </summary>
        static string[] Options(Site site, string id) =>
            Regex.Matches(Regex.Match(site.Html, "<select[^>]*id=\"ctl00_MainContent_" + id + "\".*?</select>", RegexOptions.Singleline).Value,
                "<option[^>]*value=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

        /// <summary>
        /// Each page must be linked from the menu of the logged-in start page and open with its
        /// title label and no alert.
        /// </summary>
        [Theory]
        [InlineData("BlackPartOnStorageMaster", "IB-02 黑料入库每H查询")]
        [InlineData("BlackPartOnStorageWIPMaster", "WH-01 下座各模穴库存明细E04")]
        [InlineData("BlackPartQCCheck", "黑件QC检验报表")]
        [InlineData("BlackQCReport", "黑件QC报表")]
        [InlineData("BlackStorageE04G05", "黑件E04G05库存报表")]
        [InlineData("BlackToQDataHistoryMaster", "IB-01 黑料剪片产出送Q日明细查询")]
        public async Task EachPageOpensFromTheMenuWithItsTitle(string page, string title)
        {
            var site = await Site.LoggedIn();
            Assert.Contains("href=\"/Report/" + page + ".aspx\"", site.Html);
            await site.Get("/Report/" + page + ".aspx");
            Assert.Equal(title, site.Text("lblFunctionTitle"));
            Assert.Empty(site.Alerts());
        }

        [Fact]
        public async Task OnStorageShowsTheHoursRowsAndTheirTotalAndExportsThem()
        {
            // The hours 08 to 12 return three grouped rows; hour 08 merges two lots into 250 with
            // a lot count of 2.
            var site = await Queried("/Report/BlackPartOnStorageMaster.aspx", Hours("08", "12"));
            Assert.Equal(new[] {
                new[] { "入库时段", "品名-模穴", "入库数量", "批数", "料号", "仓位" },
                new[] { "2026-02-10 08时", "BKA1-M1-01", "250", "2", "LH-A1", "E04" },
                new[] { "2026-02-10 09时", "BKB2-M2-03", "200", "1", "LH-B2", "G05" },
                new[] { "2026-02-10 11时", "BKA1-M1-02", "120", "1", "LH-A1", "E04" } }, site.Table(Grid));
            // The label sums the quantity column: 250 + 200 + 120 = 570.
            Assert.Equal("570", site.Text("lblQuantity"));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("BlackPartOnStorageMaster.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The sheet's header may differ from the grid's, so only the data rows are compared.
            Assert.Equal(site.Table(Grid).Skip(1), site.Sheet().Skip(1));
            Assert.Equal(0, site.Body.Length % 512);   // an .xls is whole 512-byte sectors: no page after it
        }

        /// <summary>
        /// The chart lists every hour from 08 up to but not including the end hour 12, so hour 10
        /// appears with 0 though the grid has no row for it.
        /// </summary>
        [Fact]
        public async Task OnStorageChartTabShowsEveryHourAndExportsTheChart()
        {
            var site = await Site.LoggedIn();
            await site.Get("/Report/BlackPartOnStorageMaster.aspx");
            await site.PostBack(M + "TabContainer1", "1");
            await site.Click(M + "ImgBtnQuery", Hours("08", "12").ToDictionary(kv => M + kv.Key, kv => kv.Value));
            // Column 1 and column 2 of each chart-data row are the hour and the quantity.
            Assert.Equal(new[] { "08 250", "09 200", "10 0", "11 120" }, site.Table("ctl00_MainContent_DataChartLot").Skip(1).Select(r => r[1] + " " + r[2]));

            // With the chart tab active, export produces the chart workbook with a single picture
            // instead of the grid sheet.
            await site.Click(M + "ImgBtnExport");
            Assert.Equal("BlackPartOnStorageChart.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            Assert.Single(site.Workbook().GetAllPictures());
        }

        [Fact]
        public async Task OnStorageChartTabChosenInTheBrowserIsDrawnByTheQuery()
        {
            var values = Hours("08", "12");
            values["TabContainer1"] = "1";   // as the 图表 header's click script sets it, with no postback of its own
            var site = await Queried("/Report/BlackPartOnStorageMaster.aspx", values);
            // The selected tab index must survive the query round trip, or the next export would
            // take the grid path.
            Assert.Equal("1", site.FormFields()[M + "TabContainer1"]);
            Assert.Equal(new[] { "08 250", "09 200", "10 0", "11 120" }, site.Table("ctl00_MainContent_DataChartLot").Skip(1).Select(r => r[1] + " " + r[2]));
        }

        /// <summary>
        /// Start equal to end is rejected first; then moving only the end to 09 on the next day
        /// makes a 25-hour span, over the 24-hour limit.
        /// </summary>
        [Fact]
        public async Task OnStorageWantsAnEndAfterTheStartWithin24Hours()
        {
            var site = await Queried("/Report/BlackPartOnStorageMaster.aspx", Hours("08", "08"));
            Assert.Contains("结束时间必须大于开始时间", site.Alerts());
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = "2026/02/11", [M + "ddlEndTime"] = "09" });
            Assert.Contains("查询时间区间不能大于24小时", site.Alerts());
        }

        [Fact]
        public async Task StorageE04G05ShowsTheRowsAndTheirTotalAndExportsThem()
        {
            // a new start date is copied into the end date (the text box posts back on its own)
            var site = await Queried("/Report/BlackStorageE04G05.aspx", Hours("08", "19", endDate: ""));
            // Eight rows are the header, six data rows and the total row.
            var rows = site.Table(Grid);
            Assert.Equal(8, rows.Count);
            // Two rows of the same lot at different times stay separate rows, 300 and 50, rather
            // than being merged.
            Assert.Contains(new[] { "2026/02/10", "14:30:00", "黑件二组", "BL005", "BKB2", "上座", "LH-B2", "M2-03", "WH01G05", "300" }, rows);
            Assert.Contains(new[] { "2026/02/10", "14:45:00", "黑件二组", "BL005", "BKB2", "上座", "LH-B2", "M2-03", "WH01G05", "50" }, rows);
            // The last row holds the total of the quantity column, 920, with every other column
            // blank.
            Assert.Equal(new[] { "合计", "", "", "", "", "", "", "", "", "920" }, rows[7]);

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("BlackStorageE04G05.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The export holds the header and six data rows but no total row, and is compared
            // after sorting on the time column, so row order may differ between grid and sheet.
            Assert.Equal(rows.Take(7).OrderBy(r => r[1]), site.Sheet().OrderBy(r => r[1]));
        }

        [Fact]
        public async Task StorageE04G05WantsAnEndAfterTheStartWithinADay()
        {
            // A start hour of 10 and end hour of 08 on one day is rejected; the second click moves
            // the end date two days forward, which breaks the one-day limit instead.
            var site = await Queried("/Report/BlackStorageE04G05.aspx", Hours("10", "08"));
            Assert.Contains("结束时间不能大于开始时间!", site.Alerts());
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = "2026/02/12" });
            Assert.Contains("查询区间不能大于1天!", site.Alerts());
        }

        [Fact]
        public async Task ToQShowsTheDaysRowsAndTheirTotalAndExportsThem()
        {
            // The whole-day class includes the previous evening's night-shift row, which sorts
            // first.
            var site = await Queried("/Report/BlackToQDataHistoryMaster.aspx", new() { ["txtDate"] = "2026/02/10", ["ddlCoatedClass"] = "全天" });
            var rows = site.Table(Grid);
            // Column 4 holds the lot.
            Assert.Equal(new[] { "LOTB03", "LOTB01", "LOTB02" }, rows.Skip(1).Select(r => r[4]));
            Assert.Equal(new[] { "BKB2-MB1", "BV2", "EQ-B02", "黑料剪片", "LOTB03", "200", "黑件课", "夜班", "C002", "2026/2/9 22:00:00", "李四" }, rows[1]);
            // The count label sums the quantity column, 200 + 800 for the day shift's two lots,
            // shown with a thousands separator.
            Assert.Equal("1,000", site.Text("lblCount"));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("BlackToQDataHistoryReport.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            Assert.Equal(rows, site.Sheet());
        }

        /// <summary>
        /// Day shift leaves the two day lots totalling 800 and night shift leaves LOTB03 with 200;
        /// the two shifts add back to the whole day's 1,000.
        /// </summary>
        [Fact]
        public async Task ToQShiftsTakeTheirHours()
        {
            var site = await Queried("/Report/BlackToQDataHistoryMaster.aspx", new() { ["txtDate"] = "2026/02/10", ["ddlCoatedClass"] = "日班" });
            Assert.Equal(new[] { "LOTB01", "LOTB02" }, site.Table(Grid).Skip(1).Select(r => r[4]));
            Assert.Equal("800", site.Text("lblCount"));
            await site.Click(M + "ImgBtnQuery", new() { [M + "ddlCoatedClass"] = "夜班" });
            Assert.Equal(new[] { "LOTB03" }, site.Table(Grid).Skip(1).Select(r => r[4]));
            Assert.Equal("200", site.Text("lblCount"));
        }

        [Fact]
        public async Task ToQTotalCountsTheRowsListed()
        {
            // the lot given narrows the total too, and the row at 20:00 that ends the day is in neither
            var site = await Queried("/Report/BlackToQDataHistoryMaster.aspx", new() { ["txtDate"] = "2026/02/10", ["ddlCoatedClass"] = "全天", ["txtLOT"] = "LOTB01" });
            // With an exact lot only that row is listed, and the label drops to that row's 500.
            Assert.Equal(new[] { "LOTB01" }, site.Table(Grid).Skip(1).Select(r => r[4]));
            Assert.Equal("500", site.Text("lblCount"));
            // A partial lot text matches all three lots, and the total returns to the whole day's
            // 1,000.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtLOT"] = "LOTB0" });
            Assert.Equal(new[] { "LOTB03", "LOTB01", "LOTB02" }, site.Table(Grid).Skip(1).Select(r => r[4]));
            Assert.Equal("1,000", site.Text("lblCount"));
        }

        [Fact]
        public async Task WIPPartChoosesItsMouldsAndTheMouldItsCaves()
        {
            var site = await Site.LoggedIn();
            await site.Get("/Report/BlackPartOnStorageWIPMaster.aspx");
            // The first option is the empty choice, followed by the seeded products.
            Assert.Equal(new[] { "", "BKA1", "BKB2" }, Options(site, "ddlProduct"));
            await site.PostBack(M + "ddlProduct", "", new() { [M + "ddlProduct"] = "BKA1" });
            // The product's postback narrows the mould types to the one of BKA1.
            Assert.Equal(new[] { "", "MA~4" }, Options(site, "ddlMoldType"));
            await site.PostBack(M + "ddlMoldType", "", new() { [M + "ddlMoldType"] = "MA~4" });
            // The test expects four caves for the mould type MA~4, listed after the empty choice.
            Assert.Equal(new[] { "", "1", "2", "3", "4" }, Options(site, "ddlMoldCave"));
        }

        [Fact]
        public async Task WIPShowsTheLotsWithTheCavesTheLastQCPassedAndExportsThem()
        {
            // No conditions are posted, so the page's own defaults decide the rows.
            var site = await Queried("/Report/BlackPartOnStorageWIPMaster.aspx", new());
            // The WIP grid shows the current day in its first column, so the expectation is built
            // at run time.
            var today = System.DateTime.Today.ToString("yyyy-MM-dd");
            // Rows are sorted on product plus column 3 before comparing, so the grid's own order
            // is not tested; column 5 lists the caves that passed the last QC for each lot.
            Assert.Equal(new[] {
                new[] { today, "BKA1", "MA", "1", "400", "1,3,4", "Run" },
                new[] { today, "BKA1", "MA", "2", "250", "1,3,4", "Hold" },
                new[] { today, "BKB2", "MB", "1", "100", "1,2", "Run" } }, site.Table(Grid).Skip(1).OrderBy(r => r[1] + r[3]));
            // The label sums the quantities: 400 + 250 + 100 = 750.
            Assert.Equal("750", site.Text("lblQuantity"));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("BlackPartOnStorageWIPMaster.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // Four sheet rows are the header and the three lots.
            Assert.Equal(4, site.Sheet().Count);

            await site.Click(M + "ImgBtnQuery", new() { [M + "cblStatus$1"] = "Hold" });   // only the status changed
            // 250 is the Hold lot's quantity alone, so the status boxes posted here must drive
            // both the rows and the total.
            Assert.Equal("250", site.Text("lblQuantity"));
        }

        [Theory]
        [InlineData("BlackPartQCCheck", "BKQ-01")]
        [InlineData("BlackQCReport", "BKA1")]
        public async Task QCPagesListTheirPartNamesAndAskForTheDate(string page, string partName)
        {
            // An empty date is posted so the page both shows its filled part-name list and raises
            // the date-required alert.
            var site = await Queried("/Report/" + page + ".aspx", new() { ["txtStartDate"] = "" });
            Assert.Contains(partName, Options(site, "ddlBlackPartName"));
            Assert.Contains("日期必须输入！", site.Alerts());
        }

        [Fact]
        public async Task QCCheckTotalsTheShiftDaysChecksPerPartAndExportsThem()
        {
            var site = await Queried("/Report/BlackPartQCCheck.aspx", new() { ["txtStartDate"] = "2026/02/10" });
            // The total row sums each numeric column, 4 + 2 = 6 packages, 2,000 + 1,000 = 3,000
            // and 3 + 1 = 4 detections, and leaves date-like columns blank.
            Assert.Equal(new[] {
                new[] { "日期", "黑料品名", "包装数", "批次数量", "检出数", "班别" },
                new[] { "20260210", "BKQ-01", "4", "2,000", "3", "D" },
                new[] { "20260210", "BKQ-02", "2", "1,000", "1", "D" },
                new[] { "合计", "", "6", "3,000", "4", "" } }, site.Table(Grid));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("BlackPartQCCheck.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // Three sheet rows are the header and two parts; the total row is not exported.
            Assert.Equal(3, site.Sheet().Count);
        }

        [Fact]
        public async Task QCReportShowsTheMachinesCuttingWithItsRatesAndTotals()
        {
            var site = await Queried("/Report/BlackQCReport.aspx", new() { ["txtStartDate"] = "2026/02/10" });
            var rows = site.Table(Grid);
            // Only the first nine columns are compared, leaving any later columns unchecked.
            Assert.Equal(new[] { "BQ-M01", "BKA1-MA", "LH-A1", "30", "90", "8", "7", "10,074", "9,000" }, rows[1].Take(9));
            // Row 3 is the total row after two machine rows, summing only the count and quantity
            // columns.
            Assert.Equal(new[] { "合计", "", "", "", "", "12", "11", "13,639", "12,000" }, rows[3].Take(9));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("BlackQCReport.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // As on the QC check page, the export holds the header and the two machine rows
            // without the total.
            Assert.Equal(3, site.Sheet().Count);
        }
    }
}
