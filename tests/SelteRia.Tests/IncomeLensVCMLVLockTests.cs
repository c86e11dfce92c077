/*
 * Tests the assembly income-lens reports by day, by hour and in detail, and the VCM and LV detail
 * reports, through a logged-in Site. Queried opens a report, sets the start date over any extra
 * values and clicks query. DataRows drops the header and total row, joins each row's cells with
 * "|" and sorts the strings, so data rows are compared regardless of the grid's order, while the
 * total row is read separately from the grid's last row. Export checks reuse the queried form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>Report/AssemblyIncomeLensByDay, ByHour and Detail on tests/data/assembly_income_lens.sql,
    /// VCMSingleLensDetail and LVLockFinishDetail on theirs.</summary>
    public class IncomeLensVCMLVLockTests
    {
        /// <summary>
        /// Client ids of the data grid and the hour chart in the HTML.
        /// </summary>
        const string Grid = "ctl00_MainContent_gvData", Chart = "ctl00_MainContent_DataChartLot";

        static async Task<Site> Queried(string page, string date, Dictionary<string, string> values = null)
        {
            var site = await Site.LoggedIn();
            await site.Get("/Report/" + page + ".aspx");
            // Values are copied before the start date is set, so the date wins over any start date
            // in values.
            await site.Click("ctl00$MainContent$ImgBtnQuery", new Dictionary<string, string>(values ?? new()) { ["ctl00$MainContent$txtStartDate"] = date });
            return site;
        }

        /// <summary>
        /// Each cell keeps its column position inside the joined string, so tests can split on "|"
        /// to reach a column.
        /// </summary>
        static string[] DataRows(Site site) => site.Table(Grid).Skip(1).SkipLast(1).Select(r => string.Join("|", r)).OrderBy(r => r).ToArray();

        [Fact]
        public async Task ByDaySumsTheShiftDayFrom20OClockTheDayBefore()
        {
            var site = await Queried("AssemblyIncomeLensByDay", "2026/02/10");
            Assert.Contains("组装镜片每日进站报表", site.Html);
            Assert.Equal(new[] { "20260210|IC5A|MA1|1,200|8|D|ICGRP2", "20260210|IC5A|MA1|2,000|15|N|ICGRP1", "20260210|IC5B|MB1|1,100|7|D|ICGRP2" }, DataRows(site));
            // Totals: 1,200 + 2,000 + 1,100 = 4,300 lenses and 8 + 15 + 7 = 30.
            Assert.Equal(new[] { "合计", "", "", "4,300", "30", "", "" }, site.Table(Grid).Last());

            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal("AssemblyIncomeLensByDay.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            Assert.Equal(new[] { "日期", "机种", "配对", "镜头数量", "黑料接料量", "班别", "班组" }, sheet[0]);
            // 4 sheet rows are the header and three data rows; the total row is not exported.
            Assert.Equal(4, sheet.Count);
            Assert.Contains(sheet, r => r.SequenceEqual(new[] { "20260210", "IC5A", "MA1", "2,000", "15", "N", "ICGRP1" }));
        }

        [Fact]
        public async Task DetailListsTheShiftDaysRowsWithTheirTotals()
        {
            var site = await Queried("AssemblyIncomeLensDetail", "2026/02/10");
            var rows = DataRows(site);
            // Column 14 holds the last field of each row; after sorting there are five rows.
            Assert.Equal(new[] { "AB5001", "AB5002", "AB5003", "AB5004", "AB5005" }, rows.Select(r => r.Split('|')[14]));
            Assert.Equal("2026/02/09|21:00:00|IC5A|MA1|1,500|BKP01|DC5001|10|F1|M1-1|E5001|张三|N|ICGRP1|AB5001", rows[0]);
            // Columns 0, 4 and 7 hold the label and the two totals.
            Assert.Equal(new[] { "合计", "4,300", "30" }, site.Table(Grid).Last().Where((c, i) => i is 0 or 4 or 7));

            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal("AssemblyIncomeLensDetail.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // 6 sheet rows: header plus the five data rows.
            Assert.Equal(6, site.Sheet().Count);
        }

        [Fact]
        public async Task ByHourChartsEachHourInThousandsAndExportsTheChart()
        {
            var site = await Queried("AssemblyIncomeLensByHour", "2026/02/10");
            var points = site.Table(Chart).Skip(1).ToList();
            // The chart has one point per hour, labelled "00" to "23" in order.
            Assert.Equal(Enumerable.Range(0, 24).Select(h => h.ToString("00")), points.Select(p => p[1]));
            // Only non-zero points are compared, as "hour value" in thousands.
            Assert.Equal(new[] { "03 0.5", "09 2", "19 0.3", "21 1.5" }, points.Where(p => p[2] != "0").Select(p => p[1] + " " + p[2]));

            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal("AssemblyIncomeLensByHour.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            Assert.Single(site.Workbook().GetAllPictures());
        }

        [Fact]
        public async Task ByHourAsksForANumericTarget()
        {
            var site = await Queried("AssemblyIncomeLensByHour", "2026/02/10", new() { ["ctl00$MainContent$TxtTargetValue"] = "x" });
            Assert.Contains("目标置请输入数字！", site.Alerts());
            // With a non-numeric target the chart table holds only its header row.
            Assert.Single(site.Table(Chart));
        }

        [Theory]
        [InlineData("VCMSingleLensDetail", "VCM单颗镜片明细报表", "VC7B", "2026/02/12", "2026/02/11|22:15:00|VCM0001", 3, "2,250")]
        [InlineData("LVLockFinishDetail", "LV锁付完成明细报表", "LV9B", "2026/02/14", "LV9001|E9001|09:10:00|2026/02/14", 2, "1,600")]
        public async Task DetailsListTheDaysRowsWithTheirDayTimeAndTotal(string page, string title, string type, string date, string first, int count, string total)
        {
            var site = await Queried(page, date);
            Assert.Contains(title, site.Html);
            // The type filter must list the given type as an option.
            Assert.Contains("<option value=\"" + type + "\">", site.Html);
            var rows = DataRows(site);
            Assert.Equal(count, rows.Length);
            Assert.StartsWith(first + "|", rows[0]);
            // Column 5 of the total row holds the quantity total.
            Assert.Equal(total, site.Table(Grid).Last()[5]);

            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal(page + ".xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The sheet has the header plus one row per data row, with no total row.
            Assert.Equal(count + 1, site.Sheet().Count);
        }

        [Fact]
        public async Task VCMDetailShowsARowWithoutQuantityAsZero()
        {
            var site = await Queried("VCMSingleLensDetail", "2026/02/13");
            // A row without a quantity is shown as 0, so the total is 999 + 0 = 999.
            Assert.Equal(new[] { "999", "0" }, DataRows(site).Select(r => r.Split('|')[5]));
            Assert.Equal("999", site.Table(Grid).Last()[5]);
        }
    }
}
