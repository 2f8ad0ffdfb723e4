/*
 * Converts list-view items to PDF, Office formats or JPEG pages with Aspose, and handles the
 * form's page-range editor, start-button images, window dragging and the "open folder" action.
 * Each converter reads the source from the item's ItemInfomation.FileFullPath and the page range
 * from column 3 through GetPage, then writes to the shared outPath field. It records the result in
 * FileFullConvertPath and reports progress through listViewPlus1.SetStatusProgress. The PDF
 * converters append a suffix to outPath, so the field must hold a fresh base path before each
 * call, while FileToIMG treats outPath as a folder. When isReg is false, output is capped at
 * pageSizeNum pages, sheets or images, and UpdateLstState marks an item done and re-enables
 * pbStart once every item is converted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ListControls;
using Aspose.Words;
using Aspose.Pdf;
using Aspose.Pdf.Devices;
using Aspose.Cells;
using System.Text;
using System.Diagnostics;

using SaveFormat = Aspose.Pdf.SaveFormat;

namespace LANRONOR
{
    public partial class HomeInfo : Form
    {
        /// <summary>  
        /// 使用命令行进行pdf导word加密转换
        /// </summary>
        private bool CMD2Pwd(string inputPath, string outPath)
        {
            // Starts false and only becomes true if outPath exists after the external tool exits,
            // so a launch failure or any exception caught below returns false.
            bool converted = false;
            try
            {
                Process myprocess = new Process();
                string baseDir = System.AppDomain.CurrentDomain.BaseDirectory;
                // The tool is looked up in the "pri" folder under the application's base
                // directory, not the current working directory.
                myprocess.StartInfo.FileName = Path.Combine(baseDir, "pri\\pd360web");
                myprocess.StartInfo.UseShellExecute = false;
                // Both paths are wrapped in double quotes so that paths containing spaces reach
                // the tool as single arguments.
                string inpath = "\"" + inputPath + "\"";
                string outp = "\"" + outPath + "\"";
                // The argument string is " pdf2office", the quoted input and output paths, and a
                // fixed trailing token, separated by spaces.
                string op = " pdf2office " + inpath + " " + outp + " " + "ZZDSPC";
                myprocess.StartInfo.Arguments = op;
                myprocess.StartInfo.CreateNoWindow = true;
                // All three standard streams are redirected. The asynchronous reads started after
                // Start keep output and error draining into the empty handlers while WaitForExit
                // blocks.
                myprocess.StartInfo.RedirectStandardInput = true;
                myprocess.StartInfo.RedirectStandardOutput = true;
                myprocess.StartInfo.RedirectStandardError = true;
                // Both handlers have empty bodies, so every line the tool writes is read and then
                // dropped.
                myprocess.ErrorDataReceived += new DataReceivedEventHandler(Output);
                myprocess.OutputDataReceived += new DataReceivedEventHandler(p_OutputDataReceived);

                myprocess.Start();
                myprocess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                myprocess.BeginErrorReadLine();
                myprocess.BeginOutputReadLine();
                // Blocks the calling thread with no timeout until the tool exits.
                myprocess.WaitForExit();
                
                myprocess.Close();
                myprocess.Dispose();
                // Success is judged only by the output file's presence. The exit code and the
                // tool's output are not checked, and a file already at outPath before the run also
                // gives true.
                if (System.IO.File.Exists(outPath))
                {
                    converted = true;
                }
            }
            catch (Exception EX)
            { }
            return converted;
        }
        /// <summary>
        /// Receives the tool's standard-error lines when CMD2Pwd redirects them, and ignores them.
        /// </summary>
        private void Output(object sendProcess, DataReceivedEventArgs output)
        {
        }
        /// <summary>
        /// Receives the tool's standard-output lines when CMD2Pwd redirects them, and ignores them.
        /// </summary>
        private static void p_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
        }
        /// <summary>
        /// 文档类型转换为PDF
        /// </summary>
        private Aspose.Pdf.Document DocToPDF(int index = 0, ListViewItem lv = null, string suffix = "", string totype = "")
        {
            // Opening by path is tried first. If that throws, the file is reopened as a read-only
            // stream with FileShare.ReadWrite, which allows the open while another handle has the
            // file open for writing.
            Aspose.Words.Document doc = null;
            try
            {
                doc = new Aspose.Words.Document(((ItemInfomation)lv.Tag).FileFullPath);
            }
            catch (Exception ex)
            {
                FileStream file = new FileStream(((ItemInfomation)lv.Tag).FileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                doc = new Aspose.Words.Document(file);
                file.Close();
            }
            
            // The outPath field is changed in place. After this block it holds the final output
            // file, not the base path, and a name that already exists gets "_" plus a millisecond
            // stamp before the suffix.
            string basePath = outPath;
            outPath = outPath + suffix;
            if (File.Exists(outPath))
            {
                // The stamp is a timestamp to the millisecond, for example 20240105102030400.
                outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + suffix;
            }
            if (doc == null)
            {
                return null;
            }
            int page = 100;
            int startPage = 1;
            int endPage = doc.PageCount;
            int allNum = endPage;
            // GetPage reads the range text in column 3, and only its first and last entries are
            // used. For example, "3-7" gives pages 3 to 7 and allNum 5, and "1,5,9" is treated as
            // 1 to 9. An empty list keeps the whole document, and endPage is clamped to
            // doc.PageCount.
            List<int> lstPage = GetPage(lv.SubItems[3].Text);
            if (lstPage != null && lstPage.Count > 0)
            {
                startPage = lstPage[0];
                endPage = lstPage[lstPage.Count - 1];
                if (endPage > doc.PageCount)
                    endPage = doc.PageCount;
                allNum = endPage - startPage + 1;
            }
            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
            Aspose.Words.Document docs = new Aspose.Words.Document();
            Aspose.Pdf.Document document = new Aspose.Pdf.Document();
            try
            {
                document.Pages.Delete();
                // Unregistered mode converts the whole document and then keeps only the first
                // pageSizeNum pages, ignoring any chosen range.
                if (!isReg)
                {
                    if (doc.PageCount >= pageSizeNum)
                    {
                        endPage = pageSizeNum;
                        startPage = 1;
                        allNum = pageSizeNum;
                    }
                    listViewPlus1.SetStatusProgress(lv.Index, 50);
                    // Aspose.Words picks the save format from outPath's extension. Reading the
                    // file back as an Aspose.Pdf.Document then needs that extension to be a PDF
                    // one.
                    doc.Save(outPath);
                    Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(outPath);
                    if (pdfDocument.Pages.Count > pageSizeNum)
                    {
                        // Lists the page numbers past the limit. For example, 12 pages with
                        // pageSizeNum 5 gives the array 6 to 12, seven entries, which are deleted
                        // in one call before the file is rewritten.
                        int[] delPages = new int[pdfDocument.Pages.Count - pageSizeNum];
                        for (int i = pageSizeNum + 1, j = 1; i <= pdfDocument.Pages.Count;)
                        {
                            delPages[j - 1] = i;
                            i++;
                            j++;
                        }
                        pdfDocument.Pages.Delete(delPages);
                        pdfDocument.Save(outPath);
                    }
                    listViewPlus1.SetStatusProgress(lv.Index, 100);
                    return pdfDocument;
                }
                else
                {
                    // Registered mode also converts the whole document first and then trims it to
                    // the requested range.
                    listViewPlus1.SetStatusProgress(lv.Index, 50);
                    doc.Save(outPath);
                   
                    Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(outPath);
                    // A chosen range keeps only its pages, startPage to endPage.
                    if (startPage > 1 || endPage < pdfDocument.Pages.Count)
                    {
                        // Walking from the last page down means a deletion never shifts pages not
                        // yet checked. For example, 10 pages with the range 3-5 deletes pages 10
                        // through 6, then 2, then 1.
                        for (int i = pdfDocument.Pages.Count; i > 0; i--)
                        {
                            if (i < startPage || i > endPage)
                            {
                                pdfDocument.Pages.Delete(i);
                            }
                        }
                        pdfDocument.Save(outPath);
                    }
                    listViewPlus1.SetStatusProgress(lv.Index, 100);
                    
                    return pdfDocument;
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack, so the caller sees the Aspose or I/O exception
                // unchanged.
                throw;
            }
        }
        private Aspose.Pdf.Document XlsToPDF(int index = 0, ListViewItem lv = null, string suffix = "", string totype = "")
        {
            Workbook Xls = null;
            try
            {
                // Same fallback as DocToPDF: if loading by path throws, the file is read through a
                // FileShare.ReadWrite stream, which is disposed after the workbook is built.
                Xls = new Workbook(((ItemInfomation)lv.Tag).FileFullPath);
            }
            catch (Exception ex)
            {
                using (FileStream file = new FileStream(((ItemInfomation)lv.Tag).FileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Xls = new Workbook(file);
                }
            }

            int page = 100;
            int startPage = 1;
            // Here "pages" are worksheets, so the range in column 3 counts sheets by their 1-based
            // position.
            int endPage = Xls.Worksheets.Count;
            int allNum = endPage;
            List<int> lstPage = GetPage(lv.SubItems[3].Text);
            if (lstPage != null && lstPage.Count > 0)
            {
                startPage = lstPage[0];
                endPage = lstPage[lstPage.Count - 1];
                if (endPage > Xls.Worksheets.Count)
                    endPage = Xls.Worksheets.Count;
                allNum = endPage - startPage + 1;
            }
            string basePath = outPath;
            outPath = outPath + suffix;
            if (File.Exists(outPath))
            {
                outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + suffix;
            }

            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
            Aspose.Pdf.Document outdoc = null;
            // With OnePagePerSheet, each visible sheet renders as a single PDF page, and
            // AllColumnsInOnePagePerSheet keeps all of its columns on that page.
            Aspose.Cells.PdfSaveOptions options = new Aspose.Cells.PdfSaveOptions(Aspose.Cells.SaveFormat.Pdf);
            options.OnePagePerSheet = true;
            options.AllColumnsInOnePagePerSheet = true;
            try
            {
                Workbook wb = new Workbook();
                wb.Worksheets.Clear();
                outdoc = new Aspose.Pdf.Document();
                // Unregistered mode forces sheets 1 to pageSizeNum once the workbook has at least
                // that many sheets.
                if (!isReg)
                {
                    if (Xls.Worksheets.Count >= pageSizeNum)
                    {
                        endPage = pageSizeNum;
                        startPage = 1;
                        allNum = pageSizeNum;
                    }
                }
                // lstpage1 holds 1 to endPage, so lstpage1[m] equals m + 1, which turns the
                // zero-based loop index into a 1-based sheet number.
                List<int> lstpage1 = new List<int>();
                for (int m = 1; m <= endPage; m++)
                {
                    lstpage1.Add(m);
                }
                
                for (int i = 0; i < endPage; i++)
                {
                    Xls.Worksheets[i].IsVisible = true;
                }
                // This hides every sheet but the first of the range (index startPage-1). Each
                // later save in the loop then renders one sheet at a time.
                for (int i = 0; i < Xls.Worksheets.Count; i++)
                {
                    Xls.Worksheets[i].IsVisible = i == startPage - 1;
                }

                // m is the zero-based sheet index and k counts sheets done. Each pass saves the
                // workbook, with one sheet visible, into memory and appends the resulting PDF
                // pages to outdoc.
                for (int m = startPage - 1, k = 1; m < endPage; m++, k++)
                {
                    try
                    {
                        MemoryStream ms = new MemoryStream();
                        Xls.Save(ms, options);
                        outdoc.Pages.Add(new Aspose.Pdf.Document(ms).Pages);
                        ms.Flush();
                        // Moves visibility to the next sheet (index m + 1) and then hides the
                        // current one (index m). Showing before hiding keeps at least one sheet
                        // visible at every step, and the guard skips the swap after the final
                        // sheet.
                        if (m < lstpage1.Count - 1)
                        {
                            Xls.Worksheets[lstpage1[m + 1] - 1].IsVisible = true;
                            Xls.Worksheets[lstpage1[m] - 1].IsVisible = false;
                        }
                    }
                    catch
                    {
                        // A sheet that fails to render is skipped, while the finally block below
                        // still advances the progress bar.
                        continue;
                    }
                    finally
                    {
                        page = 50;
                        // Integer progress for this stage runs from 0 to 50. For example, with
                        // allNum 4 the values are 12, 25, 37 and 50. FileToIMG's non-"pdf" branch
                        // then reports 50 to 100.
                        int num = k * page / allNum;
                        listViewPlus1.SetStatusProgress(lv.Index, num);
                    }
                }

                if (!isReg)
                {
                    // Pages past pageSizeNum are deleted from the last one down, so the first
                    // pageSizeNum pages stay.
                    for (int i = outdoc.Pages.Count; i > pageSizeNum; i--)
                    {
                        outdoc.Pages.Delete(i);
                    }
                }
                // totype chooses the Aspose.Pdf output format. Any other value, including "jpg",
                // writes no file here and leaves the returned document for the caller.
                switch (totype)
                {
                    case "doc":
                        outdoc.Save(outPath, Aspose.Pdf.SaveFormat.Doc); break;
                    case "xls":
                        outdoc.Save(outPath, Aspose.Pdf.SaveFormat.Excel); break;
                    case "ppt":
                        outdoc.Save(outPath, Aspose.Pdf.SaveFormat.Pptx); break;
                    case "pdf":
                        outdoc.Save(outPath, Aspose.Pdf.SaveFormat.Pdf); break;
                }
                // For "jpg" the item is not marked converted yet, because FileToIMG calls
                // UpdateLstState after writing the images.
                if (totype != "jpg")
                {
                    UpdateLstState(lv);
                }
                return outdoc;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private Aspose.Pdf.Document PptToPDF(int index = 0, ListViewItem lv = null, string suffix = "", string totype = "")
        {
            Aspose.Slides.Presentation pre = null;
            try
            {
                // Same by-path-then-shared-stream fallback as the other loaders.
                pre = new Aspose.Slides.Presentation(((ItemInfomation)lv.Tag).FileFullPath);
            }
            catch (Exception ex)
            {
                using (FileStream file = new FileStream(((ItemInfomation)lv.Tag).FileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    pre = new Aspose.Slides.Presentation(file);
                }
            }
            string basePath = outPath;
            outPath = outPath + suffix;
            if (File.Exists(outPath))
            {
                outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + suffix;
            }
            int page = 100;
            int startPage = 1;
            // Pages are slides here. The range from column 3 is clamped to the slide count, as in
            // DocToPDF.
            int endPage = pre.Slides.Count;
            int allNum = endPage;
            List<int> lstPage = GetPage(lv.SubItems[3].Text);
            if (lstPage != null && lstPage.Count > 0)
            {
                startPage = lstPage[0];
                endPage = lstPage[lstPage.Count - 1];
                if (endPage > pre.Slides.Count)
                    endPage = pre.Slides.Count;
                allNum = endPage - startPage + 1;
            }
            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
            Aspose.Slides.Presentation precov = new Aspose.Slides.Presentation();
            Aspose.Pdf.Document document = new Aspose.Pdf.Document();
            try
            {
                precov.Slides.RemoveAt(0);
                if (!isReg)
                {
                    if (pre.Slides.Count >= pageSizeNum)
                    {
                        endPage = pageSizeNum;
                        startPage = 1;
                        allNum = pageSizeNum;
                    }
                }
                List<int> lstpage1 = new List<int>();
                for (int m = 1; m <= endPage; m++)
                {
                    lstpage1.Add(m);
                }
                // Each slide is saved alone to a PDF stream using its 1-based number, lstpage1[m],
                // and then appended. For example, the range 2-4 runs m from 1 to 3, saves slides
                // 2, 3 and 4, and reports progress 16, 33 and 50.
                for (int m = startPage - 1, k = 1; m < endPage; m++, k++)
                {
                    try
                    {
                        MemoryStream ms = new MemoryStream();
                        pre.Save(ms, new int[] { lstpage1[m] }, Aspose.Slides.Export.SaveFormat.Pdf);
                        document.Pages.Add(new Aspose.Pdf.Document(ms).Pages);
                    }
                    catch (Exception ex)
                    {
                        // A slide that fails to export is skipped, while the finally block still
                        // updates progress.
                        continue;
                    }
                    finally
                    {
                        page = 50;
                        int num = k * page / allNum;
                        listViewPlus1.SetStatusProgress(lv.Index, num);
                    }
                }

                // Keeps at most pageSizeNum pages, deleting from the end so that lower page
                // numbers stay valid.
                if (!isReg)
                {
                    for (int i = document.Pages.Count; i > pageSizeNum; i--)
                    {
                        document.Pages.Delete(i);
                    }
                }
                // The source presentation is disposed of here, or in the catch on an error.
                pre.Dispose();
                // Same totype switch as XlsToPDF. For "jpg", nothing is saved and the document is
                // returned for image export.
                switch (totype)
                {
                    case "doc":
                        document.Save(outPath, Aspose.Pdf.SaveFormat.Doc); break;
                    case "xls":
                        document.Save(outPath, Aspose.Pdf.SaveFormat.Excel); break;
                    case "ppt":
                        document.Save(outPath, Aspose.Pdf.SaveFormat.Pptx); break;
                    case "pdf":
                        document.Save(outPath, Aspose.Pdf.SaveFormat.Pdf); break;
                }
                if (totype != "jpg")
                {
                    UpdateLstState(lv);
                }
                return document;
            }
            catch
            {
                // Disposes the source presentation on failure too, before rethrowing to the
                // caller.
                pre.Dispose();
                throw;
            }
        }
        private void IMGToPDF(string fileType = null, int index = 0, ListViewItem lv = null)
        {
            try
            {
                // Builds outPath as a .pdf file and adds a millisecond stamp if that name is
                // already taken.
                string basePath = outPath;
                outPath = outPath + ".pdf";
                if (File.Exists(outPath))
                {
                    outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".pdf";
                }
                string _path = Path.GetDirectoryName(outPath);
                ((ItemInfomation)lv.Tag).FileFullConvertPath = _path + "\\" + Path.GetFileNameWithoutExtension(listViewPlus1.Items[listViewPlus1.Items.Count - 1].SubItems[1].Text) + ".pdf";
                int _index = lv.Index;
                int totalCount = listViewPlus1.Items.Count;
                // Unregistered mode merges at most pageSizeNum images.
                if (!isReg)
                {
                    if (totalCount >= pageSizeNum) { totalCount = pageSizeNum; }
                }
                // Merged mode: only the call for the last item builds the PDF, with one page for
                // each of the first totalCount items. Calls for earlier items just mark their item
                // converted.
                if (rdbIMG1.Checked)
                {
                    if (_index == listViewPlus1.Items.Count - 1)
                    {
                        Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
                        for (int i = 0; i < totalCount; i++)
                        {
                            #region 正常获取图片
                            Aspose.Pdf.Page page = doc.Pages.Add();
                            FileStream fileimage = new FileStream(((ItemInfomation)listViewPlus1.Items[i].Tag).FileFullPath, FileMode.Open, FileAccess.Read);
                            // The file is read fully into memory so the file stream can be closed
                            // while Bitmap and the PDF image keep using the in-memory copy.
                            byte[] byimg = new byte[fileimage.Length];
                            // The whole file is read into memory, and Bitmap reads that copy.
                            fileimage.Read(byimg, 0, (int)fileimage.Length);
                            MemoryStream memoryStream = new MemoryStream(byimg);
                            Bitmap img = new Bitmap(memoryStream);
                            fileimage.Close();
                            fileimage.Dispose();
                            // set the margin to 0

                            page.PageInfo.Margin.Bottom = 0;
                            // With no margins, the image fills the page exactly.
                            page.PageInfo.Margin.Top = 0;
                            page.PageInfo.Margin.Left = 0;
                            page.PageInfo.Margin.Right = 0;
                            //set the page size depending on the image size



                            page.SetPageSize(img.Width, img.Height);
                            // The Bitmap supplies only the size, and pixel counts are used
                            // directly as page units. For example, an 800×600 image gives an
                            // 800×600 page and crop box.
                            page.CropBox = new Aspose.Pdf.Rectangle(0, 0, img.Width, img.Height);
                            // create an instance and add to the paragraphs                    
                            Aspose.Pdf.Image imgInPdf = new Aspose.Pdf.Image();
                            page.Paragraphs.Add(imgInPdf);
                            // set the location of image to Aspose.PDF.Image.Imagestream
                            imgInPdf.ImageStream = memoryStream;
                            // Pauses two seconds after each image, so ten images add twenty
                            // seconds to the merge.
                            Thread.Sleep(2000);
                            #endregion
                        }

                        // memoryStream is never disposed here, because each image still refers to
                        // its stream when doc.Save runs.
                        doc.Save(outPath);
                    }
                    UpdateLstState(lv);
                }
                else
                {
                    // Single mode: each item becomes its own one-page PDF at outPath, built the
                    // same way as in the merged loop.
                    Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
                    #region 正常获取图片
                    Aspose.Pdf.Page page = doc.Pages.Add();
                    FileStream fileimage = new FileStream(((ItemInfomation)lv.Tag).FileFullPath, FileMode.Open, FileAccess.Read);
                    byte[] byimg = new byte[fileimage.Length];
                    fileimage.Read(byimg, 0, (int)fileimage.Length);
                    MemoryStream memoryStream = new MemoryStream(byimg);
                    Bitmap img = new Bitmap(memoryStream);
                    fileimage.Close();
                    fileimage.Dispose();
                    // set the margin to 0

                    page.PageInfo.Margin.Bottom = 0;
                    page.PageInfo.Margin.Top = 0;
                    page.PageInfo.Margin.Left = 0;
                    page.PageInfo.Margin.Right = 0;
                    //set the page size depending on the image size



                    page.SetPageSize(img.Width, img.Height);
                    page.CropBox = new Aspose.Pdf.Rectangle(0, 0, img.Width, img.Height);
                    // create an instance and add to the paragraphs                    
                    Aspose.Pdf.Image imgInPdf = new Aspose.Pdf.Image();
                    page.Paragraphs.Add(imgInPdf);
                    // set the location of image to Aspose.PDF.Image.Imagestream
                    imgInPdf.ImageStream = memoryStream;
                    #endregion

                    ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                    doc.Save(outPath);
                    // Progress jumps straight to 100, with no intermediate updates for a single
                    // image.
                    listViewPlus1.SetStatusProgress(lv.Index, 100);
                    UpdateLstState(lv);
                }
            }
            catch
            {
                throw;
            }
        }
        private void TXTToPDF(string fileType = null, int index = 0, ListViewItem lv = null)
        {
            try
            {
                string basePath = outPath;
                // Same output-name rule as the other PDF converters, with the ".pdf" suffix fixed.
                outPath = outPath + ".pdf";
                if (File.Exists(outPath))
                {
                    outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".pdf";
                }
                ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                // The text file is decoded as GB2312 no matter what encoding it was saved in.
                TextReader tr = new StreamReader(((ItemInfomation)lv.Tag).FileFullPath, System.Text.Encoding.GetEncoding("gb2312"));
                Aspose.Words.Document doc = new Aspose.Words.Document();
                DocumentBuilder builder = new DocumentBuilder(doc);
                // The whole text is written in one call to a blank document, which is then saved
                // as PDF through Aspose.Words.
                builder.Write(tr.ReadToEnd());
                tr.Close();
                doc.Save(outPath, Aspose.Words.SaveFormat.Pdf);
                UpdateLstState(lv);
            }
            catch
            {
                throw;
            }
        }

        private void FileToIMG(string fileType, int index, ListViewItem lv, Aspose.Pdf.Document pdfDoc, string convertType)
        {
            // Here outPath is a folder, which is created if missing, and each page is written into
            // it as its own JPEG.
            if (!Directory.Exists(outPath))
            {
                Directory.CreateDirectory(outPath);
            }
            //文件转换成img
            #region 文件转换成img

            try
            {
                // A null pdfDoc means the source is already a PDF, so it is opened straight from
                // the item's path. Otherwise the document returned by a ...ToPDF converter is
                // used.
                if (pdfDoc == null)
                {
                    pdfDoc = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath);
                }
            }
            catch (Aspose.Pdf.InvalidPasswordException ex)
            {
                // The password dialog is placed 110 pixels from the form's left edge, 20 pixels
                // below the top of the list.
                PassWord pw = new PassWord(Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath));
                pw.StartPosition = FormStartPosition.Manual;
                pw.Location = this.PointToScreen(new System.Drawing.Point(110, this.listViewPlus1.Location.Y + 20));
                DialogResult d = pw.ShowDialog();
                bool locked = true;
                // Keeps asking while the user presses OK and the password is rejected. A correct
                // password clears locked and ends the loop.
                while (d == DialogResult.OK & locked)
                {
                    try
                    {
                        pdfDoc = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath, pw.new_password);
                        locked = false;
                    }
                    catch (Aspose.Pdf.InvalidPasswordException ex1)
                    {
                        d = pw.ShowDialog();
                    }
                }
                // On Cancel the item is dropped from lstviews and from the list, the start button
                // is restored, and thread, when it is set, is aborted before returning.
                if (d == DialogResult.Cancel)
                {
                    MessageBox.Show("因为[" + Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath) + "]文件已加密，系统将自动跳过该次转换.请重新操作.");
                    lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
                    this.listViewPlus1.RemoveFile(index);
                    if (thread != null)
                    {
                        pbStart.Enabled = true;
                        this.pbStart.Image = LANRONOR.Properties.Resources.start;
                        thread.Abort();
                    }
                    if (listViewPlus1.IsAllFinished)
                    {
                        pbStart.Enabled = true;
                        this.pbStart.Image = LANRONOR.Properties.Resources.start;
                    }
                    return;
                }
            }
            
            // Pages are rendered as JPEG at 300 dpi with quality 100.
            JpegDevice jpegDevice = new JpegDevice(new Resolution(300), 100);
            int startPage=1;
            int endPage = pdfDoc.Pages.Count;
            int allNum = endPage;
            // Same range rule as the converters, except that page numbers index pdfDoc.Pages
            // directly, which are 1-based.
            List<int> lstPage = GetPage(lv.SubItems[3].Text);
            if (lstPage != null && lstPage.Count > 0)
            {
                startPage = lstPage[0];
                endPage = lstPage[lstPage.Count - 1];
                if (endPage > pdfDoc.Pages.Count)
                    endPage = pdfDoc.Pages.Count;
                allNum = endPage - startPage + 1;
            }
            // Unregistered mode forces pages 1 to pageSizeNum when the PDF has at least that many
            // pages.
            if (!isReg)
            {
                int maxPageSize = pageSizeNum;
                if (pdfDoc.Pages.Count >= maxPageSize)
                {
                    endPage = maxPageSize;
                    startPage = 1;
                    allNum = maxPageSize;
                }
            }
            string file = Path.GetFileNameWithoutExtension(((ItemInfomation)lv.Tag).FileFullPath);
            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath + "\\" + file + endPage + ".jpg";
            for (int m = startPage, k = 1; m <= endPage; m++, k++)
            {
                try
                {
                    // The page number is appended directly to the file name, and a page that fails
                    // to render is skipped silently.
                    jpegDevice.Process(pdfDoc.Pages[m], outPath + "\\" + file + m + ".jpg");
                }
                catch
                { }
                finally
                {
                    // A direct PDF source uses the full 0-100 scale. Otherwise this stage covers
                    // 50 to 100, after the converter's 0 to 50. For example, allNum 4 gives 62,
                    // 75, 87 and 100.
                    if (convertType == "pdf")
                    {
                        int num = k * 100 / allNum;
                        listViewPlus1.SetStatusProgress(lv.Index, num);
                    }
                    else
                    {
                        int num = k * 50 / allNum + 50;
                        listViewPlus1.SetStatusProgress(lv.Index, num);
                    }
                }
            }
            UpdateLstState(lv);
            #endregion
        }
        /// <summary>
        /// Marks one item converted and removes its path from lstviews. It then scans every list
        /// item and re-enables pbStart only when none is left unconverted.
        /// </summary>
        public void UpdateLstState(ListViewItem lv)
        {
            ((ItemInfomation)lv.Tag).Status = StatusType.Converted;
            lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
            var allConverted = true;
            for (int i = 0; i < listViewPlus1.Items.Count; i++)
            {
                if (((ItemInfomation)listViewPlus1.Items[i].Tag).Status != StatusType.Converted)
                    allConverted = false;
            }
            // Conversions call this on the worker thread; Mono's Windows Forms must be touched from the
            // window's own thread.
            if (allConverted)
            {
                // Invoke runs the delegate on the thread that owns the form's handle and blocks
                // until it finishes.
                Invoke((MethodInvoker)delegate
                {
                    pbStart.Enabled = true;
                    listViewPlus1.Invalidate();
                });
            }
        }

        /// <summary>
        /// Parses column-3 range text into page numbers. An empty list, returned for "所有", for
        /// empty or null text, or for the text built from pageSizeNum, means the whole document to
        /// callers. Comma-separated parts are single numbers or a-b ranges, and reversed ranges are
        /// swapped. For example, "1,3,5-7" gives 1,3,5,6,7 and "8-2" gives 2 to 8. Parts that fail
        /// int.TryParse become 0.
        /// </summary>
        public List<int> GetPage(string pageSet)
        {
            List<int> lstPage = new List<int>();
            if (pageSet == "所有" || pageSet == "" || string.IsNullOrEmpty(pageSet) || (pageSet == "前"+pageSizeNum.ToString()+"页"))
            {
                return lstPage;
            }
            else if (!pageSet.Contains("-"))
            {
                // No dash, but commas: each comma part is a single number.
                if (pageSet.Contains(","))
                {
                    string[] pageSets = pageSet.Split(',');
                    for (int i = 0; i < pageSets.Length; i++)
                    {
                        if (!pageSets[i].Contains("-"))
                        {
                            int page = 0;
                            int.TryParse(pageSets[i], out page);
                            lstPage.Add(page);
                        }
                        else
                        {
                            string[] pages = pageSets[i].Split('-');
                            int page1 = 0;
                            int.TryParse(pages[0], out page1);
                            int page2 = 0;
                            int.TryParse(pages[1], out page2);
                            if (page1 >= page2)
                            {
                                int temp = page1; page1 = page2; page2 = temp;
                            }
                            for (int j = page1; j <= page2; j++)
                            {
                                lstPage.Add(j);
                            }
                        }
                    }
                }
                else
                {
                    // No dash and no comma, so Split gives one part and the single-number branch
                    // adds just that page. For example, "4" gives [4].
                    string[] pageSets = pageSet.Split('-');
                    if (pageSets.Length > 1)
                    {
                        int page1 = 0;
                        int.TryParse(pageSets[0], out page1);
                        int page2 = 0;
                        int.TryParse(pageSets[1], out page2);
                        if (page1 >= page2)
                        {
                            int temp = page1; page1 = page2; page2 = temp;
                        }
                        for (int i = page1; i <= page2; i++)
                        {
                            lstPage.Add(i);
                        }
                    }
                    else
                    {
                        int page1 = 0;
                        int.TryParse(pageSets[0], out page1);
                        for (int i = page1; i <= page1; i++)
                        {
                            lstPage.Add(i);
                        }
                    }
                }
            }
            else if (pageSet.Contains(","))
            {
                // Mixed list containing dashes. Each part with a dash is read as its first two
                // dash fields, so "2-5-9" is treated as 2-5.
                string[] pageSets = pageSet.Split(',');
                for (int i = 0; i < pageSets.Length; i++)
                {
                    if (!pageSets[i].Contains("-"))
                    {
                        int page = 0;
                        int.TryParse(pageSets[i], out page);
                        lstPage.Add(page);
                    }
                    else
                    {
                        string[] pages = pageSets[i].Split('-');
                        int page1 = 0;
                        int.TryParse(pages[0], out page1);
                        int page2 = 0;
                        int.TryParse(pages[1], out page2);
                        if (page1 >= page2)
                        {
                            int temp = page1; page1 = page2; page2 = temp;
                        }
                        for (int j = page1; j <= page2; j++)
                        {
                            lstPage.Add(j);
                        }
                    }
                }
            }
            else
            {
                // Plain range without commas. For example, "3-6" gives 3,4,5,6, and equal ends
                // such as "5-5" give a single page.
                string[] pageSets = pageSet.Split('-');
                if (pageSets.Length > 1)
                {
                    int page1 = 0;
                    int.TryParse(pageSets[0], out page1);
                    int page2 = 0;
                    int.TryParse(pageSets[1], out page2);
                    if (page1 >= page2)
                    {
                        int temp = page1; page1 = page2; page2 = temp;
                    }
                    for (int i = page1; i <= page2; i++)
                    {
                        lstPage.Add(i);
                    }
                }
                else
                {
                    int page1 = 0;
                    int.TryParse(pageSets[0], out page1);
                    for (int i = page1; i <= page1; i++)
                    {
                        lstPage.Add(i);
                    }
                }
            }
            return lstPage;
        }

        /// <summary>
        /// Shows the hover image on pbStart unless the button currently holds start_zh.
        /// </summary>
        private void pbStart_MouseEnter(object sender, EventArgs e)
        {
            if (!(this.pbStart.Image == LANRONOR.Properties.Resources.start_zh))
            {
                this.pbStart.Image = LANRONOR.Properties.Resources.start_an;
            }
        }

        /// <summary>
        /// Restores the normal start image on leave, with the same start_zh exception as
        /// MouseEnter.
        /// </summary>
        private void pbStart_MouseLeave(object sender, EventArgs e)
        {
            if (!(this.pbStart.Image == LANRONOR.Properties.Resources.start_zh))
            {
                this.pbStart.Image = LANRONOR.Properties.Resources.start;
            }
        }

        /// <summary>
        /// Page-range editing is only possible when isReg is true, and left clicks are ignored for
        /// editing when format is File2IMG and functionStatus is 1.
        /// </summary>
        private void listViewPlus1_MouseClick(object sender, MouseEventArgs e)
        {
            if (isReg)
            {
                if (e.Button == MouseButtons.Left)
                {
                    if ((format != FORMAT.File2IMG) || (functionStatus != 1))
                    {
                        for (int i = 0; i < listViewPlus1.Items.Count; i++)
                        {
                            if (listViewPlus1.Items[i].Selected == true)
                            {
                                ItemInfomation fileInfo = (ItemInfomation)listViewPlus1.Items[i].Tag;
                                // Once the selected item has left WaitingConvert, the click does
                                // nothing, so a range cannot change after conversion starts.
                                if ((fileInfo != null) && fileInfo.Status != StatusType.WaitingConvert)
                                    return;
                            }

                            // A click inside column 3 opens the pltext editor over the selected
                            // row's cell. The offsets of 2 and 1 pixels move it from list
                            // coordinates to form coordinates, just inside the cell.
                            if (this.listViewPlus1.Items[i].SubItems[3].Bounds.Contains(e.X, e.Y))
                            {
                                this.pltext.Location = new System.Drawing.Point(this.listViewPlus1.SelectedItems[0].SubItems[3].Bounds.Left + this.listViewPlus1.Location.X + 2, this.listViewPlus1.SelectedItems[0].SubItems[3].Bounds.Top + this.listViewPlus1.Location.Y + 1);
                         
                                this.pltext.Visible = true;
                                this.pltext.Width = this.listViewPlus1.SelectedItems[0].SubItems[3].Bounds.Width;
                                // "所有" is shown as an empty box so that the background hint text
                                // appears instead.
                                if (this.listViewPlus1.SelectedItems[0].SubItems[3].Text != "所有")
                                    this.comboBoxPage1.Text = this.listViewPlus1.SelectedItems[0].SubItems[3].Text;
                                else
                                    this.comboBoxPage1.Text = string.Empty;
                                // m_EditIndex remembers which row the open editor belongs to, so a
                                // later click commits only to that row.
                                m_EditIndex = this.listViewPlus1.SelectedItems[0].Index;
                                if (othertype == 2){
                                    this.comboBoxPage1.BackGroundText = "例如: 1,3;5-10";
                                }else{
                                    this.comboBoxPage1.BackGroundText = "例如: 2-8";
                                }
                                return;
                            }
                        }
                    }
                }
                // A click elsewhere commits non-empty editor text, with CRLF removed, to the row
                // being edited if it is still selected, and then hides the editor.
                if (!string.IsNullOrEmpty(this.comboBoxPage1.Text) && this.listViewPlus1.SelectedItems.Count > 0 && this.listViewPlus1.SelectedItems[0].Index == m_EditIndex)
                {
                    this.listViewPlus1.SelectedItems[0].SubItems[3].Text = this.comboBoxPage1.Text.Replace("\r\n", string.Empty);
                    this.comboBoxPage1.Text = string.Empty;
                }
                if (this.pltext.Visible)
                {
                    this.pltext.Visible = false;
                }

            }
        }

        private void comboBoxPage1_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter commits the typed text to the selected row, storing "所有" when the box is
            // blank, and hands focus back to the list.
            if (e.KeyCode == Keys.Return)
            {
                if (String.IsNullOrEmpty(this.comboBoxPage1.Text.Trim()))
                {
                    this.comboBoxPage1.Text = "所有";
                }

                this.listViewPlus1.SelectedItems[0].SubItems[3].Text = this.comboBoxPage1.Text;
                
                
                this.pltext.Visible = false;
                this.listViewPlus1.Focus();
            }
        }


        

        private void comboBoxPage1_Leave(object sender, EventArgs e)
        {
            // When othertype is 2, the text is stored without any validation.
            if (othertype == 2)
            {
                this.listViewPlus1.SelectedItems[0].SubItems[3].Text = this.comboBoxPage1.Text;
                return;
            }
            else{
                string text = comboBoxPage1.Text;
                try
                {
                    if (text != "所有")
                    {
                        if (this.listViewPlus1.SelectedItems.Count > 0)
                        {
                            // Otherwise the text must be two numbers joined by a dash. For
                            // example, "2-8" is kept, "5" becomes "所有", and "8-2" triggers a
                            // message and becomes "所有".
                            string[] texts = text.Split('-');
                            if (texts.Length != 2)
                            {
                                this.listViewPlus1.SelectedItems[0].SubItems[3].Text = "所有";
                                return;
                            }
                            // Convert.ToInt32 throws on non-numeric parts, and the catch below
                            // resets the range to "所有". The early returns above leave pltext as it
                            // is.
                            if (Convert.ToInt32(texts[0]) > Convert.ToInt32(texts[1]))
                            {
                                MessageBox.Show("格式错误，请重新输入", "提示",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this.listViewPlus1.SelectedItems[0].SubItems[3].Text = "所有";
                                return;
                            }
                            this.listViewPlus1.SelectedItems[0].SubItems[3].Text = this.comboBoxPage1.Text;
                        }
                    }
                }
                catch
                {
                    if (this.listViewPlus1.SelectedItems.Count > 0)
                        this.listViewPlus1.SelectedItems[0].SubItems[3].Text = "所有";
                }
            }
            this.pltext.Visible = false;
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releases mouse capture and then sends 0x112, the Win32 WM_SYSCOMMAND message,
                // with command 0xF009 to the form's own handle, so the system acts on the current
                // mouse press.
                ReleaseCapture(); // 释放鼠标
                SendMessage(this.Handle, 0x112, 0xF009, 0);
            }
        }

        private void listViewPlus1_OnOpenDirectoryButtonClicked(int index)   //点击“打开所在文件夹的事件”
        {
            ItemInfomation info = (ItemInfomation)listViewPlus1.Items[index].Tag;
            string dirPath = info.FileFullPath;
            // Converted items open at their output path, and other items at their source file.
            if (info.Status == StatusType.Converted)
            {
                dirPath = info.FileFullConvertPath;  
                // Doubled separators from path concatenation are collapsed to single ones, so the
                // /select argument gets a plain path. The first character is kept, so a network
                // path keeps its leading "\\".
                if (dirPath.Contains(@"\\"))
                {
                    dirPath = dirPath.Substring(0, 1) + dirPath.Substring(1).Replace(@"\\", @"\");
                }
            }
            try
            {
                // explorer.exe /select opens the containing folder with that file highlighted, and
                // any launch failure is ignored.
                string args = "/select," + dirPath; //路径所属的文件夹  
                System.Diagnostics.Process.Start("explorer.exe", args);
            }
            catch
            { }
        }
    }
}
