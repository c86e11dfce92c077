/*
 * Drives the check-out report pages through a logged-in Site and checks their grids, chart points
 * and exported workbooks against the seeded rows. Queried opens a report, sets the start date plus
 * any extra form values and clicks the query button, so every test begins from a posted query.
 * Points reads the hour chart's data table. Each later click in a test posts back on the same
 * Site, so an export or a second query works from the form state of the previous response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>The MTF and assembly check-out lens reports on tests/data/mtf_checkout_by_hour_and_detail.sql and assembly_checkout_lens.sql.</summary>
    public class CheckOutReportsTests
    {
        /// <summary>
        /// The values are copied into a new dictionary before the start date is set, so the date
        /// always overrides a start date passed in values and the caller's dictionary is left as it
        /// was.
        /// </summary>
        static async Task<Site> Queried(string page, string date, Dictionary<string, string> values = null)
        {
            var site = await Site.LoggedIn();
            await site.Get("/Report/" + page + ".aspx");
            await site.Click("ctl00$MainContent$ImgBtnQuery", new(values ?? new()) { ["ctl00$MainContent$txtStartDate"] = date });
            return site;
        }

        /// <summary>The chart's points that are not 0, as hour = thousands.</summary>
        static string[] Points(Site site) =>
            site.Table("ctl00_MainContent_DataChartLot").Skip(1).Where(p => p[2] != "0").Select(p => p[1] + "=" + p[2]).ToArray();

        /// <summary>
        /// The expected points are compared in the chart's own order, not sorted. Evening hours
        /// come before morning ones, as in "20" ahead of "07", so the chart runs from the evening
        /// hour of the shift day.
        /// </summary>
        [Theory]
        [InlineData("MTFCheckOutByHour", "MTF每小时出站报表", "2026/02/10", new[] { "20=2.5", "23=1.2", "07=1.5", "19=0.3" })]
        [InlineData("AssemblyCheckOutLensByHour", "组装镜片每小时出站报表", "2026/02/12", new[] { "21=3.4", "02=2", "10=0.9" })]
        public async Task ByHourChartsTheShiftDaysThousandsPerHourAndExportsTheChart(string page, string title, string date, string[] points)
        {
            var site = await Queried(page, date);
            Assert.Contains(title, site.Html);
            // 25 rows are the header plus one point for each of the 24 hours.
            Assert.Equal(25, site.Table("ctl00_MainContent_DataChartLot").Count);
            Assert.Equal(points, Points(site));

            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal(page + ".xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The export must hold exactly one picture, the drawn chart.
            Assert.Single(site.Workbook().GetAllPictures());
        }

        [Fact]
        public async Task ByHourFiltersByShiftGroupAndAsksForANumericTarget()
        {
            // With only this shift group counted, hour "02" falls from 2 to 0.2 and hour "10"
            // drops out.
            var site = await Queried("AssemblyCheckOutLensByHour", "2026/02/12", new() { ["ctl00$MainContent$ddlShiftGroup"] = "丙班" });
            Assert.Equal(new[] { "21=3.4", "02=0.2" }, Points(site));

            // Only the target field is posted here, so the date and shift group come from the form
            // left by the first query; a non-numeric target raises the alert and leaves the chart
            // without points.
            await site.Click("ctl00$MainContent$ImgBtnQuery", new() { ["ctl00$MainContent$TxtTargetValue"] = "abc" });
            Assert.Contains("目标置请输入数字！", site.Alerts());
            Assert.Empty(Points(site));
        }

        [Fact]
        public async Task ByDayTotalsTheShiftDaysCheckOutsPerTypeAndShiftAndExportsThem()
        {
            var site = await Queried("AssemblyCheckOutLensByDay", "2026/02/12");
            var rows = site.Table("ctl00_MainContent_gvData");
            // The grid has 5 rows: a header, three data rows and the total row.
            Assert.Equal(5, rows.Count);
            Assert.Contains(new[] { "20260212", "AS-A", "N", "3,600" }, rows);
            Assert.Equal(new[] { "合计", "", "", "6,300" }, rows.Last());

            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal("AssemblyCheckOutLensByDay.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The sheet has 4 rows, the header and three data rows, so the total row is not
            // exported.
            Assert.Equal(4, site.Sheet().Count);
        }

        [Fact]
        public async Task DetailListsTheShiftDaysCheckOutsWithTheirTimesAndTotal()
        {
            var site = await Queried("AssemblyCheckOutLensDetail", "2026/02/12");
            var rows = site.Table("ctl00_MainContent_gvData");
            // Skipping the header and the total row leaves the four check-out times, in the grid's
            // order.
            Assert.Equal(new[] { "21:10:00", "02:30:00", "02:45:00", "10:00:00" }, rows.Skip(1).SkipLast(1).Select(r => r[0]));
            Assert.Equal("6,300", rows.Last()[6]);

            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal("AssemblyCheckOutLensDetail.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            Assert.Equal(5, site.Sheet().Count);
        }

        [Fact]
        public async Task MTFDetailListsTheShiftDaysCheckOutsWithTheirDaysTimesAndTotals()
        {
            var site = await Queried("MTFCheckOutDetail", "2026/02/10");
            var rows = site.Table("ctl00_MainContent_gvData");
            // The grid has 7 rows: a header, five data rows and the total.
            Assert.Equal(7, rows.Count);
            Assert.Equal(new[] { "2026/02/09", "20:15:00", "LT0210-01" }, rows[1].Take(3));
            // Columns 0, 5 and 6 hold the label and the two quantity totals.
            Assert.Equal(new[] { "合计", "5,870", "5,500" }, rows.Last().Where((c, i) => i is 0 or 5 or 6));

            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal("MTFCheckOutDetail.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The sheet must equal the grid, header included, with only the total row left out.
            Assert.Equal(rows.SkipLast(1), site.Sheet());
        }
    }
}
