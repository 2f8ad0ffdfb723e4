// Stand-in for Aspose.Cells (paid library, not to be had here): a workbook is a list of sheets of cell
// texts, read from .xlsx/.xls and written to them with NPOI (XSSF/HSSF), and rendered to PDF by the
// plain stand-in layout of Aspose.TextPdf: one page per visible sheet, its rows drawn as lines of cells.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using PdfSharp.Pdf;

namespace Aspose.Cells
{
    public enum SaveFormat
    {
        Pdf,
    }

    public class SaveOptions
    {
    }

    /// <summary>PDF output always puts each visible sheet, all its columns, on one page.</summary>
    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions(SaveFormat format)
        {
        }

        public bool OnePagePerSheet { get; set; }

        public bool AllColumnsInOnePagePerSheet { get; set; }
    }

    public class Worksheet
    {
        internal string Name;
        internal List<string[]> Rows = new List<string[]>();

        public bool IsVisible { get; set; } = true;

        /// <summary>Copies the cells of source into this sheet.</summary>
        public void Copy(Worksheet source)
        {
            Rows = source.Rows.Select(r => (string[])r.Clone()).ToList();
        }
    }

    public class WorksheetCollection : List<Worksheet>
    {
        public Worksheet Add(string name)
        {
            Worksheet sheet = new Worksheet { Name = name };
            Add(sheet);
            return sheet;
        }
    }

    public class Workbook
    {
        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();

        /// <summary>A new workbook has one empty sheet.</summary>
        public Workbook()
        {
            Worksheets.Add("Sheet1");
        }

        public Workbook(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                Load(fs);
            }
        }

        public Workbook(Stream stream)
        {
            Load(stream);
        }

        private void Load(Stream stream)
        {
            IWorkbook wb = WorkbookFactory.Create(TextPdf.ReadAll(stream));
            DataFormatter format = new DataFormatter();
            for (int i = 0; i < wb.NumberOfSheets; i++)
            {
                ISheet sheet = wb.GetSheetAt(i);
                Worksheet ws = Worksheets.Add(sheet.SheetName);
                ws.IsVisible = !wb.IsSheetHidden(i) && !wb.IsSheetVeryHidden(i);
                for (int r = 0; sheet.PhysicalNumberOfRows > 0 && r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    int cells = row == null ? 0 : System.Math.Max(0, (int)row.LastCellNum);
                    ws.Rows.Add(Enumerable.Range(0, cells).Select(c => Text(row.GetCell(c), format)).ToArray());
                }
            }
        }

        /// <summary>The cell as shown; a formula shows its cached result.</summary>
        private static string Text(ICell cell, DataFormatter format)
        {
            if (cell == null)
            {
                return "";
            }
            if (cell.CellType != CellType.Formula)
            {
                return format.FormatCellValue(cell);
            }
            switch (cell.CachedFormulaResultType)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "TRUE" : "FALSE";
                default:
                    return "";
            }
        }

        /// <summary>Saves as PDF for a .pdf name, .xls (HSSF) for a .xls name, otherwise .xlsx.</summary>
        public void Save(string path)
        {
            string ext = Path.GetExtension(path).ToLower();
            using (FileStream fs = File.Create(path))
            {
                if (ext == ".pdf")
                {
                    Save(fs, new PdfSaveOptions(SaveFormat.Pdf));
                    return;
                }
                IWorkbook wb = ext == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                foreach (Worksheet ws in this.Worksheets)
                {
                    ISheet sheet = wb.CreateSheet(WorkbookUtil.CreateSafeSheetName(ws.Name ?? "Sheet" + (wb.NumberOfSheets + 1)));
                    for (int r = 0; r < ws.Rows.Count; r++)
                    {
                        IRow row = sheet.CreateRow(r);
                        for (int c = 0; c < ws.Rows[r].Length; c++)
                        {
                            string v = TextPdf.Clean(ws.Rows[r][c]);
                            double d;
                            if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                            {
                                row.CreateCell(c).SetCellValue(d);
                            }
                            else if (v.Length > 0)
                            {
                                row.CreateCell(c).SetCellValue(v);
                            }
                        }
                    }
                }
                wb.Write(fs);
            }
        }

        /// <summary>A PDF with one page per visible sheet.</summary>
        public void Save(Stream stream, SaveOptions options)
        {
            PdfDocument pdf = new PdfDocument();
            foreach (Worksheet ws in Worksheets.Where(w => w.IsVisible))
            {
                TextPdf.AddPage(pdf, ws.Rows, TextPdf.A4Width, TextPdf.A4Height);
            }
            TextPdf.Save(pdf, stream);
        }
    }
}
