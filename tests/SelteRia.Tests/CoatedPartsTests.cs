/*
 * Checks the coated-part report pages: date validation, filtering by shift, the grid rows, the
 * total labels and the Excel export. Queried opens a page and clicks the query button with the
 * given form values; later clicks and postbacks reuse the same Site, so each posts the form as the
 * last response left it. Span rebuilds the exact markup of a label, so a total is checked as
 * rendered text inside the HTML. Rows are compared in the grid's order unless a test sorts them
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>The coated-part reports on tests/data/coated_*.sql.</summary>
    public class CoatedPartsTests
    {
        /// <summary>
        /// M prefixes posted field names; Grid is the client id of the data grid in the HTML.
        /// </summary>
        const string M = "ctl00$MainContent$", Grid = "ctl00_MainContent_gvData";

        static async Task<Site> Queried(string page, Dictionary<string, string> values)
        {
            var site = await Site.Opened(page);
            await site.Click(M + "ImgBtnQuery", values);
            return site;
        }

        /// <summary>
        /// The match is against the literal markup, so the span must be rendered with its id
        /// directly before the closing bracket and the text.
        /// </summary>
        static string Span(Site site, string id, string text) => "id=\"ctl00_MainContent_" + id + "\">" + text + "</span>";

        [Fact]
        public async Task CoatedQCByDayTakesTheStartDateAsEndDateAndAtMostOneDay()
        {
            var site = await Site.Opened("/Report/CoatedQCByDay.aspx");
            // A postback raised by the start-date field, with an empty argument, copies the start
            // date into the end-date field.
            await site.PostBack(M + "txtStartDate", "", new() { [M + "txtStartDate"] = "2026/02/10" });
            Assert.Equal("2026/02/10", site.FormFields()[M + "txtEndDate"]);
            // An end date one day before the start gets the first alert, and one day after the
            // start already gets the range alert, so only a same-day range passes.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = "2026/02/09" });
            Assert.Equal(new[] { "结束时间不能大于开始时间!" }, site.Alerts());
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = "2026/02/11" });
            Assert.Equal(new[] { "查询区间不得大于1天!" }, site.Alerts());
        }

        [Fact]
        public async Task CoatedQCByDaySumsEachQCRecordWithItsDayAndTimeAndExportsThem()
        {
            // The end hour 23 lets the query cover the whole day.
            var site = await Queried("/Report/CoatedQCByDay.aspx", new() { [M + "txtStartDate"] = "2026/02/10", [M + "txtEndDate"] = "2026/02/10", [M + "ddlEndTime"] = "23" });
            var rows = site.Table(Grid);
            // 4 rows: a header, two records and the total row.
            Assert.Equal(4, rows.Count);
            Assert.Contains(new[] { "2026/02/10", "09:15:00", "QC101", "D", "Q1001", "ML-C001", "CT-A1", "PD-01", "CS-X", "镀膜一组", "150", "147", "OK" }, rows);
            // Columns 10 and 11 hold the two quantities; their totals are 230 and 207.
            Assert.Equal(new[] { "合计", "230", "207" }, rows.Last().Where((c, i) => i is 0 or 10 or 11));

            await site.Click(M + "ImgBtnExport");
            // The sheet is the grid with the total row left out.
            Assert.Equal(rows.SkipLast(1), site.Sheet());
        }

        [Fact]
        public async Task CoatedPartPairOnStorageShowsTheShiftDaysRowsTotalsAndExport()
        {
            const string page = "/Report/CoatedPartPairOnStorageDataHistoryMaster.aspx";
            var site = await Queried(page, new() { [M + "txtDATE"] = "2026/02/12" });
            Assert.Contains("CO-02 镀膜日入库明细", site.Html);
            // Rows are checked in the grid's order, so MN-203 from the night shift comes before
            // the two day-shift rows.
            Assert.Equal(new[] { "MN-203", "MN-201", "MN-202" }, site.Table(Grid).Skip(1).Select(r => r[1]));
            Assert.Equal(new[] { "CS-P2", "MN-203", "CT-B2", "MC203-01", "1", "100", "镀膜二组", "夜班", "2026/2/11 22:00:00", "李四" }, site.Table(Grid)[1]);
            // The count label sums the quantity column: 100 for MN-203 plus 500 for the two
            // day-shift rows gives 600.
            Assert.Contains(Span(site, "lblCount", "600"), site.Html);
            Assert.Contains(Span(site, "lblOnStorage", "6"), site.Html);

            await site.Click(M + "ImgBtnExport");
            // The export file name is fixed as asserted and does not follow the page name.
            Assert.Equal("ProStorageReport.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // This grid has no total row, so the sheet equals the whole grid, header included.
            Assert.Equal(site.Table(Grid), site.Sheet());
        }

        [Fact]
        public async Task CoatedPartPairOnStorageDayAndNightShifts()
        {
            const string page = "/Report/CoatedPartPairOnStorageDataHistoryMaster.aspx";
            // Only day-shift rows remain and the count label falls to 500; the second query
            // switches the same form to the night shift.
            var site = await Queried(page, new() { [M + "txtDATE"] = "2026/02/12", [M + "ddlCoatedClass"] = "日班" });
            Assert.Equal(new[] { "MN-201", "MN-202" }, site.Table(Grid).Skip(1).Select(r => r[1]));
            Assert.Contains(Span(site, "lblCount", "500"), site.Html);
            await site.Click(M + "ImgBtnQuery", new() { [M + "ddlCoatedClass"] = "夜班" });
            Assert.Equal(new[] { "MN-203" }, site.Table(Grid).Skip(1).Select(r => r[1]));
        }

        [Fact]
        public async Task CoatedIncomePartHistoryShowsTheDaysRowsAndTotals()
        {
            var site = await Queried("/Report/CoatedIncomePartHistoryMaster.aspx", new() { [M + "txtDATE"] = "2026/02/13" });
            Assert.Contains("CO-01 镀膜日收料明细", site.Html);
            // Sorting on the first column makes the check independent of the grid's row order.
            Assert.Equal(new[] {
                new[] { "MN-301", "CT-B1", "MC301-01", "4", "400", "镀膜一组", "日班", "U301", "2026/2/13 10:00:00", "CS-P1", "张三" },
                new[] { "MN-302", "CT-B2", "MC302-02", "3", "300", "镀膜二组", "夜班", "U302", "2026/2/12 23:00:00", "CS-P2", "李四" } },
                site.Table(Grid).Skip(1).OrderBy(r => r[0]));
            // The totals sum both rows: 400 + 300 = 700 for the count, and 4 + 3 = 7 for the
            // second label.
            Assert.Contains(Span(site, "lblCount", "700"), site.Html);
            Assert.Contains(Span(site, "lblOnStorage", "7"), site.Html);

            await site.Click(M + "ImgBtnExport");
            Assert.Equal(site.Table(Grid), site.Sheet());
        }

        [Fact]
        public async Task CoatedIncomePartAndPairWantsADateAndAtMost24Hours()
        {
            const string page = "/Report/CoatedIncomePartAndPairOnStorageDataHistoryMaster.aspx";
            // With both dates empty the first alert is raised; dates two days apart are then
            // refused by the 24-hour alert.
            var site = await Queried(page, new() { [M + "txtDATE"] = "", [M + "txtOnStorageDate"] = "" });
            Assert.Equal(new[] { "收料和入库日期必须选择一个" }, site.Alerts());
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtDATE"] = "2026/02/11", [M + "txtOnStorageDate"] = "2026/02/13" });
            Assert.Equal(new[] { "时间差不能大于24小时" }, site.Alerts());
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtDATE"] = System.DateTime.Today.ToString("yyyy/MM/dd"), [M + "txtOnStorageDate"] = "" });
            Assert.Empty(site.Alerts());   // the receive date alone: to the end hour of today
            Assert.Equal("收料数量:0颗", site.Text("lblInCome"));
        }

        [Fact]
        public async Task CoatedIncomePartAndPairShowsThePairsOrTheSetsWithTheirTotalAndExports()
        {
            const string page = "/Report/CoatedIncomePartAndPairOnStorageDataHistoryMaster.aspx";
            // A receive date and a storage date one day apart give the two received pairs, 400 +
            // 300 = 700.
            var site = await Queried(page, new() { [M + "txtDATE"] = "2026/02/12", [M + "txtOnStorageDate"] = "2026/02/13" });
            Assert.Equal(new[] { new[] { "MN-301", "MC301-01", "400", "2026/02/13 10" }, new[] { "MN-302", "MC302-02", "300", "2026/02/12 23" } },
                site.Table(Grid).Skip(1));
            Assert.Equal("收料数量:700颗", site.Text("lblInCome"));
            await site.Click(M + "ImgBtnExport");
            Assert.Equal(site.Table(Grid), site.Sheet());

            // Switching to storage and sets fills the separate set grid, whose header and single
            // row are checked together with its label.
            await site.Click(M + "ImgBtnQuery", new() { [M + "ddlRewindAndStorage"] = "入库", [M + "ddlMATCHorSet"] = "套" });
            Assert.Equal(new[] { new[] { "配对", "入库数量（套）" }, new[] { "MC204-01", "1" } }, site.Table("ctl00_MainContent_gvSet"));
            Assert.Equal("入库数量:1套", site.Text("lblInComeSet"));
        }

        [Fact]
        public async Task CoatedBeforeCheckByDayShowsOnlyTheCountedReasonsAndTheTotalAndExports()
        {
            // Only the start date is posted; the page shows a single day.
            var site = await Queried("/Report_Coated/CoatedBeforeCheckDetailByDay.aspx", new() { [M + "txtStartDate"] = "2026/02/15" });
            Assert.Contains("C0-07 镀前检验日报表", site.Html);
            var rows = site.Table(Grid);
            // Only the three reason columns that have counts appear after the fixed columns.
            Assert.Equal(new[] { "检验时间", "班别", "产品", "镜片", "flare", "白点", "气泡" }, rows[0]);
            Assert.Equal(new[] { "2026/2/15 9:00:00", "日班", "镀膜镜片B1", "1", "5", "0", "0" }, rows[1]);
            // This grid has no total row, so three data rows follow the header.
            Assert.Equal(3, rows.Count - 1);
            Assert.Equal("12", site.Text("lblQuantity"));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("CoatedBeforeCheckDetailByDay.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            Assert.Equal(rows, site.Sheet());  // the grid as shown, without the hidden columns
        }

        [Fact]
        public async Task CoatedBeforeCheckMasterShowsDepartmentsOnlyTheCountedReasonsAndTheTotalAndExports()
        {
            const string page = "/Report_Coated/CoatedBeforeCheckDetailMaster.aspx";
            // The same start and end day pass here because the end hour 23 is posted.
            var site = await Queried(page, new() { [M + "txtStartDate"] = "2026/02/15", [M + "txtEndDate"] = "2026/02/15", [M + "ddlEndTime"] = "23" });
            Assert.Contains("C0-05 镀前检验明细", site.Html);
            var rows = site.Table(Grid);
            // The reason columns start at index 10, after the fixed columns.
            Assert.Equal(new[] { "flare", "白点", "气泡" }, rows[0].Skip(10));
            // rows[3] is the third data row.
            Assert.Equal(new[] { "2026/2/15 14:30:00", "日班", "C502", "镀前二组", "镀膜镜片B2", "A1B2C3D4", "2", "15", "4", "2", "0", "0", "4" }, rows[3]);
            Assert.Equal("12", site.Text("lblQuantity"));

            await site.Click(M + "ImgBtnExport");
            // The export file name is fixed as asserted, not derived from the page.
            Assert.Equal("AssemblyMTFFirstMaster.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            Assert.Equal(rows, site.Sheet());  // the grid as shown, without the hidden columns
        }

        [Fact]
        public async Task CoatedBeforeCheckMasterWantsTheEndAfterTheStart()
        {
            // With the same day and no end hour posted the end is not after the start, unlike the
            // query with end hour 23 above.
            var site = await Queried("/Report_Coated/CoatedBeforeCheckDetailMaster.aspx", new() { [M + "txtStartDate"] = "2026/02/15", [M + "txtEndDate"] = "2026/02/15" });
            Assert.Equal(new[] { "结束时间必须大于开始时间" }, site.Alerts());
        }
    }
}
