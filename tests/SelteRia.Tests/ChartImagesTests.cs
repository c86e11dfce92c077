/*
 * Checks that each chart page's export keeps the charts drawn for the exporting user's own query
 * when another user queries the same page in between. Each case posts conditions, exports and
 * keeps the picture bytes, then a second user queries an empty day before the first user exports
 * again and must get identical pictures.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NPOI.HSSF.UserModel;
using Xunit;

namespace SelteRia.Tests
{
    /// <summary>The chart pages save each user's charts under the user's name, for the export of that user's query.</summary>
    public class ChartImagesTests
    {
        const string M = "ctl00$MainContent$";

        /// <summary>
        /// Reads the raw bytes of every picture in the exported workbook, in workbook order, for
        /// byte-for-byte comparison.
        /// </summary>
        static List<byte[]> Pictures(Site site) => site.Workbook().GetAllPictures().Cast<HSSFPictureData>().Select(p => p.Data).ToList();

        [Theory]
        [InlineData("/Report/ABClearInOut.aspx", "txtStartDate=2026/03/02;txtEndDate=2026/03/03;txtStartTime=20:00:00;txtEndTime=20:00:00")]
        [InlineData("/Report/AssemblyIncomeLensByHour.aspx", "txtStartDate=2026/02/10")]
        [InlineData("/Report/MTFCheckOutByHour.aspx", "txtStartDate=2026/02/10")]
        [InlineData("/Report/WhitePartMatchQueryPerHour.aspx", "txtStartDate=2026/03/17;txtEndDate=2026/03/17")]
        [InlineData("/Report/ProductByMTypeQtySummary.aspx", "txtStartDate=2026/03/10;txtEndDate=2026/03/11")]
        [InlineData("/Report/AssemblyLV_HourToQ_ReportMaster.aspx", "TabContainer1=1;txtStartDate=2026/03/14;txtEndDate=2026/03/14;ddlStartTime=08;ddlEndTime=11")]
        [InlineData("/Report/BlackPartOnStorageMaster.aspx", "TabContainer1=1;txtStartDate=2026/02/10;txtEndDate=2026/02/10;ddlStartTime=08;ddlEndTime=12")]
        public async Task AnotherUsersQueryLeavesTheChartsOfTheExport(string page, string conditions)
        {
            // Splits "name=value;name=value" into prefixed form fields; only the part before a
            // second "=" is kept as the value.
            var values = conditions.Split(';').Select(c => c.Split('=')).ToDictionary(c => M + c[0], c => c[1]);
            var site = await Site.Opened(page);
            await site.Click(M + "ImgBtnQuery", values);
            await site.Click(M + "ImgBtnExport");
            var charts = Pictures(site);
            Assert.NotEmpty(charts);

            var other = await Site.Opened(page, "operator");   // queries a day without rows: other charts
            // Every field whose name ends in "Date" is moved to a day without rows, so this user's
            // charts differ from the first user's.
            await other.Click(M + "ImgBtnQuery", values.ToDictionary(kv => kv.Key, kv => kv.Key.EndsWith("Date") ? "2026/04/01" : kv.Value));
            await site.Click(M + "ImgBtnExport");
            // The first user's second export must return the same picture bytes as before the
            // other user's query.
            Assert.Equal(charts, Pictures(site));
        }
    }
}
