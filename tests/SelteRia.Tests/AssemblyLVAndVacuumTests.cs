/*
 * Test five report pages on assembly_lv_vacuum.sql: the LV move-station check in OK and NG modes,
 * LV sends to Q by FQC number or by tray, the Lens and LV vacuum output per shift, and the vacuum
 * barcode report. Each test opens a page through Site.Opened, queries with the fields it sets, and
 * checks grid rows, label totals and usually the export. AssertExport takes the header and one row
 * from the grid as shown, so the sheet must match the grid.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>The assembly LV and vacuum pages on tests/data/assembly_lv_vacuum.sql (query date 2026/03/17).</summary>
    public class AssemblyLVAndVacuumTests
    {
        /// <summary>
        /// M prefixes posted control names; Grid is the HTML id of the default result grid.
        /// </summary>
        const string M = "ctl00$MainContent$", Grid = "ctl00_MainContent_gvData";

        static async Task AssertExport(Site site, string fileName, string[] header, string[] row)
        {
            await site.Click(M + "ImgBtnExport");
            Assert.Equal(fileName, site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            Assert.Equal(header, sheet[0]);
            // Matches the row anywhere in the sheet by cell sequence, so its position does not
            // matter.
            Assert.Contains(sheet, r => r.SequenceEqual(row));
        }

        [Fact]
        public async Task MoveStationOkQueryShowsEachLotsQuantityLessItsDefects()
        {
            var site = await Site.Opened("/Report_AssemblyLV/AssemblyLVMoveStationCheckDetailReportMaster.aspx");
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtQueryDate"] = "2026/03/17" });
            Assert.Equal(new[] {
                new[] { "LV7-001", "U701", "2026/3/16 21:00:00", "LV7A", "N", "D7A", "100" },
                new[] { "LV7-002", "U702", "2026/3/17 9:00:00", "LV7A", "D", "D7B", "190" },
                new[] { "LV7-003", "U701", "2026/3/17 10:00:00", "LV7B", "D", "D7A", "146" },
                new[] { "LV7-005", "U702", "2026/3/17 11:00:00", "LV7B", "D", "D7B", "120" } }, site.Table(Grid).Skip(1));
            Assert.Equal("436", site.Text("lblQuantity"));
            // rows[4] is the last data row, LV7-005; index 0 is the header.
            await AssertExport(site, "AssemblyLVMoveStationCheckDetailReportMaster.xls", site.Table(Grid)[0], site.Table(Grid)[4]);
        }

        [Fact]
        public async Task MoveStationNgQueryShowsTheNgRowsAndTheDefectTotals()
        {
            var site = await Site.Opened("/Report_AssemblyLV/AssemblyLVMoveStationCheckDetailReportMaster.aspx");
            Assert.Contains("AS-27 組立L+V製程特性傾斜明細", site.Html);
            // Choosing NG shows the results in gvNGData instead of gvData.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtQueryDate"] = "2026/03/17", [M + "rbtResult"] = "NG" });
            var rows = site.Table("ctl00_MainContent_gvNGData");
            Assert.Equal(new[] { "LV7-002", "U702", "2026/3/17 9:00:00", "200", "LV7A", "D", "D7B", "NG7-002", "3", "2", "1", "4" }, rows[1]);
            Assert.Equal(new[] { "LV7-002", "LV7-003" }, rows.Skip(1).Select(r => r[0]));
            // 14 is the sum of the four defect totals: 4+3+2+5.
            Assert.Equal(new[] { "14", "Tilt不良数量:4PCS", "特性不良数量:3PCS", "锁配不良数量:2PCS", "外觀不良数量:5PCS" },
                site.Texts("lblQuantity", "lblTiltQty", "lblCharacterQty", "lblSuPiQty", "lblAppearQty"));
            // The closing quote limits the match to the exact id attribute, not longer ids that
            // begin with it.
            Assert.DoesNotContain(Grid + "\"", site.Html);
            await site.Click(M + "ImgBtnExport");
            Assert.Equal(rows, site.Sheet());  // the grid as shown, without the column the page hides, the NG sum
        }

        [Theory]
        [InlineData("2026/03/18", new[] { "LV7-004", "LV7-006", "LV7-007" }, new[] { "22", "Tilt不良数量:7PCS", "特性不良数量:5PCS", "锁配不良数量:5PCS", "外觀不良数量:5PCS" })]
        [InlineData("2026/03/19", new[] { "LV7-008" }, new[] { "0", "Tilt不良数量:0PCS", "特性不良数量:0PCS", "锁配不良数量:0PCS", "外觀不良数量:0PCS" })]
        public async Task MoveStationNgTotalsAreOfTheRowsShownCountingNoCountsAsZero(string date, string[] lots, string[] totals)
        {
            var site = await Site.Opened("/Report_AssemblyLV/AssemblyLVMoveStationCheckDetailReportMaster.aspx");
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtQueryDate"] = date, [M + "rbtResult"] = "NG" });
            // No alert: dates with uncounted defects must still query.
            Assert.Empty(site.Alerts());
            // Sorted, so the check ignores the grid's row order.
            Assert.Equal(lots, site.Table("ctl00_MainContent_gvNGData").Skip(1).Select(r => r[0]).OrderBy(l => l));
            // For 2026/03/18: 7+5+5+5 = 22; for 2026/03/19 every total is 0.
            Assert.Equal(totals, site.Texts("lblQuantity", "lblTiltQty", "lblCharacterQty", "lblSuPiQty", "lblAppearQty"));
        }

        [Fact]
        public async Task LVtoQQueryByFqcNumberSumsItsLotsAndExports()
        {
            var site = await Site.Opened("/Report_AssemblyLV/AssemblyLVtoQReportMaster.aspx");
            Assert.Contains("AS-06 L+V成品送Q明细查询", site.Html);
            // The default query type groups by FQC number.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtQueryDate"] = "2026/03/17" });
            var rows = site.Table(Grid);
            Assert.Equal(new[] { "FQC单号", "工单", "机种", "GSEO料号", "客户", "班组", "送Q盘数", "送Q数量", "班别", "送Q时间" }, rows[0]);
            Assert.Equal(new[] { "FQC7-02", "WO7-2", "LV7B", "GP7B1", "CUS7B", "B7", "2", "160", "夜班", "2026/3/16 22:00:00" }, rows[1]);
            Assert.Equal(new[] { "FQC7-01", "WO7-1", "LV7A", "GP7A1", "CUS7A", "A7", "2", "220", "日班", "2026/3/17 9:00:00" }, rows[2]);
            // Header and two FQC numbers; the label 380 below is 160+220.
            Assert.Equal(3, rows.Count);
            Assert.Equal("380", site.Text("lblCount"));
            await AssertExport(site, "AssemblyLVtoQReport.xls", rows[0], rows[2]);
        }

        [Fact]
        public async Task LVtoQByTrayNarrowsProductCustomerAndPartAndCountsEachLotsSends()
        {
            var site = await Site.Opened("/Report_AssemblyLV/AssemblyLVtoQReportMaster.aspx");
            // Switching the query type to P (tray) posts back and relabels the number field 盘号.
            await site.PostBack(M + "rbtnQueryType", "", new() { [M + "rbtnQueryType"] = "P" });
            Assert.Equal("盘号", site.Text("lblLOTNO"));
            // The product choice narrows the customer list, and the customer choice narrows the
            // part numbers; each check looks for an option that should be gone.
            await site.PostBack(M + "ddlProduct", "", new() { [M + "ddlProduct"] = "LV7-S2" });
            Assert.DoesNotContain("CUS7A", site.Html);
            await site.PostBack(M + "ddlCustomer", "", new() { [M + "ddlCustomer"] = "CUS7B" });
            Assert.DoesNotContain("GP7A1", site.Html);
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtQueryDate"] = "2026/03/17", [M + "ddlGSEOPN"] = "GP7B1", [M + "ddlWorkType"] = "夜班" });
            var rows = site.Table(Grid);
            // In tray mode column 6 counts sends (送Q次数) instead of trays.
            Assert.Equal(new[] { "盘号", "送Q次数" }, new[] { rows[0][0], rows[0][6] });
            Assert.Equal(new[] { "LOT7-03", "WO7-2", "LV7B", "GP7B1", "CUS7B", "B7", "2", "80", "夜班", "2026/3/16 22:00:00" }, rows.Skip(1).Single());
            Assert.Equal("160", site.Text("lblCount"));
        }

        [Fact]
        public async Task LensToVacuumQueryGroupsTheDaysBoxesByShiftAndExports()
        {
            var site = await Site.Opened("/Report/LensToVacuumReportMaster.aspx");
            Assert.Contains("AS-02 Lens抽真空产出日报表", site.Html);
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtDate"] = "2026/03/17" });
            var rows = site.Table(Grid);
            Assert.Equal(new[] { "日期", "机种", "客户", "班别", "真空包数", "每包数量", "数量" }, rows[0]);
            // Columns 1, 3, 4, 5 and 6 are type, shift, boxes, quantity per box and quantity;
            // sorted so the grid order does not matter.
            Assert.Equal(new[] { "LV7A 夜班 1 40 40", "LV7A 日班 2 60 110", "LV7B 日班 1 30 30" },
                rows.Skip(1).Select(r => string.Join(" ", r[1], r[3], r[4], r[5], r[6])).OrderBy(r => r));
            Assert.All(rows.Skip(1), r => Assert.Equal("2026/03/17", r[0]));
            // 180 is 40+110+30.
            Assert.Equal("180", site.Text("lblQuantity"));
            await AssertExport(site, "LensToVacuumReportMaster.xls", rows[0], rows[1]);
        }

        [Fact]
        public async Task LensToVacuumNightShiftRunsFromEightInTheEveningBefore()
        {
            var site = await Site.Opened("/Report/LensToVacuumReportMaster.aspx");
            // Shift value "2" keeps only the night-shift (夜班) row.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtDate"] = "2026/03/17", [M + "ddlShift"] = "2" });
            Assert.Equal(new[] { "2026/03/17", "LV7A", "CUS7A", "夜班", "1", "40", "40" }, site.Table(Grid).Skip(1).Single());
            Assert.Equal("40", site.Text("lblQuantity"));
        }

        [Fact]
        public async Task LVToVacuumQueryGroupsTheDaysBoxesByShiftAndExports()
        {
            var site = await Site.Opened("/Report/LVToVacuumReportMaster.aspx");
            Assert.Contains("AS-03 L+V抽真空产出日报表", site.Html);
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtDate"] = "2026/03/17" });
            var rows = site.Table(Grid);
            Assert.Equal(new[] { "LV7A 日班 1 25 50", "LV7B 夜班 2 35 50" },
                rows.Skip(1).Select(r => string.Join(" ", r[1], r[3], r[4], r[5], r[6])).OrderBy(r => r));
            // 100 is 50+50.
            Assert.Equal("100", site.Text("lblQuantity"));
            await AssertExport(site, "LVToVacuumReportMaster.xls", rows[0], rows[1]);
        }

        [Fact]
        public async Task VacuumBarCodeAsksForBothDatesInOrderAndAtMostADayApart()
        {
            var site = await Site.Opened("/Report/VacuumBarCodeReport.aspx");
            Assert.Contains("真空条码报表", site.Html);
            Assert.Contains("<option value=\"GP7V2\">GP7V2</option>", site.Html);
            // Each later click keeps the fields set before it, so the start date stays 2026/03/17
            // while only the end date changes.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "" });
            Assert.Contains("开始日期必须输入！", site.Alerts());
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/17" });    // the start date changed: copied to the end date
            Assert.Equal("2026/03/17", site.FormFields()[M + "txtEndDate"]);
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = "" });
            Assert.Contains("结束日期必须输入！", site.Alerts());
            // 2026/03/16 lies before the start; 2026/03/18 is more than a day after it.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = "2026/03/16" });
            Assert.Contains("结束时间不能大于开始时间!", site.Alerts());
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = "2026/03/18" });
            Assert.Contains("查询区间不得大于1天!", site.Alerts());
        }

        [Fact]
        public async Task VacuumBarCodeListsTheDaysBagsWithTheirTotalsAndExportsThem()
        {
            var site = await Site.Opened("/Report/VacuumBarCodeReport.aspx");
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/17", [M + "txtEndDate"] = "2026/03/17" });
            var rows = site.Table(Grid);
            // Columns 1, 2, 7 and 9 of the data rows, without the header and the total row.
            Assert.Equal(new[] { "BAG7-01 D 500 5", "BAG7-02 N 300 3" }, rows.Skip(1).SkipLast(1).Select(r => string.Join(" ", r[1], r[2], r[7], r[9])));
            // 800 is 500+300 and 8 is 5+3.
            Assert.Equal(new[] { "合计", "800", "8" }, new[] { rows.Last()[0], rows.Last()[7], rows.Last()[9] });
            // rows[1] is BAG7-01, the first data row.
            await AssertExport(site, "VacuumBarCodeReport.xls", rows[0], rows[1]);
        }
    }
}
