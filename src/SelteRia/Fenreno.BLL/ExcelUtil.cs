/*
 * Builds an .xls workbook with NPOI from a GridView's header and rows and from image files on
 * disk, and sends it to the client as a download. The two short overloads feed the full
 * SaveToExcel, which writes the grid rows first, places each image in its own block below them,
 * then streams the bytes and ends the response. WriteRow and CellText turn each visible grid cell
 * into text. A missing image file gives false with a message, and this happens before anything is
 * written to the response.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Fenreno.BLL
{
    /// <summary>
    /// 导出 Excel(.xls)：GridView 的表头与数据、图表图片，作为附件送到客户端
    /// </summary>
    public class ExcelUtil
    {
        public static bool SaveToExcel(string fileName, GridView gridView, HttpResponse response, out string message)
        {
            // An empty array makes the image loop run zero times; passing null instead would make
            // the foreach throw.
            return SaveToExcel(fileName, new string[0], gridView, response, out message);
        }

        public static bool SaveToExcel(string fileName, string[] imagePaths, HttpResponse response, out string message)
        {
            // A null grid skips the table, so the first image is anchored from row 1.
            return SaveToExcel(fileName, imagePaths, null, response, out message);
        }

        public static bool SaveToExcel(string fileName, string[] imagePaths, GridView gridView, HttpResponse response, out string message)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            int rowIndex = 0;
            if (gridView != null)
            {
                if (gridView.HeaderRow != null)
                {
                    WriteRow(sheet.CreateRow(rowIndex++), gridView.HeaderRow);
                }
                foreach (GridViewRow gridViewRow in gridView.Rows)
                {
                    WriteRow(sheet.CreateRow(rowIndex++), gridViewRow);
                }
            }
            IDrawing patriarch = sheet.CreateDrawingPatriarch();
            foreach (string imagePath in imagePaths)
            {
                if (!File.Exists(imagePath))
                {
                    message = "找不到图片：" + imagePath;
                    return false;
                }
                // Every file is added as PNG, whatever its real format.
                int pictureIndex = workbook.AddPicture(File.ReadAllBytes(imagePath), PictureType.PNG);
                // The anchor spans columns 0 to 10 and 20 rows, leaving one blank row above: with
                // 3 grid rows, rowIndex is 3, so the picture covers rows 4 to 24, and rowIndex
                // then becomes 25.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 0, 0, 0, rowIndex + 1, 10, rowIndex + 21);
                patriarch.CreatePicture(anchor, pictureIndex);
                rowIndex += 22;
            }

            using (MemoryStream stream = new MemoryStream())
            {
                workbook.Write(stream);
                response.Clear();
                response.ContentType = "application/vnd.ms-excel";
                // The name is URL-encoded as UTF-8 so that non-ASCII characters can be carried in
                // the header.
                response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
                response.BinaryWrite(stream.ToArray());
            }
            // 先送出工作簿，其后页面的输出一概不送：End 未必停得住页面
            response.Flush();
            response.SuppressContent = true;
            message = "";
            response.End();
            return true;
        }

        private static void WriteRow(IRow row, GridViewRow gridViewRow)
        {
            int column = 0;
            for (int i = 0; i < gridViewRow.Cells.Count; i++)
            {
                // 隐藏栏位的单元格到呈现时才隐藏，故看其栏位
                DataControlFieldCell fieldCell = gridViewRow.Cells[i] as DataControlFieldCell;
                // Cells that are not field cells are always written. Hidden columns are dropped
                // and the remaining cells are packed to the left, so Excel column numbers need not
                // match grid cell indexes.
                if (fieldCell == null || fieldCell.ContainingField.Visible)
                {
                    row.CreateCell(column++).SetCellValue(CellText(gridViewRow.Cells[i]));
                }
            }
        }

        /// <summary>
        /// 单元格文字：表头取栏位标题，其他取文字或其中文字控件的文字
        /// </summary>
        private static string CellText(TableCell cell)
        {
            DataControlFieldHeaderCell headerCell = cell as DataControlFieldHeaderCell;
            if (headerCell != null && headerCell.ContainingField != null)
            {
                return headerCell.ContainingField.HeaderText;
            }
            // The cell's own text and the text of each text control it holds are joined in control
            // order.
            StringBuilder text = new StringBuilder(cell.Text);
            foreach (Control control in cell.Controls)
            {
                ITextControl textControl = control as ITextControl;
                if (textControl != null)
                {
                    text.Append(textControl.Text);
                }
            }
            // Decoding turns &nbsp; into U+00A0, which becomes a plain space and is then trimmed,
            // so an empty-looking cell yields an empty string.
            return HttpUtility.HtmlDecode(text.ToString()).Replace('\u00a0', ' ').Trim();
        }
    }
}
