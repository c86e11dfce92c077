/*
 * Exercises four warehouse and shipping report pages on a seeded data set: each test logs in,
 * opens a report, fills its conditions and clicks the query image button, then checks the grid,
 * summary labels, alerts or the exported workbook. Queried prefixes each condition key with the
 * content placeholder's name prefix, so callers pass bare control ids. DataRows drops the grid's
 * header row. Exported clicks the export button and checks the attachment's file name before
 * reading the first sheet. Later clicks post back the page the previous step left, so earlier
 * filters carry over.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>The storage and shipping reports on tests/data/storage_shipping.sql.</summary>
    public class StorageShippingTests
    {
        /// <summary>
        /// M is the name prefix of the main content controls in posted field names; Grid is the
        /// client id of the results grid, with underscores as rendered in id attributes.
        /// </summary>
        const string M = "ctl00$MainContent$", Grid = "ctl00_MainContent_gvData";

        static async Task<Site> Queried(string page, string title, Dictionary<string, string> conditions)
        {
            var site = await Site.LoggedIn();
            await site.Get("/Report/" + page + ".aspx");
            Assert.Contains(title, site.Html);
            // An image-button click posts Name.x and Name.y; a condition key such as txtStartDate
            // is posted as ctl00$MainContent$txtStartDate.
            await site.Click(M + "ImgBtnQuery", conditions.ToDictionary(kv => M + kv.Key, kv => kv.Value));
            return site;
        }

        /// <summary>
        /// Only the header is dropped; a total row, where the grid has one, stays last.
        /// </summary>
        static List<string[]> DataRows(Site site) => site.Table(Grid).Skip(1).ToList();

        static async Task<List<string[]>> Exported(Site site, string fileName)
        {
            await site.Click(M + "ImgBtnExport");
            // The file name in Content-Disposition arrives URL-encoded, so it is decoded before
            // comparing, which matters for names with Chinese characters.
            Assert.Equal(fileName, WebUtility.UrlDecode(site.Response.Content.Headers.ContentDisposition.FileName));
            return site.Sheet();
        }

        [Fact]
        public async Task ProStorageShowsTheDaysBoxesWithTheInnerBoxQuantityOnceAndTheOuterBoxTotal()
        {
            var site = await Queried("ProStorageReport", "成品库存报表", new() { ["txtStartDate"] = "2026/04/01" });
            // The last grid row is the total: only the cell at index 7 holds the summed quantity,
            // with a thousands separator.
            Assert.Equal(new[] { "合计", "", "", "", "", "", "", "1,700", "", "", "", "", "" }, site.Table(Grid).Last());
            // A GridView sort is a postback with the argument Sort$ followed by the column, which
            // makes the row order by lot number predictable below.
            await site.PostBack(M + "gvData", "Sort$lot_no");
            var rows = DataRows(site).SkipLast(1).ToList();
            Assert.Equal(new[] { "SS-IB01", "SS-L01", "500", "SS-M1", "SSCUST", "SS-PN1", "SS-OB01", "300", "SS-CP1", "SSU1", "2026/4/1 9:10:00", "10:00", "D" }, rows[0]);
            // SkipLast(1) already removed the total row, so rows here are the two lots after the
            // first.
            Assert.Equal(new[] { "", "1,200" }, rows.Skip(1).Select(r => r[2]));   // the second lot of SS-IB01 leaves its quantity blank

            var sheet = await Exported(site, "成品库存报表ProStorageReport.xls");
            Assert.Equal(new[] { "内盒条码", "批号", "内盒数量" }, sheet[0].Take(3));
            // The lot numbers are sorted before comparing, so the check does not rely on the sheet
            // keeping the grid's sort.
            Assert.Equal(new[] { "SS-L01", "SS-L02", "SS-L03" }, sheet.Skip(1).Take(3).Select(r => r[1]).OrderBy(l => l));

            // The posted form keeps the date of the previous query and only changes ddlShift.
            await site.Click(M + "ImgBtnQuery", new() { [M + "ddlShift"] = "N" });
            Assert.Equal(new[] { "SS-IB02", "1,200" }, new[] { DataRows(site)[0][0], site.Table(Grid).Last()[7] });
            // Clearing the start date must be refused with an alert instead of a query.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "" });
            Assert.Contains("开始日期必须输入！", site.Alerts());
        }

        [Fact]
        public async Task LensToQCShowsTheWorkingDaysLotsWithTheirQuantityAndQCNumbers()
        {
            var site = await Queried("LensToQCHistoryMaster", "AS-01 单镜头送Q日查询", new() { ["txtDATE"] = "2026/04/02" });
            Assert.Equal(new[] { "SS-LOT1", "SS-LOT2", "SS-LOT3" }, DataRows(site).Select(r => r[1]));
            Assert.Equal(new[] { "SSQ1", "SS-LOT1", "SSWO1", "SS-M1", "MC01-A", "300", "1", "SSCUST", "组装一课", "SS甲班", "夜班", "2026/4/1 22:00:00" }, DataRows(site)[0]);
            // Texts reads each label as the text between its tag and the next tag, in the order
            // given.
            Assert.Equal(new[] { "650", "2", "3" }, site.Texts("lblLENSQTY", "lblLENSTOQCOUNT", "lblNumber0fDiscs"));
            // Four sheet rows: the header and the three lots.
            Assert.Equal(4, (await Exported(site, "ProStorageReport.xls")).Count);
        }

        [Theory]
        [InlineData("日班", "150", "1", "1")]
        [InlineData("夜班", "500", "1", "2")]
        public async Task LensToQCShiftTakesItsHalfOfTheWorkingDay(string shift, string qty, string qcNumbers, string lots)
        {
            // The two shift cases add up to the whole day: 150 + 500 gives 650, 1 + 1 QC numbers
            // give 2, and 1 + 2 lots give 3.
            var site = await Queried("LensToQCHistoryMaster", "AS-01 单镜头送Q日查询", new() { ["txtDATE"] = "2026/04/02", ["ddlCoatedClass"] = shift });
            Assert.Equal(new[] { qty, qcNumbers, lots }, site.Texts("lblLENSQTY", "lblLENSTOQCOUNT", "lblNumber0fDiscs"));
        }

        [Fact]
        public async Task LensToQCAsksForAWellFormedDate()
        {
            // Month 13 and day 45 make the date malformed.
            var site = await Queried("LensToQCHistoryMaster", "AS-01 单镜头送Q日查询", new() { ["txtDATE"] = "2026/13/45" });
            Assert.Contains("日期格式错误！", site.Alerts());
        }

        [Fact]
        public async Task G05SumsTheWorkingDaysMaterialPerHourAndExportsIt()
        {
            // The working day of 2026/04/03 starts the evening before, so the row at hour 21 of
            // 04/02 is included.
            var site = await Queried("G05SendMaterialReportMaster", "WH-03 G05仓发料日报表", new() { ["txtDate"] = "2026/04/03", ["ddlProduct"] = "SS-M1" });
            Assert.Equal(new[] {
                new[] { "2026-04-02 21", "SSWO1", "夜班", "SS-M1", "SSMC1", "160", "90" },
                new[] { "2026-04-03 09", "SSWO2", "日班", "SS-M1", "SSMC2", "200", "0" } }, DataRows(site));
            // The labels sum the two rows: 160 + 200 = 360 and 90 + 0 = 90.
            Assert.Equal(new[] { "360", "90" }, site.Texts("lblWhiteQty", "lblBlackQty"));
            // Three sheet rows: the header and the two data rows.
            Assert.Equal(3, (await Exported(site, "G05SendMaterialReportMaster.xls")).Count);

            await site.Click(M + "ImgBtnQuery", new() { [M + "ddlShift"] = "2" });   // the night shift: 20:00 of the day before to 08:00
            Assert.Equal("SSWO1", DataRows(site).Single()[1]);
        }

        [Fact]
        public async Task WarehouseShowsTheDaysShippedBoxesAndTheirQuantity()
        {
            var site = await Queried("WarehouseSendLVReportMaster", "WH-02 成品出货明细", new() { ["txtQueryDate"] = "2026/04/04" });
            var rows = DataRows(site);
            // The column at index 10 tells the three shipped rows apart.
            Assert.Equal(new[] { "SSVCM1", "SSVCM2", "SSVCM3" }, rows.Select(r => r[10]));
            Assert.Equal(new[] { "2026/4/4 10:00:00", "2026-04-04", "SSA班", "SSSHIPBC1", "日班", "SSPKG1", "SS-M1", "SSCUST", "SS-PN1", "SS-CP1", "SSVCM1", "100", "首批" }, rows[0]);
            // The label sums the three rows' quantities, of which the first holds 100.
            Assert.Equal(new[] { "330" }, site.Texts("lblQuantity"));
            Assert.Equal(4, (await Exported(site, "WarehouseSendLVReportMaster.xls")).Count);
        }

        [Fact]
        public async Task WarehouseProductListsItsCustomersAndPartNumbersAndTheTeamIsMatchedInCapitals()
        {
            var site = await Site.LoggedIn();
            await site.Get("/Report/WarehouseSendLVReportMaster.aspx");
            // Each dropdown's auto postback sends its new value with the event target naming it;
            // the product fills the customer list, and the customer then fills the part numbers
            // checked next.
            await site.PostBack(M + "ddlProduct", "", new() { [M + "ddlProduct"] = "SSP1" });
            await site.PostBack(M + "ddlCustomer", "", new() { [M + "ddlCustomer"] = "SSCUST" });
            Assert.Contains("<option value=\"SS-PN1\">", site.Html);
            // The team is given in lowercase and must still match its one row, whose quantity 80
            // the label then shows.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtQueryDate"] = "2026/04/04", [M + "ddlGSEOPN"] = "SS-PN1", [M + "txtTeam"] = "ssb" });
            Assert.Equal("SSVCM3", DataRows(site).Single()[10]);
            Assert.Equal(new[] { "80" }, site.Texts("lblQuantity"));
        }
    }
}
