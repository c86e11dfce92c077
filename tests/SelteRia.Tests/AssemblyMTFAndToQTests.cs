/*
 * Runs the assembly MTF work-in-progress, MTF first-check, first-check daily and hourly to-Q
 * report pages against seeded data and checks their grids, total labels, alerts and Excel exports.
 * Each test logs in, opens a page, posts the query button with condition fields and reads back the
 * HTML grid, labels or the downloaded workbook. The helpers add the "ctl00$MainContent$" prefix so
 * the short control names used in the tests match the posted form names. A test that chains a
 * second click depends on the page state left by the first one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>Report/AssemblyMTFWIPReportMaster, AssemblyMTFFirstReportMaster, AssemblyMTFFirstDailyReportMaster,
    /// AssemblyLensToQ_HourReportMaster and AssemblyLV_HourToQ_ReportMaster on tests/data/assembly_mtf_and_to_q.sql.</summary>
    public class AssemblyMTFAndToQTests
    {
        /// <summary>
        /// M is the naming-container prefix of posted control names, and Grid is the client id of
        /// the result table; absence of Grid in the HTML is used below as "no grid was rendered".
        /// </summary>
        const string M = "ctl00$MainContent$", Grid = "ctl00_MainContent_gvData";
        const string Wip = "/Report/AssemblyMTFWIPReportMaster.aspx", First = "/Report/AssemblyMTFFirstReportMaster.aspx",
            Daily = "/Report/AssemblyMTFFirstDailyReportMaster.aspx", LensToQ = "/Report/AssemblyLensToQ_HourReportMaster.aspx",
            LVToQ = "/Report/AssemblyLV_HourToQ_ReportMaster.aspx";

        /// <summary>
        /// Logs in, loads the page, then posts the query button with every condition key prefixed
        /// by M; the returned Site holds the result page for further clicks.
        /// </summary>
        static async Task<Site> Queried(string page, Dictionary<string, string> conditions)
        {
            var site = await Site.LoggedIn();
            await site.Get(page);
            await site.Click(M + "ImgBtnQuery", conditions.ToDictionary(kv => M + kv.Key, kv => kv.Value));
            return site;
        }

        /// <summary>
        /// Builds an hour-range query for the to-Q pages: the lens page's seeded rows lie on a
        /// different day from the L+V page's, so the day is picked by page. With no endDate the end
        /// date equals the start date, so the defaults query hours 08 to 11 of one day.
        /// </summary>
        static Dictionary<string, string> Hours(string page, string from = "08", string to = "11", string endDate = null)
        {
            var day = page == LensToQ ? "2026/03/13" : "2026/03/14";
            return new() { ["txtStartDate"] = day, ["txtEndDate"] = endDate ?? day, ["ddlStartTime"] = from, ["ddlEndTime"] = to };
        }

        /// <summary>
        /// Skips the grid's first row, the header, so index 0 is the first data row.
        /// </summary>
        static List<string[]> DataRows(Site site) => site.Table(Grid).Skip(1).ToList();

        /// <summary>
        /// Clicks export on the page as it stands, then checks the attachment file name, that the
        /// sheet's first row equals the given header, and that the sheet holds exactly the header
        /// plus rows data rows.
        /// </summary>
        static async Task ExportHas(Site site, string fileName, string[] header, int rows)
        {
            await site.Click(M + "ImgBtnExport");
            Assert.Equal(fileName, site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            Assert.Equal(header, sheet[0]);
            Assert.Equal(rows + 1, sheet.Count);
        }

        /// <summary>
        /// The three lots total 400, while the middle row alone shows 80, so the label is a sum
        /// over rows, not a row count.
        /// </summary>
        [Fact]
        public async Task WipShowsTheLotsWaitingAtMTFAndTheirQuantity()
        {
            // The work-order text "T6WO" is expected to match both T6WO01 and T6WO02 lots.
            var site = await Queried(Wip, new() { ["txtWO"] = "T6WO" });
            Assert.Contains("AS-08 MTF在制品明细查询", site.Html);
            var rows = DataRows(site);
            Assert.Equal(new[] { "T6ML001", "T6ML002", "T6ML003" }, rows.Select(r => r[3]));
            Assert.Equal(new[] { "2026/3/10 21:30:00", "T6EQP-02", "T6WO01", "T6ML002", "T6MC-B", "T6M88", "80", "T6组装二课", "夜班" }, rows[1]);
            Assert.Equal("400", site.Texts("lblQuantity")[0]);
            await ExportHas(site, "AssemblyMTFWIPReportMaster.xls", new[] { "时间", "机台", "工单", "配对条码", "配对码", "产品", "数量", "部门", "班别" }, 3);
        }

        /// <summary>
        /// Only the product is posted here; the expected two rows and 200 assume the earlier
        /// work-order filter stays in effect, and the label must be recounted for the narrower
        /// result instead of keeping 400.
        /// </summary>
        [Fact]
        public async Task WipCountsTheQuantityAgainWhenTheProductChanges()
        {
            var site = await Queried(Wip, new() { ["txtWO"] = "T6WO" });
            await site.Click(M + "ImgBtnQuery", new() { [M + "ddlProduct"] = "T6M88" });
            Assert.Equal(2, DataRows(site).Count);
            Assert.Equal("200", site.Texts("lblQuantity")[0]);
        }

        /// <summary>
        /// The work-order filter narrows to T6WO02, leaving a single row with quantity 200, so the
        /// total must follow the new query rather than the previous 400.
        /// </summary>
        [Fact]
        public async Task WipCountsTheQuantityAgainOnANewQuery()
        {
            var site = await Queried(Wip, new() { ["txtWO"] = "T6WO" });
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtWO"] = "T6WO02" });
            Assert.Single(DataRows(site));
            Assert.Equal("200", site.Texts("lblQuantity")[0]);
        }

        /// <summary>
        /// Work type "0" takes all shifts; the night lot T6ML103 sorts first, ahead of the day
        /// lots.
        /// </summary>
        [Fact]
        public async Task FirstCheckShowsTheWorkingDaysChecksAndTheirTotals()
        {
            var site = await Queried(First, new() { ["txtQueryDate"] = "2026/03/12", ["ddlWorkType"] = "0" });
            Assert.Contains("AS-28 MTF首件检查明细", site.Html);
            var rows = DataRows(site);
            Assert.Equal(new[] { "T6ML103", "T6ML101", "T6ML102" }, rows.Select(r => r[2]));
            // In the third row the OK and NG counts 40 + 10 make up the 50 checked, and 40 / 50
            // gives the 0.8 rate shown as the row's yield.
            Assert.Equal(new[] { "2026/3/12 15:30:00", "日班", "T6ML102", "T6MC-A", "T6M88", "T6EQP-01", "50", "40", "10", "0.8", "NG", "T6E01", "T6组装一课" }, rows[2]);
            // The yield label is OK over total: 215 / 230 = 0.9348, shown rounded to one decimal
            // as 93.5%.
            Assert.Equal(new[] { "230", "215", "15", "93.5%" }, site.Texts("lblQuantity", "lblOKQTY", "lblNGQTY", "lblYield"));
            // The expected export header is taken from the grid's own header row, so the sheet
            // must repeat the grid's column titles.
            await ExportHas(site, "AssemblyMTFFirstReportMaster.xls", site.Table(Grid)[0], 3);
        }

        /// <summary>
        /// Day shift keeps two lots with 150 checked and 135 OK, 135 / 150 = 90%; night shift keeps
        /// T6ML103 alone, 80 of 80 OK, giving 100%.
        /// </summary>
        [Theory]
        [InlineData("1", new[] { "T6ML101", "T6ML102" }, "150", "90%")]   // day shift: 08:00 .. 20:00
        [InlineData("2", new[] { "T6ML103" }, "80", "100%")]              // night shift: 20:00 the day before .. 08:00
        public async Task FirstCheckShiftsCoverTheirHours(string shift, string[] lots, string quantity, string yield)
        {
            var site = await Queried(First, new() { ["txtQueryDate"] = "2026/03/12", ["ddlWorkType"] = shift });
            Assert.Equal(lots, DataRows(site).Select(r => r[2]));
            Assert.Equal(new[] { quantity, yield }, site.Texts("lblQuantity", "lblYield"));
        }

        [Fact]
        public async Task FirstCheckDailySumsByDayShiftAndMachine()
        {
            // Shift "0" again means every shift; the two grouped rows come from the previous night
            // and the query day.
            var site = await Queried(Daily, new() { ["txtDate"] = "2026/03/12", ["ddlShift"] = "0" });
            Assert.Contains("AS-21 MTF首件检查日报表", site.Html);
            // The second row folds the day shift's two lots on one machine into 150 checked, 135
            // OK and 15 NG, and its 90.0% keeps one decimal, unlike the 90% label on the
            // first-check page.
            Assert.Equal(new[] {
                new[] { "2026-03-11", "夜班", "T6MC-B", "T6M99", "T6EQP-02", "80", "80", "0", "100.0%", "T6组装二课" },
                new[] { "2026-03-12", "日班", "T6MC-A", "T6M88", "T6EQP-01", "150", "135", "15", "90.0%", "T6组装一课" } }, DataRows(site));
            Assert.Equal(new[] { "230", "215", "15", "93.5%" }, site.Texts("lblQuantity", "lblOKQTY", "lblNGQTY", "lblYield"));
            // Two data rows are expected in the export, matching the two grouped rows of the grid.
            await ExportHas(site, "AssemblyMTFFirstDailyReportMaster.xls", site.Table(Grid)[0], 2);
        }

        /// <summary>
        /// An empty date and an impossible month/day each raise an alert and must stop the query
        /// before any grid is drawn.
        /// </summary>
        [Theory]
        [InlineData(First, "txtQueryDate", "", "日期必须输入！")]
        [InlineData(Daily, "txtDate", "", "日期必须输入！")]
        [InlineData(Daily, "txtDate", "2026/13/45", "日期格式错误！")]
        public async Task FirstCheckDateIsRequiredAndChecked(string page, string dateBox, string date, string alert)
        {
            var site = await Queried(page, new() { [dateBox] = date });
            Assert.Contains(alert, site.Alerts());
            Assert.DoesNotContain(Grid, site.Html);
        }

        /// <summary>
        /// Rows are grouped per hour and shift, so hour 08 yields separate rows for two shifts.
        /// </summary>
        [Fact]
        public async Task LensToQShowsEachHoursShiftAndProduct()
        {
            var site = await Queried(LensToQ, Hours(LensToQ));
            Assert.Contains("AS-05 单镜头产出(送Q)每H查询", site.Html);
            Assert.Equal(new[] {
                new[] { "2026-03-13 08 时", "T6A班", "T6M88", "T6CUST", "D", "1", "2", "500" },
                new[] { "2026-03-13 08 时", "T6B班", "T6M88", "T6CUST", "D", "1", "1", "100" },
                new[] { "2026-03-13 10 时", "T6A班", "T6M88", "T6CUST", "D", "1", "1", "750" } }, DataRows(site));
            // The count label sums the last column, 500 + 100 + 750 = 1350, with a thousands
            // separator.
            Assert.Equal("1,350", site.Text("lblCount"));
            // The lens page's export file name differs from its page name, without the "Master"
            // suffix.
            await ExportHas(site, "AssemblyLensToQ_HourReport.xls", site.Table(Grid)[0], 3);
        }

        [Fact]
        public async Task LVToQShowsEachHoursShiftAndProduct()
        {
            var site = await Queried(LVToQ, Hours(LVToQ));
            Assert.Contains("AS-04 L+V成品每H送Q查询", site.Html);
            Assert.Equal(new[] {
                new[] { "2026-03-14 08 时", "T6A班", "T6M88", "T6GSEO-1", "T6CUST", "D", "2", "2", "100" },
                new[] { "2026-03-14 09 时", "T6A班", "T6M88", "T6GSEO-2", "T6CUST", "D", "1", "1", "25" },
                new[] { "2026-03-14 10 时", "T6B班", "T6M99", "T6GSEO-3", "T6CUST2", "N", "1", "1", "15" } }, DataRows(site));
            // The total is 100 + 25 + 15 = 140, with no thousands separator needed.
            Assert.Equal("140", site.Text("lblQuantity"));
            await ExportHas(site, "AssemblyLV_HourToQ_ReportMaster.xls", site.Table(Grid)[0], 3);
        }

        /// <summary>
        /// Each dropdown postback refills the next one: the product limits the customers, the
        /// customer limits the part numbers, and the final query filters on the chosen part number.
        /// </summary>
        [Fact]
        public async Task LVToQProductNarrowsTheCustomersAndTheirPartNumbers()
        {
            var site = await Site.LoggedIn();
            await site.Get(LVToQ);
            // The second argument is the event argument, empty for a dropdown change; the value
            // posted is the new selection.
            await site.PostBack(M + "ddlProduct", "", new() { [M + "ddlProduct"] = "T6P1" });
            Assert.Contains("<option value=\"T6CUST\">", site.Html);
            Assert.DoesNotContain("<option value=\"T6CUST2\">", site.Html);
            await site.PostBack(M + "ddlCustomer", "", new() { [M + "ddlCustomer"] = "T6CUST" });
            Assert.DoesNotContain("<option value=\"T6GSEO-3\">", site.Html);
            var conditions = Hours(LVToQ);
            conditions["ddlGSEOPN"] = "T6GSEO-2";
            await site.Click(M + "ImgBtnQuery", conditions.ToDictionary(kv => M + kv.Key, kv => kv.Value));
            // The part number sits in column 3 of the L+V grid, and Assert.Single both checks and
            // returns the only row.
            Assert.Equal("T6GSEO-2", Assert.Single(DataRows(site))[3]);
        }

        /// <summary>
        /// On the lens page hour 08 shows 0.6 because its two rows 500 + 100 are divided by 1000,
        /// and hour 10's 750 gives 0.75; empty hours, including the end hour 11, appear as 0. The
        /// L+V page lists 08 to 10 in pieces and stops before the end hour.
        /// </summary>
        [Theory]
        [InlineData(LensToQ, "08:0.6 09:0 10:0.75 11:0")]   // thousands, every hour from the first to the last
        [InlineData(LVToQ, "08:100 09:25 10:15")]           // pieces, every hour before the last
        public async Task ToQChartTabShowsTheHoursQuantities(string page, string points)
        {
            var site = await Site.LoggedIn();
            await site.Get(page);
            // Switching to the chart tab first makes the following query fill the chart data table
            // instead of only the grid.
            await site.PostBack(M + "TabContainer1", "1");
            await site.Click(M + "ImgBtnQuery", Hours(page).ToDictionary(kv => M + kv.Key, kv => kv.Value));
            // Columns 1 and 2 of each chart-data row are taken as hour and value, joined as
            // "hour:value" to compare the whole series at once.
            Assert.Equal(points, string.Join(" ", site.Table("ctl00_MainContent_DataChartLot").Skip(1).Select(r => r[1] + ":" + r[2])));
            // Only the L+V page has its chart export checked here.
            if (page != LVToQ) return;
            await site.Click(M + "ImgBtnExport");    // on the chart tab the L+V page exports the chart's picture
            Assert.Equal("AssemblyLV_HourToQ_ReportChart.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            Assert.Single(site.Workbook().GetAllPictures());
        }

        /// <summary>
        /// An end hour before or equal to the start hour is rejected, and so is a span from 08 one
        /// day to 09 the next, which is 25 hours.
        /// </summary>
        [Theory]
        [InlineData(LensToQ, "08", "07", null, "结束时间必须大于开始时间")]
        [InlineData(LVToQ, "08", "08", null, "结束时间必须大于开始时间")]
        [InlineData(LVToQ, "08", "09", "2026/03/15", "查询时间区间不能大于24小时")]
        public async Task ToQHoursMustBeInOrderAndWithinADay(string page, string from, string to, string endDate, string alert)
        {
            var site = await Queried(page, Hours(page, from, to, endDate));
            Assert.Contains(alert, site.Alerts());
            Assert.DoesNotContain(Grid, site.Html);
        }
    }
}
