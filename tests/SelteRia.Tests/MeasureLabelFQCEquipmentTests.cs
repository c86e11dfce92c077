/*
 * Tests the measure-label print report, the daily lens FQC check-in report and the equipment
 * utilization report through a logged-in Site. Queried prefixes each condition name with the
 * content-area prefix before clicking query, so tests pass short field names. DataRows drops only
 * the header, since these grids have no total row in it, and Total reads the total label straight
 * from the HTML. Follow-up clicks post back on the same form, so earlier filters stay set unless a
 * later click overrides them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>Report/MeasureLabelPrintReportMaster, LensFQCCheckInByDayMaster and EquipmentUtilizationReport on
    /// tests/data/measure_label_print.sql, lens_fqc_check_in.sql and equipment_utilization.sql.</summary>
    public class MeasureLabelFQCEquipmentTests
    {
        const string M = "ctl00$MainContent$", Grid = "ctl00_MainContent_gvData";
        const string Label = "/Report/MeasureLabelPrintReportMaster.aspx", Fqc = "/Report/LensFQCCheckInByDayMaster.aspx",
            Eqp = "/Report/EquipmentUtilizationReport.aspx";

        static async Task<Site> Queried(string page, Dictionary<string, string> conditions)
        {
            var site = await Site.LoggedIn();
            await site.Get(page);
            await site.Click(M + "ImgBtnQuery", conditions.ToDictionary(kv => M + kv.Key, kv => kv.Value));
            return site;
        }

        static List<string[]> DataRows(Site site) => site.Table(Grid).Skip(1).ToList();

        /// <summary>
        /// If the label is not in the HTML the match fails and an empty string is returned.
        /// </summary>
        static string Total(Site site) => Regex.Match(site.Html, "id=\"ctl00_MainContent_lblTotalCount\">([^<]*)<").Groups[1].Value;

        [Fact]
        public async Task MeasureLabelsShowTheLabelsPrintedInTheDaysWithTheirWorkshopAndExportThem()
        {
            var site = await Queried(Label, new() { ["txtStartDate"] = "2026/04/08", ["txtEndDate"] = "2026/04/09" });
            Assert.Contains("量测标签打印明细查询", site.Html);
            var rows = DataRows(site);
            // Labels are sorted before comparing, while the type column below is compared in the
            // grid's order.
            Assert.Equal(new[] { "MLB0001", "MLB0002", "MLB0003", "MLB0004" }, rows.Select(r => r[1]).OrderBy(l => l));
            Assert.Equal(new[] { "P1", "P1", "P2", "Q1" }, rows.Select(r => r[0]));
            // rows[2] is compared cell by cell, with an empty last column.
            Assert.Equal(new[] { "P2", "MLB0002", "ML成型一课", "MLE02", "ML-1001-A", "MLPN02", "M2", "MLU01", "2026/4/8 7:00:00", "2026/4/8 9:30:00", "" }, rows[2]);

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("MeasureLabelPrintReportMaster.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            Assert.Equal(new[] { "量测类型", "标签号", "车间", "机台", "料号", "P条码", "模穴", "打印人员", "射出时间", "打印时间", "备注" }, sheet[0]);
            // 5 sheet rows: header plus the four labels.
            Assert.Equal(5, sheet.Count);
        }

        [Fact]
        public async Task MeasureLabelWorkshopListsItsMachinesAndPStarTakesEveryPType()
        {
            var site = await Site.LoggedIn();
            await site.Get(Label);
            Assert.Contains("<option value=\"ML无车间\">未设定车间</option>", site.Html);
            // Posting back the workshop list fills the machine list with that workshop's machines
            // only.
            await site.PostBack(M + "ddlAreaName", "", new() { [M + "ddlAreaName"] = "ML成型一课 A栋" });
            Assert.Contains("<option value=\"MLE02\">MLE02</option>", site.Html);
            Assert.DoesNotContain("MLE11", site.Html);
            // The wider range adds MLB0005, and the "P*" type choice keeps two of the four labels
            // seen in the first test.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/04/07", [M + "txtEndDate"] = "2026/04/09", [M + "ddlMeasureType"] = "P*" });
            Assert.Equal(new[] { "MLB0001", "MLB0002", "MLB0005" }, DataRows(site).Select(r => r[1]).OrderBy(l => l));
        }

        [Theory]
        [InlineData(Label, "txtEndDate", "2026/4/x", "结束日期格式错误！")]
        [InlineData(Fqc, "txtDate", "", "日期必须输入！")]
        [InlineData(Eqp, "txtDate", "", "日期必须输入！")]
        public async Task TheDateMustBeGiven(string page, string field, string value, string alert)
        {
            // Each page is queried with only this one field set; the alert is shown and no grid is
            // rendered.
            var site = await Queried(page, new() { [field] = value });
            Assert.Contains(alert, site.Alerts());
            Assert.DoesNotContain(Grid, site.Html);
        }

        [Fact]
        public async Task FqcCheckInSumsTheDaysSingleLensQCsByProductCustomerAndShiftAndExportsThem()
        {
            var site = await Queried(Fqc, new() { ["txtDate"] = "2026/04/15" });
            Assert.Contains("AS-23 单镜头FQC进站日报", site.Html);
            // Sorting by product, then by quantity text, gives a fixed order for the four rows.
            var rows = DataRows(site).OrderBy(r => r[3]).ThenBy(r => r[0]).ToList();
            Assert.Equal(new[] { "150", "日班", "LFCUST-A", "LFM1", "2026/04/15" }, rows[0]);
            Assert.Equal(new[] { "300", "夜班", "LFCUST-A", "LFM1", "2026/04/15" }, rows[1]);
            Assert.Equal(new[] { "400", "夜班", "LFCUST-B", "LFM1", "2026/04/15" }, rows[2]);
            Assert.Equal(new[] { "200", "日班", "LFCUST-A", "LFM2", "2026/04/15" }, rows[3]);
            Assert.Equal(4, rows.Count);
            // 150 + 300 + 400 + 200 = 1,050.
            Assert.Equal("1,050", Total(site));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("LensFQCCheckInByDayMaster.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            Assert.Equal(new[] { "进站数量", "班别", "客户", "产品", "日期" }, sheet[0]);
            // 5 sheet rows: header plus the four data rows.
            Assert.Equal(5, sheet.Count);
        }

        [Theory]
        [InlineData("1", "日班", "350")]
        [InlineData("2", "夜班", "700")]
        public async Task FqcCheckInShiftTakesItsHoursOnly(string shift, string name, string total)
        {
            // Shift "1" keeps 150 + 200 = 350 and shift "2" keeps 300 + 400 = 700, two rows each.
            var site = await Queried(Fqc, new() { ["txtDate"] = "2026/04/15", ["ddlShift"] = shift });
            Assert.Equal(2, DataRows(site).Count);
            Assert.All(DataRows(site), r => Assert.Equal(name, r[1]));
            Assert.Equal(total, Total(site));
        }

        [Fact]
        public async Task EquipmentUtilizationShowsTheDaysMachinesAndExportsThem()
        {
            var site = await Queried(Eqp, new() { ["txtDate"] = "2026/04/20" });
            Assert.Contains("Ot-02 各製程機台稼動率查詢(單日)日报", site.Html);
            var rows = DataRows(site);
            // 7 data rows; the sheet then holds these plus its header, 8 rows.
            Assert.Equal(7, rows.Count);
            Assert.Equal(new[] { "11.9", "99.7%", "日班", "EU-B01", "EU01黑料射出机", "2026/04/20" }, rows.Single(r => r[2] == "日班" && r[3] == "EU-B01"));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("EquipmentUtilizationReport.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            Assert.Equal(new[] { "运行时间(小时)", "稼动率", "班别", "机台编号", "机台名称", "日期" }, sheet[0]);
            Assert.Equal(8, sheet.Count);
        }

        [Fact]
        public async Task EquipmentUtilizationFiltersByShiftMachineAndProcess()
        {
            var site = await Queried(Eqp, new() { ["txtDate"] = "2026/04/20", ["ddlShift"] = "2" });
            Assert.Equal(new[] { "10.0", "83.7%", "夜班", "EU-B01" }, DataRows(site).Single().Take(4));
            // Shift "0" lifts the shift filter, and the machine number "EU-W" leaves only EU-W01.
            await site.Click(M + "ImgBtnQuery", new() { [M + "ddlShift"] = "0", [M + "txtEqpNo"] = "EU-W" });
            Assert.Equal("EU-W01", DataRows(site).Single()[3]);
            // Clearing the machine number and ticking the process boxes at indexes 0 and 5 leaves
            // three rows.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEqpNo"] = "", [M + "cblProcessType$0"] = "黑料射出机", [M + "cblProcessType$5"] = "其它" });
            Assert.Equal(new[] { "EU-B01", "EU-B01", "EU-X01" }, DataRows(site).Select(r => r[3]).OrderBy(n => n));
        }
    }
}
