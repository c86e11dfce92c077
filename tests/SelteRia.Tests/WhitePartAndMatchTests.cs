/*
 * Tests the white part, match WIP, white QC and match label resume reports, each from a logged-in
 * session opened on the page. Queries go through the image button, grids are read by client ids
 * built from C, and exports are compared with the grid or checked for pictures. Theory cases share
 * validation across two pages, where a date box's auto postback runs before the query. The match
 * label tests post TabContainer1 to pick a tab before querying, so the query and the export follow
 * the active tab.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>The white part and match reports on tests/data/white_part_match.sql, white_qc_report.sql,
    /// match_single_wip.sql and match_label_resume.sql.</summary>
    public class WhitePartAndMatchTests
    {
        /// <summary>
        /// M prefixes posted control names; C prefixes the rendered client ids of the same
        /// controls.
        /// </summary>
        const string M = "ctl00$MainContent$", C = "ctl00_MainContent_";

        [Fact]
        public async Task PerHourChartShowsTheHoursQuantitiesInThousandsAndExportsIt()
        {
            var site = await Site.Opened("/Report/WhitePartMatchQueryPerHour.aspx");
            Assert.Contains("白件配对每小时报表", site.Html);
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/17", [M + "txtEndDate"] = "2026/03/17" });
            // The chart data renders as a table; without its header it has one row per hour of the
            // day.
            var points = site.Table(C + "DataChartLot").Skip(1).ToList();
            Assert.Equal(24, points.Count);
            // Hour 08 shows 1.5, the quantity in thousands.
            Assert.Equal(new[] { "产出数量", "08", "1.5" }, points[8]);
            Assert.Equal(new[] { "2.4", "0.8" }, new[] { points[13][2], points[21][2] });
            // Of the 24 hours, only 08, 13 and 21 have output, leaving 21 zeros.
            Assert.Equal(21, points.Count(p => p[2] == "0"));

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("WhitePartMatchQueryPerHour.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The workbook carries the chart as its one picture; Workbook reads Body, which Read
            // filled because the response was not text.
            Assert.Single(site.Workbook().GetAllPictures());
        }

        [Theory]
        [InlineData("/Report/WhitePartMatchQueryPerHour.aspx", "2026/03/17", "10", "09", "结束时间不能大于开始时间!")]
        [InlineData("/Report/WhitePartMatchQueryPerHour.aspx", "2026/03/18", "10", "11", "查询区间不得大于1天!")]
        [InlineData("/Report/WhitePartMatchStorageDetail.aspx", "2026/03/17", "10", "09", "结束时间不能大于开始时间!")]
        [InlineData("/Report/WhitePartMatchStorageDetail.aspx", "2026/03/18", "10", "11", "查询区间不得大于1天!")]
        public async Task TheHourRangeMustRunForwardAndSpanAtMostADay(string page, string endDate, string fromHour, string toHour, string alert)
        {
            var site = await Site.Opened(page);
            await site.PostBack(M + "txtStartDate", "", new() { [M + "txtStartDate"] = "2026/03/17" });   // as the date box's auto postback: the end date follows
            // In the first cases the end date equals the start but hours run 10 to 09, backward;
            // in the others the end is the next day at 11, a span of 25 hours.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtEndDate"] = endDate, [M + "ddlStartTime"] = fromHour, [M + "ddlEndTime"] = toHour });
            Assert.Contains(alert, site.Alerts());
        }

        [Fact]
        public async Task PerHourTargetValueMustBeANumber()
        {
            var site = await Site.Opened("/Report/WhitePartMatchQueryPerHour.aspx");
            // A target value of x is not a number.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/17", [M + "txtEndDate"] = "2026/03/17", [M + "TxtTargetValue"] = "x" });
            Assert.Contains("目标置请输入数字！", site.Alerts());
        }

        [Theory]
        [InlineData("/Report/WhitePartMatchStorageByDay.aspx", "白件配对每日库存报表", "WPM-A", "WG2|D|WPM-A|MC01|2,400", 3, "3,900")]
        [InlineData("/Report/WhitePartMatchStorageDetail.aspx", "白件配对库存明细报表", "WPM-B", "21:30:00|WG2|N|WPM-B|E1003|MC03|CS-3|L2-004|800", 4, "4,700")]
        public async Task StoragePagesListTheirRowsWithTheirTotalAndExportThem(string page, string title, string type, string row, int count, string total)
        {
            var site = await Site.Opened(page);
            Assert.Contains(title, site.Html);
            // The type dropdown lists the seeded type before any query.
            Assert.Contains("<option value=\"" + type + "\">", site.Html);

            // ddlEndTime 23 stretches the range to the end of the day, so every row of 2026/03/17
            // falls inside.
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/17", [M + "txtEndDate"] = "2026/03/17", [M + "ddlEndTime"] = "23" });
            var rows = site.Table(C + "gvData");
            // Rows are the header, count data rows and the total row.
            Assert.Equal(count + 2, rows.Count);
            // Cells are joined with | so each whole row is matched as one string.
            Assert.Contains(row, rows.Select(r => string.Join("|", r)));
            Assert.Equal(new[] { "合计", total }, new[] { rows.Last()[0], rows.Last().Last() });

            await site.Click(M + "ImgBtnExport");
            // The sheet must equal the grid without its total row, cell text for cell text, since
            // Table and Sheet both yield strings.
            Assert.Equal(rows.SkipLast(1), site.Sheet());
        }

        [Fact]
        public async Task MatchSingleWIPListsTheRowsByTheRowsPerPageChosenWithTheirTotalAndExportsThem()
        {
            var site = await Site.Opened("/Report/MatchSingleWIP.aspx");
            Assert.Contains("配对单颗在制报表", site.Html);
            Assert.Contains("<option value=\"MSW-A\">", site.Html);
            // The rows-per-page dropdown posts back on change, setting the page size before the
            // query.
            await site.PostBack(M + "ddltopN", "", new() { [M + "ddltopN"] = "15" });
            await site.Click(M + "ImgBtnQuery");
            var rows = site.Table(C + "gvData");
            Assert.Equal(15, rows.Count);   // the header, the 13 rows on one page of 15, the total
            Assert.Contains("2026/03/17|09:10:00|D|白料|MSW-A|P01|MT1|8|H1|2|160", rows.Select(r => string.Join("|", r)));
            Assert.Contains("2026/03/18|10:00:00|D|白料|MSW-C|P03|MT3|4|H11|0|0", rows.Select(r => string.Join("|", r)));   // no quantities
            // The total row sums the columns at 9 and 10 over all rows: 13 and 300.
            Assert.Equal(new[] { "合计", "13", "300" }, new[] { rows.Last()[0], rows.Last()[9], rows.Last()[10] });

            await site.Click(M + "ImgBtnExport");
            Assert.Equal(rows.SkipLast(1), site.Sheet());
        }

        [Fact]
        public async Task WhiteQCShowsTheShiftDaysMachinesWithRatesAndTotalsAndExportsThem()
        {
            var site = await Site.Opened("/Report/WhiteQCReport.aspx");
            Assert.Contains("白件QC报表", site.Html);
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/17" });
            var rows = site.Table(C + "gvData");
            // Four rows: the header, WQ01, WQ02 and the total.
            Assert.Equal(4, rows.Count);
            Assert.Equal(new[] { "WQ01", "WQA-F100*8M1", "白料", "36", "100", "8", "6", "9,280", "6,975", "7.0", "0.8", "0.1", "10", "20", "50", "3", "D", "新" },
                rows.Single(r => r[0] == "WQ01"));
            var cycle0 = rows.Single(r => r[0] == "WQ02");   // a cycle of 0 gives 0 for what is due and the rates
            Assert.Equal(new[] { "0", "0", "500", "0.0" }, new[] { cycle0[6], cycle0[7], cycle0[8], cycle0[9] });
            // Totals add both machines: 8 + 4 = 12 at index 5, 6,975 + 500 = 7,475 at index 8; the
            // rate columns stay blank.
            Assert.Equal(new[] { "合计", "", "", "", "", "12", "6", "9,280", "7,475", "", "", "", "15", "25", "60", "4", "", "" }, rows[3]);

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("WhiteQCReport.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            // The sheet holds the header and the two machines, without the total row.
            Assert.Equal(3, sheet.Count);
            Assert.Equal("实剪总片量", sheet[0][8]);
            // The exported cell is plain text from NPOI, so 500 has no separator.
            Assert.Equal("500", sheet.Single(r => r[0] == "WQ02")[8]);
        }

        [Fact]
        public async Task MatchLabelAsksForAWellFormedLabel()
        {
            var site = await Site.Opened("/Report/MatchLabelResumeReportMaster.aspx");
            Assert.Contains("AS-09 大传票履历查询", site.Html);
            // Querying with no label asks for one; the second label, two characters shorter than
            // the well-formed one used elsewhere, is refused.
            await site.Click(M + "ImgBtnQuery");
            Assert.Contains("请输入大传票！", site.Alerts());
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtMatchNO"] = "MZ10000202603170" });
            Assert.Contains("输入的大传票格式不正确！", site.Alerts());
        }

        [Fact]
        public async Task MatchLabelAssemblyTabChosenInTheBrowserIsQueried()
        {
            var site = await Site.Opened("/Report/MatchLabelResumeReportMaster.aspx");
            // the hidden field as the 组装目视履历 header's click script sets it, with no postback of its own
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtMatchNO"] = "MZ1000020260317001", [M + "TabContainer1"] = "1" });
            // The returned page keeps the chosen tab in its hidden field, read back through
            // FormFields.
            Assert.Equal("1", site.FormFields()[M + "TabContainer1"]);
            // Index 1 is the first data row after the table's header.
            Assert.Equal(new[] { "AL-01", "MC-77", "AS09" }, site.Table(C + "assemblyData")[1].Take(3));
        }

        [Fact]
        public async Task MatchLabelTabsShowItsFirstQCsAssemblyAndLensesAndExportTheActiveOne()
        {
            var site = await Site.Opened("/Report/MatchLabelResumeReportMaster.aspx");
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtMatchNO"] = "MZ1000020260317001" });
            var qc = site.Table(C + "gvData").Skip(1).ToList();
            Assert.Equal(new[] { "2026/3/17 9:00:00", "MZ1000020260317001", "MC-77", "AS01", "E2001", "张三", "50", "0.95", "0.96", "48", "2", "OK" }, qc[0]);
            Assert.Equal(new[] { "AS02", "李四", "4" }, new[] { qc[1][3], qc[1][5], qc[1][10] });
            // 84 OK plus 6 NG make the 90 quantity, and 84 / 90 gives the 93.3% yield.
            Assert.Equal(new[] { "90", "84", "6", "93.3%" }, site.Texts("lblQuantity", "lblOKQTY", "lblNGQTY", "lblYield"));

            // The tab container's postback switches tab before the query, which then fills that
            // tab's table.
            await site.PostBack(M + "TabContainer1", "1");
            await site.Click(M + "ImgBtnQuery");
            Assert.Equal(new[] { "AL-01", "MC-77", "AS09", "E2003", "王五", "2026/3/17 12:00:00", "90", "MTF01", "E2001", "张三", "88", "85", "Finish" },
                site.Table(C + "assemblyData")[1]);
            // The labels repeat the row's assembly output 90, MTF input 88 and MTF output 85.
            Assert.Equal(new[] { "90", "88", "85" }, site.Texts("lblAssemblyOutQty", "lblMTFInQty", "lblMTFOutQty"));

            await site.PostBack(M + "TabContainer1", "2");
            await site.Click(M + "ImgBtnQuery");
            var lenses = site.Table(C + "lotData").Skip(1).ToList();
            Assert.Equal(new[] { "B-0001", "PN-B1", "BM03", "100", "2026/3/17 8:10:00", "CT01", "2026/3/16 10:00:00", "CUT09", "2026/3/15 8:00:00" }, lenses[0]);
            // The second lens has no part number or coating details, shown as empty cells.
            Assert.Equal(new[] { "W-0001", "", "WM05", "120", "2026/3/17 8:20:00", "", "", "WCUT01", "2026/3/15 10:00:00" }, lenses[1]);
            Assert.Contains("id=\"ctl00_MainContent_lblLensQty\">120<", site.Html);

            await site.Click(M + "ImgBtnExport");
            Assert.Equal("MatchLabelResumeReportMaster.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The export follows the active lens tab: the header in row 0, then the lenses in the
            // grid's order, W-0001 in row 2.
            Assert.Equal(new[] { "镜片批号", "W-0001" }, new[] { site.Sheet()[0][0], site.Sheet()[2][0] });
        }
    }
}
