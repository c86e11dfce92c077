/*
 * Covers the daily MTF check-out report and the paging control it embeds. Queried logs in, opens
 * the page and queries one day with a chosen page size; DataRows drops the header and the total
 * row. The paging and sorting tests post back on the same Site, so each step moves from the page
 * and sort order left by the previous one, and the total row always sums all rows rather than the
 * page shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>Report/MTFCheckOutByDay on tests/data/mtf_checkout_by_day.sql, and the grid pager it uses.</summary>
    public class MTFCheckOutByDayTests
    {
        /// <summary>
        /// Pager is the name prefix of the paging control's buttons and page list.
        /// </summary>
        const string Page = "/Report/MTFCheckOutByDay.aspx", Grid = "ctl00_MainContent_gvData", Pager = "ctl00$MainContent$ucPaging$";

        static async Task<Site> Queried(string rowsPerPage, string date = "2026/01/05")
        {
            var site = await Site.LoggedIn();
            await site.Get(Page);
            // The page size goes into the topN list, so "15" shows fifteen rows per page.
            await site.Click("ctl00$MainContent$ImgBtnQuery", new() { ["ctl00$MainContent$txtStartDate"] = date, ["ctl00$MainContent$ddltopN"] = rowsPerPage });
            return site;
        }

        static List<string[]> DataRows(Site site) => site.Table(Grid).Skip(1).SkipLast(1).ToList();

        [Fact]
        public async Task QueryShowsTheDaysRowsAndTheirTotals()
        {
            var site = await Queried("50");
            Assert.Contains("MTF每日出站报表", site.Html);
            var rows = DataRows(site);
            // 32 data rows for the day, all with the same date.
            Assert.Equal(32, rows.Count);
            Assert.All(rows, r => Assert.Equal("20260105", r[0]));
            Assert.Contains(rows, r => r.SequenceEqual(new[] { "20260105", "M16", "320", "288", "N" }));
            Assert.Equal(new[] { "合计", "", "5,280", "4,752", "" }, site.Table(Grid).Last());
        }

        [Fact]
        public async Task PagerMovesThroughThePagesOfTheSortedRows()
        {
            var site = await Queried("15");
            // Sorting on the type column before paging fixes the order the pager steps through.
            await site.PostBack("ctl00$MainContent$gvData", "Sort$gtype_no");
            Assert.Equal(15, DataRows(site).Count);
            Assert.Equal("M01", DataRows(site)[0][1]);

            await site.Click(Pager + "btnMoveNext");
            Assert.Equal("M08", DataRows(site)[0][1]);
            await site.Click(Pager + "btnMoveLast");
            // 32 rows at 15 per page give pages of 15, 15 and 2, so the last page holds only the
            // two M16 rows.
            Assert.Equal(new[] { "M16", "M16" }, DataRows(site).Select(r => r[1]));
            await site.Click(Pager + "btnMovePrevious");
            Assert.Equal("M08", DataRows(site)[0][1]);
            await site.Click(Pager + "btnMoveFirst");
            Assert.Equal("M01", DataRows(site)[0][1]);
            // Picking "3" in the page list shows the two-row last page, so the list values are
            // 1-based page numbers.
            await site.PostBack(Pager + "dpdnPagaIndex", "", new() { [Pager + "dpdnPagaIndex"] = "3" });
            Assert.Equal(2, DataRows(site).Count);
            Assert.Equal(new[] { "合计", "", "5,280", "4,752", "" }, site.Table(Grid).Last());
        }

        [Fact]
        public async Task HeaderClickSortsAndASecondClickReverses()
        {
            var site = await Queried("50");
            // The first header click sorts ascending by quantity and the second, on the same
            // column, reverses it.
            await site.PostBack("ctl00$MainContent$gvData", "Sort$Inlot_qty");
            Assert.Equal("10", DataRows(site)[0][2]);
            await site.PostBack("ctl00$MainContent$gvData", "Sort$Inlot_qty");
            Assert.Equal("320", DataRows(site)[0][2]);
        }

        [Fact]
        public async Task ExportSendsAllRowsAsAnXlsAttachment()
        {
            var site = await Queried("15");
            await site.Click("ctl00$MainContent$ImgBtnExport");
            Assert.Equal("attachment", site.Response.Content.Headers.ContentDisposition.DispositionType);
            Assert.Equal("MTFCheckOutByDay.xls", site.Response.Content.Headers.ContentDisposition.FileName);
            var sheet = site.Sheet();
            Assert.Equal(new[] { "日期", "机种", "进站数量", "良品数量", "班别" }, sheet[0]);
            // Even with 15 rows per page the sheet holds the header plus all 32 rows, without the
            // total row.
            Assert.Equal(33, sheet.Count);
            Assert.Contains(sheet, r => r.SequenceEqual(new[] { "20260105", "M16", "320", "288", "N" }));
        }

        [Fact]
        public async Task AnEmptyDateIsAskedFor()
        {
            var site = await Queried("15", date: "");
            Assert.Contains("日期必须输入！", site.Alerts());
            Assert.DoesNotContain(Grid, site.Html);
        }

        [Fact]
        public async Task HideShowTogglesTheConditionsOfEachUsersPage()
        {
            var site = await Site.Opened(Page);
            await site.Click("ctl00$MainContent$ImgBtn_Hide_show");
            Assert.DoesNotContain("ctl00_MainContent_div_condition", site.Html);
            // The second Site logs in as another user, and its first click hides the conditions as
            // well.
            var other = await Site.Opened(Page, "operator");   // another user's first click hides too
            await other.Click("ctl00$MainContent$ImgBtn_Hide_show");
            Assert.DoesNotContain("ctl00_MainContent_div_condition", other.Html);
            // A second click by the first user shows the conditions again.
            await site.Click("ctl00$MainContent$ImgBtn_Hide_show");
            Assert.Contains("ctl00_MainContent_div_condition", site.Html);
        }
    }
}
