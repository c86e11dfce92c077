/*
 * Queries the machine-type output summary over two days and checks its grid, two charts and the
 * Excel export with its pictures, then queries again with a single-digit day. Rows are joined into
 * strings and sorted, so the grid's order does not matter.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>Report/ProductByMTypeQtySummary on tests/data/product_by_mtype_qty_summary.sql.</summary>
    public class ProductByMTypeQtySummaryTests
    {
        [Fact]
        public async Task QueryShowsEachDaysMachineTypesWithTotalsChartsAndExport()
        {
            const string M = "ctl00$MainContent$";
            var site = await Site.LoggedIn();
            await site.Get("/Report/ProductByMTypeQtySummary.aspx");
            Assert.Contains("机种产量汇总报表", site.Html);
            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/10", [M + "txtEndDate"] = "2026/03/11" });
            // The total row sums each column: 150 + 200 + 0 = 350, 130 + 180 + 70 = 380 and 20 +
            // 20 + 5 = 45.
            Assert.Equal(new[] { "2026/03/10 PM81 150 130 20", "2026/03/10 PM82 200 180 20", "2026/03/11 PM81 0 70 5", "合计  350 380 45" },
                site.Table("ctl00_MainContent_gvData").Skip(1).Select(r => string.Join(" ", r)).OrderBy(r => r));

            // both charts are drawn, and the export holds the grid and their pictures
            var quantities = site.Table("ctl00_MainContent_DataChartNum").Skip(1).Select(r => string.Join(" ", r)).ToArray();
            Assert.Equal(6, quantities.Length);
            Assert.Contains("进站数量 2026/03/10 200", quantities);
            Assert.Contains("出站数量 2026/03/11 70", quantities);
            Assert.Contains(new[] { "进站批数", "2026/03/11", "0" }, site.Table("ctl00_MainContent_DataChartLot"));

            var grid = site.Table("ctl00_MainContent_gvData").SkipLast(1).Select(r => string.Join(" ", r)).OrderBy(r => r);
            await site.Click(M + "ImgBtnExport");
            Assert.Equal("ProductByMTypeQtySummary.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            // The sheet holds the grid without the total row, header included, compared after
            // sorting.
            Assert.Equal(grid, site.Sheet().Select(r => string.Join(" ", r)).OrderBy(r => r));
            Assert.Equal(2, site.Workbook().GetAllPictures().Count);

            await site.Click(M + "ImgBtnQuery", new() { [M + "txtStartDate"] = "2026/03/9", [M + "txtEndDate"] = "2026/03/11" });
            Assert.Empty(site.Alerts());   // the 9th is before the 11th
            // 5 rows are the header, the same three data rows and the total, so the extra day adds
            // no rows.
            Assert.Equal(5, site.Table("ctl00_MainContent_gvData").Count);
        }
    }
}
