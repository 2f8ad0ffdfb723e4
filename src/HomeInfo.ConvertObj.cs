/*
 * Converts one list item according to the form's current format, the input extension and
 * functionStatus, handing it to per-format converters that share the form's outPath, isReg,
 * pageSizeNum and listViewPlus1 progress column. Each converter reads the source path from the
 * item's ItemInfomation tag and extends outPath with the target extension, in several places
 * adding a millisecond timestamp when that file already exists. It then writes the final path back
 * as FileFullConvertPath. Unregistered users are limited to the first pageSizeNum pages, and their
 * Excel or Word sources bound for Word or Excel go through an upload, a remote conversion and a
 * download instead of a local save. Office sources bound for HTML, text or images are first turned
 * into an in-memory PDF whose page copying fills progress 0–50, and the PDF stage then fills
 * 50–100. Errors thrown by a converter surface in ConvertObj, which reports them and marks the
 * item.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ListControls;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;
using System.Management;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Linq;
using Aspose.Words;

using System.Timers;

using System.Text;


using Aspose.Slides;
using Aspose.Cells;
using Aspose.Slides.Export;
using LANRONOR.Properties;

namespace LANRONOR
{
    public partial class HomeInfo : Form
    {
        /// <summary>
        /// 第一种方式 转换过程直接阻塞 前台显示不流畅
        /// </summary>
        /// <param name="fileType">文件格式 包括.格式</param>
        /// <param name="index">处理的文件对应的索引</param>
        /// <returns></returns>
        public bool ConvertObj(string fileType = "", int index = 0, ListViewItem lv = null)
        {
            // Returns true unless an exception escapes a branch and lv is non-null. The page loops
            // skip a page that fails, so true does not prove every page was written.
            bool converted = true;
            // Every converter below runs inside this try, so an exception thrown or rethrown
            // anywhere in the dispatch reaches the catch at the end of the method, and the
            // finally's ClearMemory call runs on success and failure alike.
            try
            {
              // The mode is re-read from the "Node" section on every call, so when a failed online
              // conversion below writes "2" to the ini file, the next call already picks it up.
              model = ini.Read_ini("model", "Node");
                // format is the form's field, not a parameter. A combination with no matching
                // branch, for example File2WORD with a ".txt" input while functionStatus is 0,
                // does nothing and the method still returns true.
                switch (format)
                {
                    case FORMAT.File2WORD:

                        // ft "0" picks the older binary extension and any other value the
                        // XML-based one; this extension is also the target for PPT and Excel
                        // sources in this branch.
                        string wordExt = (ft == "0" ? ".doc" : ".docx");
                        // functionStatus 0 converts into the selected format; any other value
                        // sends the item through DocToPDF to a ".pdf" output, whatever its input
                        // extension.
                        if (functionStatus == 0)
                        {
                            // Comparing the lowered extension lets ".PDF" and ".pdf" take the same
                            // branch.
                            if (fileType.ToLower() == ".pdf")
                            {
                                // model is passed through, so PDFToOffice sees the value read from
                                // the ini file at the top of this call.
                                PDFToOffice(fileType, index, lv, wordExt, model);
                            }
                            else if (fileType.ToLower() == ".doc" || fileType.ToLower() == ".docx")
                            {
                                // A Word source under the Word target is converted to PDF instead.
                                DocToPDF(index, lv, ".pdf", "pdf");
                            }
                            else if (fileType.ToLower() == ".ppt" || fileType.ToLower() == ".pptx")
                            {
                                // totype "doc" selects the Word save inside PptToPDF, with wordExt
                                // as the file extension.
                                PptToPDF(index, lv, wordExt, "doc");
                            }
                            else if (fileType.ToLower() == ".xls" || fileType.ToLower() == ".xlsx")
                            {
                                // This inner try only rethrows; the exception still travels to the
                                // outer catch.
                                try
                                {
                                    // The remote name is the current time to the second plus
                                    // ".pdf", for example "20240105143015.pdf"; the same name is
                                    // used both to upload and to request the converted result.
                                    string ocrFileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";    //随机生成一个文件名 
                                    // Unregistered users go through the online service; registered
                                    // users convert locally through XlsToPDF in the else branch.
                                    if (!isReg)
                                    {
                                        // The temp folder sits under the application's startup
                                        // directory and is removed with Common.DeleteDir in both
                                        // the success and the failure branch of the upload.
                                        string temppath = Application.StartupPath + "\\temp\\";
                                        if (!Directory.Exists(temppath))
                                        {
                                            Directory.CreateDirectory(temppath);
                                        }
                                        // Distinct GUID names: tempPath receives the whole
                                        // workbook rendered as PDF, uploadPath the page-limited
                                        // copy that is sent.
                                        string tempPath = temppath + Guid.NewGuid().ToString() + "_temp.pdf";
                                        string uploadPath = temppath + Guid.NewGuid().ToString() + "_temp1.pdf";
                                        // The workbook is loaded from the item's source path and
                                        // saved to tempPath; Aspose.Cells chooses PDF output from
                                        // the ".pdf" extension.
                                        Workbook wk = new Workbook(((ItemInfomation)lv.Tag).FileFullPath);
                                        wk.Save(tempPath);
                                        // The rendered PDF is reopened with Aspose.Pdf so its
                                        // pages can be copied one by one.
                                        Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(tempPath);
                                        int num = pageSizeNum;
                                        var pageCount = pdfDocument.Pages.Count;

                                        // The upload is capped at pageSizeNum pages: with a limit
                                        // of 3, a 10-page render sends 3 pages, while a 2-page
                                        // render keeps its 2.
                                        if (pdfDocument.Pages.Count >= num)
                                        {
                                            pageCount = num;
                                        }

                                        // pdfNew collects the copied pages and grows by one page
                                        // on each pass of the loop.
                                        Aspose.Pdf.Document pdfNew = new Aspose.Pdf.Document();
                                        {
                                            // Aspose.Pdf page numbers start at 1, so i runs from 1
                                            // to pageCount inclusive.
                                            for (int i = 1, j = 1; i <= pageCount; i++, j++)
                                            {
                                                try
                                                {
                                                    // OpenOrCreate keeps an existing file and opens it
                                                    // with its position at offset 0.
                                                    using (FileStream fs = new FileStream(uploadPath,
                                                        FileMode.OpenOrCreate, FileAccess.ReadWrite))
                                                    {
                                                        MemoryStream memoryStream = new MemoryStream();
                                                        pdfNew.Pages.Add(pdfDocument.Pages[i]);
                                                        // Each save writes the whole of pdfNew so far, pages
                                                        // 1 to i, not just the page added on this pass.
                                                        pdfNew.Save(memoryStream, Aspose.Pdf.SaveFormat.Pdf);
                                                        // ToArray returns the full buffer whatever Position
                                                        // is, and fs writes at offset 0, so each pass
                                                        // overwrites uploadPath from its start with the
                                                        // latest snapshot of pdfNew.
                                                        memoryStream.Position = fs.Length;
                                                        fs.Write(memoryStream.ToArray(), 0, memoryStream.ToArray().Length);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A page that fails to copy or save is skipped, and
                                                    // earlier pages stay in the file. If every pass
                                                    // fails, uploadPath may not exist when it is
                                                    // uploaded.
                                                    continue;
                                                }
                                            }
                                            // A result above zero counts as a successful upload;
                                            // zero or less takes the else branch, which falls back
                                            // to mode "2".
                                            int result = UploadFile(Common.UploadAddress, uploadPath, ocrFileName, lv.Index);
                                            if (result > 0)
                                            {
                                                // OCRObj carries the item index and the number of
                                                // pages sent, the data OCRWrite receives as its
                                                // start argument.
                                                OCRObj ocr = new OCRObj();
                                                ocr.Index = lv.Index;
                                                ocr.PageCount = pageCount;
                                                ocr_thread = new Thread(OCRWrite);
                                                // As a background thread it does not keep the
                                                // process alive when the application exits.
                                                ocr_thread.IsBackground = true;
                                                ocr_thread.Start(ocr);

                                                // GetPDFWebUrl is called with the uploaded name and
                                                // the wanted extension; OCRWrite runs only while
                                                // this call is in progress, since the thread is
                                                // aborted right after it returns.
                                                string url = Common.GetPDFWebUrl(ocrFileName, wordExt, Common.ConvertAddress);
                                                // Progress reaches 100 here, before the download,
                                                // through the index parameter.
                                                listViewPlus1.SetStatusProgress(index, 100);
                                                if (ocr_thread != null)
                                                {
                                                    // Abort ends OCRWrite at whatever point it has
                                                    // reached.
                                                    ocr_thread.Abort();
                                                }
                                                // "lanronor_null" is the service's failure marker. On
                                                // failure the mode is switched to "2", both in the
                                                // radio button and in the ini file, so later
                                                // conversions stop using the online path, and the
                                                // user is told to retry.
                                                if (url == "lanronor_null")
                                                {
                                                    rdbModel2.Checked = true;
                                                    model = "2";
                                                    ini.Write_ini("model", "2", "Node");
                                                    // CompleteTips receives outPath, the message, isReg,
                                                    // the model just set and format; ShowDialog holds
                                                    // this call until the user closes it.
                                                    CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                                    complete.StartPosition = FormStartPosition.CenterScreen;
                                                    complete.ShowDialog();
                                                }
                                                else
                                                {
                                                    // basePath keeps outPath without an extension so a
                                                    // collision name can be rebuilt from it.
                                                    string basePath = outPath;
                                                    // outPath is the form's field, so the extension
                                                    // appended here stays on it after this method
                                                    // returns.
                                                    outPath += wordExt;
                                                    if (File.Exists(outPath))
                                                    {
                                                        // The collision suffix is a timestamp to the
                                                        // millisecond, for example "_20240105143015250". This
                                                        // branch also reassigns outPath, so the suffix
                                                        // carries into later uses of outPath in this call.
                                                        outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + wordExt;
                                                    }
                                                    // DownloadFile fetches the converted file from url
                                                    // into outPath, passing the item's index.
                                                    DownloadFile(url, outPath, lv.Index);
                                                    ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                                                    // FileFullConvertPath was set just before, so it
                                                    // names the same path, timestamped or not, that
                                                    // DownloadFile wrote.
                                                    listViewPlus1.SetStatusProgress(lv.Index, 100);
                                                }
                                                // The whole temp folder is deleted, not only the two
                                                // files made in this call.
                                                Common.DeleteDir(temppath);
                                            }
                                            else
                                            {
                                                // A failed upload takes the same fallback as the
                                                // service marker: mode "2" in the radio button and
                                                // the ini file, cleanup, then the retry message.
                                                rdbModel2.Checked = true;
                                                model = "2";
                                                ini.Write_ini("model", "2", "Node");
                                                Common.DeleteDir(temppath);
                                                CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                                complete.StartPosition = FormStartPosition.CenterScreen;
                                                complete.ShowDialog();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Registered users convert locally; totype "doc" makes
                                        // XlsToPDF save in Word format under wordExt.
                                        XlsToPDF(index, lv, wordExt, "doc");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // A bare throw keeps the original stack trace when the error
                                    // reaches the outer catch.
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            //文件转PDF
                            DocToPDF(index, lv, ".pdf", "pdf");
                        }
                        break;
                    // The Excel target mirrors the Word one, with the roles of Word and Excel
                    // sources swapped.
                    case FORMAT.File2EXCEL:

                        // Same ft rule: "0" gives ".xls", any other value ".xlsx".
                        string excelExt = (ft == "0" ? ".xls" : ".xlsx");
                        if (functionStatus == 0)
                        {
                            if (fileType.ToLower() == ".pdf")
                            {
                                // PDF sources go through PDFToOffice with the Excel extension and
                                // the current model.
                                PDFToOffice(fileType, index, lv, excelExt, model);
                            }
                            else if (fileType.ToLower() == ".xls" || fileType.ToLower() == ".xlsx")
                            {
                                // An Excel source under the Excel target is saved as PDF.
                                XlsToPDF(index, lv, ".pdf", "pdf");
                            }
                            else if (fileType.ToLower() == ".doc" || fileType.ToLower() == ".docx")
                            {
                                try
                                {
                                    // Same online flow as the Excel-to-Word branch above, starting
                                    // from a Word document. Registered users convert locally
                                    // through DocToPDF_Others.
                                    string ocrFileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";    //随机生成一个文件名 
                                    if (!isReg)
                                    {
                                        string temppath = Application.StartupPath + "\\temp\\";
                                        if (!Directory.Exists(temppath))
                                        {
                                            Directory.CreateDirectory(temppath);
                                        }
                                        string tempPath = temppath + Guid.NewGuid().ToString() + "_temp.pdf";
                                        string uploadPath = temppath + Guid.NewGuid().ToString() + "_temp1.pdf";
                                        // Aspose.Words loads the source, and saving to tempPath
                                        // renders PDF because of the ".pdf" extension.
                                        Aspose.Words.Document doc = new Document(((ItemInfomation)lv.Tag).FileFullPath);
                                        doc.Save(tempPath);
                                        Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(tempPath);
                                        // Same cap as before: the upload holds at most pageSizeNum
                                        // pages.
                                        int num = pageSizeNum;
                                        var pageCount = pdfDocument.Pages.Count;

                                        if (pdfDocument.Pages.Count >= num)
                                        {
                                            pageCount = num;
                                        }

                                        Aspose.Pdf.Document pdfNew = new Aspose.Pdf.Document();
                                        // Pages are copied one at a time into pdfNew, and each
                                        // pass rewrites uploadPath from its start with everything
                                        // copied so far.
                                        for (int i = 1, k = 1; i <= pageCount; i++, k++)
                                        {
                                            try
                                            {
                                                using (FileStream fs = new FileStream(uploadPath,
                                                    FileMode.OpenOrCreate, FileAccess.ReadWrite))
                                                {
                                                    MemoryStream memoryStream = new MemoryStream();
                                                    pdfNew.Pages.Add(pdfDocument.Pages[i]);
                                                    pdfNew.Save(memoryStream, Aspose.Pdf.SaveFormat.Pdf);
                                                    memoryStream.Position = fs.Length;
                                                    fs.Write(memoryStream.ToArray(), 0, memoryStream.ToArray().Length);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failed page is skipped; pages already written
                                                // stay in uploadPath.
                                                continue;
                                            }
                                        }
                                        // The upload result decides between the online conversion
                                        // and the mode "2" fallback.
                                        int result = UploadFile(Common.UploadAddress, uploadPath, ocrFileName, lv.Index);

                                        if (result > 0)
                                        {
                                            OCRObj ocr = new OCRObj();
                                            ocr.Index = lv.Index;
                                            ocr.PageCount = pageCount;
                                            ocr_thread = new Thread(OCRWrite);
                                            ocr_thread.IsBackground = true;
                                            ocr_thread.Start(ocr);
                                            // The request asks for the Excel extension chosen
                                            // above.
                                            string url = Common.GetPDFWebUrl(ocrFileName, excelExt, Common.ConvertAddress);
                                            listViewPlus1.SetStatusProgress(index, 100);
                                            if (ocr_thread != null)
                                            {
                                                ocr_thread.Abort();
                                            }
                                            // Marker path: the same fallback to mode "2" as in the
                                            // Word branch.
                                            if (url == "lanronor_null")
                                            {
                                                rdbModel2.Checked = true;
                                                model = "2";
                                                ini.Write_ini("model", "2", "Node");
                                                CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                                complete.StartPosition = FormStartPosition.CenterScreen;
                                                complete.ShowDialog();
                                            }
                                            else
                                            {
                                                // Here outPath is not reassigned and no collision
                                                // check is made; the extension is appended at each
                                                // use, so outPath keeps its base value after this
                                                // branch.
                                                DownloadFile(url, outPath + excelExt, lv.Index);


                                                ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath + excelExt;
                                                listViewPlus1.SetStatusProgress(lv.Index, 100);
                                            }
                                            // The temp folder is removed after either outcome of
                                            // the marker check.
                                            Common.DeleteDir(temppath);
                                        }
                                        else
                                        {
                                            // Upload failure: fallback to mode "2", cleanup and
                                            // the retry message.
                                            rdbModel2.Checked = true;
                                            model = "2";
                                            ini.Write_ini("model", "2", "Node");
                                            Common.DeleteDir(temppath);
                                            CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                            complete.StartPosition = FormStartPosition.CenterScreen;
                                            complete.ShowDialog();
                                        }
                                    }
                                    else
                                    {
                                        // Registered users: the Word file becomes an in-memory PDF
                                        // that DocToPDF_Others saves in Excel format under
                                        // excelExt.
                                        DocToPDF_Others(index, lv, excelExt, "xls");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    throw;
                                }
                            }
                            else if (fileType.ToLower() == ".ppt" || fileType.ToLower() == ".pptx")
                            {
                                // totype "xls" selects the Excel save inside PptToPDF.
                                PptToPDF(index, lv, excelExt, "xls");
                            }
                        }
                        else
                        {
                            // A non-zero functionStatus makes XlsToPDF write a ".pdf" whatever the
                            // input.
                            XlsToPDF(index, lv, ".pdf", "pdf");
                        }

                        break;
                    // The PPT target has no online branch; every source here converts locally.
                    case FORMAT.File2PPT:
                        {
                            // ft "0" gives ".ppt", any other value ".pptx".
                            string pptExt = (ft == "0" ? ".ppt" : ".pptx");
                            {
                                if (functionStatus == 0)
                                {
                                    if (fileType.ToLower() == ".pdf")
                                    {
                                        // The extension is recomputed inline; it equals pptExt.
                                        PDFToOffice(fileType, index, lv, (ft == "0" ? ".ppt" : ".pptx"), model);
                                    }
                                    else if (fileType.ToLower() == ".ppt" || fileType.ToLower() == ".pptx")
                                    {
                                        // A PPT source under the PPT target becomes PDF.
                                        PptToPDF(index, lv, ".pdf", "pdf");
                                    }
                                    else if (fileType.ToLower() == ".doc" || fileType.ToLower() == ".docx")
                                    {
                                        // Word to PPT goes through DocToPDF_Others with totype
                                        // "ppt", which saves with SaveFormat.Pptx.
                                        DocToPDF_Others(index, lv, pptExt, "ppt");
                                    }
                                    else if (fileType.ToLower() == ".xls" || fileType.ToLower() == ".xlsx")
                                    {
                                        // totype "ppt" selects the presentation save inside
                                        // XlsToPDF.
                                        XlsToPDF(index, lv, pptExt, "ppt");
                                    }
                                }
                                else
                                {
                                    //文件转PDF
                                    PptToPDF(index, lv, ".pdf", "pdf");
                                }
                            }
                        }
                        break;
                    // HTML ignores functionStatus; only the extensions listed below do anything,
                    // and any other leaves the item untouched.
                    case FORMAT.File2HTML:
                        {
                            // Upper-casing lets ".pdf" match ".PDF".
                            switch (fileType.ToUpper())
                            {
                                case ".PDF":
                                    // With a null document FileToHTML opens the source itself and
                                    // handles any password prompt there.
                                    FileToHTML(fileType, index, lv, null, "pdf");
                                    break;
                                case ".DOC":
                                case ".DOCX":
                                    //先将Word转换为Pdf在进行转换.
                                    Aspose.Pdf.Document wordPdf = DocToPDF_Others(index, lv, "", "jpg");
                                    // convertType "doc" tells FileToHTML to map its own progress
                                    // onto 50–100.
                                    FileToHTML(fileType, index, lv, wordPdf, "doc");
                                    break;
                                case ".XLS":
                                case ".XLSX":
                                    //先将Excel转换为Pdf在进行转换.
                                    Aspose.Pdf.Document excelPdf = XlsToPDF(index, lv, "", "jpg");
                                    FileToHTML(fileType, index, lv, excelPdf, "xls");
                                    break;
                                case ".PPT":
                                case ".PPTX":
                                    //先将PPT转换为Pdf在进行转换.
                                    Aspose.Pdf.Document pptPdf = PptToPDF(index, lv, "", "jpg");
                                    // PPT passes "xls" as convertType. FileToHTML only checks for
                                    // "pdf", so any other value selects the 50–100 progress range.
                                    FileToHTML(fileType, index, lv, pptPdf, "xls");
                                    break;
                            }
                        }

                        break;
                    case FORMAT.File2TXT:

                        // functionStatus 0 extracts text; any other value turns the file into PDF
                        // through TXTToPDF.
                        if (functionStatus == 0)
                        {
                            switch (fileType.ToUpper())
                            {
                                case ".PDF":
                                    // A null document makes FileToTXT open the source PDF itself.
                                    FileToTXT(fileType, index, lv, null, "pdf");
                                    break;
                                case ".DOC":
                                case ".DOCX":
                                    //先将Word转换为Pdf在进行转换.
                                    Aspose.Pdf.Document wordPdf = DocToPDF_Others(index, lv, "", "jpg");
                                    // The Word file was first rendered to an in-memory PDF; its
                                    // text is now extracted page by page.
                                    FileToTXT(fileType, index, lv, wordPdf, "doc");
                                    break;
                                case ".XLS":
                                case ".XLSX":
                                    //先将Excel转换为Pdf在进行转换.
                                    Aspose.Pdf.Document excelPdf = XlsToPDF(index, lv, "", "jpg");
                                    // Same two-stage route for Excel.
                                    FileToTXT(fileType, index, lv, excelPdf, "xls");
                                    break;

                                case ".PPT":
                                case ".PPTX":
                                    //先将PPT转换为Pdf在进行转换.
                                    Aspose.Pdf.Document pptPdf = PptToPDF(index, lv, "", "jpg");
                                    // As with HTML, any convertType other than "pdf" maps text
                                    // extraction progress onto 50–100.
                                    FileToTXT(fileType, index, lv, pptPdf, "xls");
                                    break;
                                case ".TXT":
                                    // A .txt input under this target goes the other way, into PDF.
                                    TXTToPDF(fileType, index, lv);
                                    break;
                            }
                        }
                        else
                        {
                            // The else path calls TXTToPDF for whatever file type arrived.
                            TXTToPDF(fileType, index, lv);
                        }
                        break;
                    case FORMAT.File2IMG:

                        // functionStatus 0 renders documents to images and turns image files into
                        // PDF; any other value sends everything to IMGToPDF.
                        if (functionStatus == 0)
                        {
                            switch (fileType.ToUpper())
                            {
                                case ".PDF":
                                    // PDF sources are rendered directly, with the full 0–100
                                    // progress range.
                                    FileToIMG(fileType, index, lv, null, "pdf");
                                    break;
                                case ".DOC":
                                case ".DOCX":
                                    //先将Word转换为Pdf在进行转换.
                                    Aspose.Pdf.Document wordPdf = DocToPDF_Others(index, lv, "", "jpg");
                                    // Word source: in-memory PDF first, then image rendering with
                                    // progress in the second half.
                                    FileToIMG(fileType, index, lv, wordPdf, "doc");
                                    break;
                                case ".XLS":
                                case ".XLSX":
                                    //先将Excel转换为Pdf在进行转换.
                                    Aspose.Pdf.Document excelPdf = XlsToPDF(index, lv, "", "jpg");
                                    // The Excel source follows the same two stages.
                                    FileToIMG(fileType, index, lv, excelPdf, "xls");
                                    break;

                                case ".PPT":
                                case ".PPTX":
                                    //先将PPT转换为Pdf在进行转换.
                                    Aspose.Pdf.Document pptPdf = PptToPDF(index, lv, "", "jpg");
                                    // Images are rendered from the intermediate PDF. Any
                                    // convertType other than "pdf" puts progress in the second
                                    // half.
                                    FileToIMG(fileType, index, lv, pptPdf, "xls");
                                    break;
                                case ".JPG":
                                case ".JPEG":
                                case ".GIF":
                                case ".BMP":
                                case ".PNG":
                                case ".TIF":
                                case ".TIFF":
                                    // Each listed image extension, matched case-insensitively,
                                    // goes to IMGToPDF.
                                    IMGToPDF(fileType, index, lv);
                                    break;
                            }
                        }
                        else
                        {
                            // The else path calls IMGToPDF whatever the file type.
                            IMGToPDF(fileType, index, lv);
                        }
                        break;

                    case FORMAT.File2XML:
                        // XML and EPUB always pass mode "2" to PDFToOffice, whatever value was
                        // read from the ini file above.
                        PDFToOffice(fileType, index, lv, ".xml", "2");
                        break;
                    case FORMAT.File2EPUB:
                        PDFToOffice(fileType, index, lv, ".epub", "2");
                        break;
                    case FORMAT.Merge:
                        // Merge receives the index parameter, while Split, RemoveArtifacts and
                        // Compress receive lv.Index.
                        Merge(index, lv);
                        break;
                    case FORMAT.Split:
                        // lv.Index needs a non-null lv; with a null item this throws, and the
                        // catch below, finding lv null, returns true.
                        Split(lv.Index, lv);
                        break;
                    case FORMAT.Artifacts:
                        RemoveArtifacts(lv.Index, lv);
                        break;
                    case FORMAT.Compress:
                        Compress(lv.Index, lv);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Without an item there is nothing to name or mark, so the error is dropped and
                // converted stays true.
                if (lv != null)
                {
                    // The message names the file and asks the user to close it if it is open
                    // elsewhere.
                    MessageBox.Show(((ItemInfomation)lv.Tag).FileName + " 文件转换出错，请检查文件是否已经打开占用，如果已打开占用请关闭文件再进行转换", "联系客服QQ：123456789", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The failed item is still passed to UpdateLstState, as successful ones are at
                    // the end of each converter.
                    UpdateLstState(lv);
                    converted = false;
                }
            }
            finally
            {
                // ClearMemory runs after every dispatch, including when the catch set the result
                // to false.
                ClearMemory();
            }
            return converted;
        }

        /// <summary>
        /// Thread entry for the HTML save. For unregistered users it first drops every page after
        /// pageSizeNum, then writes HTML next to outPath. Exceptions are swallowed, so the polling
        /// loop in FileToHTML is the only way progress is seen, and FileToHTML looks for the file.
        /// </summary>
        private void pdf_to_html_callback(object obj)
        {
            // An argument that is not an HTMLObj is ignored and the thread ends at once.
            HTMLObj o = obj as HTMLObj;
            if (o != null)
            {
                // The document object is shared with FileToHTML, which reads its page count after
                // starting this thread.
                Aspose.Pdf.Document pdfdocument = o.pdfdocument;
                try
                {
                    if (!isReg)
                    {
                        // Pages are deleted only when the document has more than pageSizeNum
                        // pages.
                        int num = pageSizeNum;
                        if (pdfdocument.Pages.Count > num)
                        {
                            // Example: 10 pages with a limit of 3 gives an array of 7 entries
                            // holding page numbers 4 through 10.
                            int[] ints = new int[pdfdocument.Pages.Count - num];
                            int j = (pageSizeNum + 1);
                            // i fills the array from index 0 while j walks the page numbers from
                            // pageSizeNum + 1 to the last page.
                            for (int i = 1; j <= pdfdocument.Pages.Count; i++, j++)
                            {
                                ints[i - 1] = j;
                            }
                            // All trailing pages are deleted in one call.
                            pdfdocument.Pages.Delete(ints);
                        }
                    }
                    // Saves HTML to o.outPath, which FileToHTML sets to outPath plus ".html".
                    pdfdocument.Save(o.outPath, Aspose.Pdf.SaveFormat.Html);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Converts a Word file into an Aspose PDF built in memory, then saves it as totype. With
        /// totype "jpg", or any other unmatched value, nothing is written and the in-memory PDF is
        /// returned for a later stage. An error is passed on to ConvertObj.
        /// </summary>
        private Aspose.Pdf.Document DocToPDF_Others(int index = 0, ListViewItem lv = null, string suffix = "", string totype = "")
        {
            // The item's source path is loaded with Aspose.Words; a load failure escapes before
            // the try and reaches ConvertObj.
            Aspose.Words.Document doc = new Document(((ItemInfomation)lv.Tag).FileFullPath);
            string basePath = outPath;
            // With suffix "" (the "jpg" case) outPath stays as it is; a collision there still adds
            // a timestamp, and later stages append their own extension to that value.
            outPath += suffix;
            if (File.Exists(outPath))
            {
                outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + suffix;

            }

            if (doc == null)
                return null;
            // j is overwritten with 50 on every pass, so each page's progress is computed against
            // 50.
            int j = 100;
            int sP = 1;
            // Without a page range the whole document is taken, pages 1 to PageCount.
            int eP = doc.PageCount;
            int number = eP;
            // GetPage parses the text of the item's fourth column; its first and last entries
            // bound the range.
            List<int> lst = GetPage(lv.SubItems[3].Text);
            if (lst != null && lst.Count > 0)
            {
                sP = lst[0];
                eP = lst[lst.Count - 1];
                // Example: a list [3, 4, 5, 6, 7] on a 5-page document gives sP 3, eP clamped from
                // 7 to 5, and number 3.
                if (eP > doc.PageCount)
                {
                    eP = doc.PageCount;
                }
                number = eP - sP + 1;
            }

            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;

            // pdfdoc collects only the selected pages and is what the caller receives.
            Aspose.Pdf.Document pdfdoc = new Aspose.Pdf.Document();
            try
            {
                pdfdoc.Pages.Delete();
                //局部转换
                if (!isReg)
                {
                    // When the document reaches the limit, any user range is replaced by pages 1
                    // to pageSizeNum; a shorter document keeps the user's range.
                    if (doc.PageCount >= pageSizeNum)
                    {
                        eP = pageSizeNum;
                        sP = 1;
                        number = pageSizeNum;
                    }
                }
                bool flag = false;

                MemoryStream memoryStream;
                // The document is rendered to PDF once, and the page bounds pick its pages: page
                // i + 1 on each pass, the pages the page count column counts.
                memoryStream = new MemoryStream();
                // The whole Word document is rendered to PDF in memory once, and Aspose.Pdf
                // reopens that stream.
                doc.Save(memoryStream, Aspose.Words.SaveFormat.Pdf);
                Aspose.Pdf.Document pdfdocNew = new Aspose.Pdf.Document(memoryStream);
                // Example: with sP 3 and eP 5, i runs 2, 3, 4 and k runs 1, 2, 3.
                for (int i = sP - 1, k = 1; i < eP; i++, k++)
                {
                    try
                    {
                        pdfdoc.Pages.Add(pdfdocNew.Pages[i + 1]);
                    }
                    catch (Exception ex)
                    {
                        // A page that fails to import is skipped; the finally still moves the
                        // progress bar.
                        continue;
                    }
                    finally
                    {
                        j = 50;
                        // Progress tops out at 50: with number 4 the passes report 12, 25, 37 and
                        // 50, leaving 50–100 to the stage that uses the returned PDF.
                        int val = k * j / number;
                        listViewPlus1.SetStatusProgress(lv.Index, val);
                    }
                }

                if (!flag)
                {
                    if (!isReg)
                    {
                        // The limit is applied again after the import.
                        for (int i = pdfdoc.Pages.Count; i > pageSizeNum && i > 0; i--)
                        {
                            // Deleting from the last page down leaves the lower page numbers
                            // unchanged after each deletion.
                            pdfdoc.Pages.Delete(i);
                        }
                    }
                    // Each save writes outPath, which already holds the caller's extension and any
                    // timestamp suffix.
                    switch (totype)
                    {
                        case "doc":
                            pdfdoc.Save(outPath, Aspose.Pdf.SaveFormat.Doc);
                            break;
                        case "xls":
                            pdfdoc.Save(outPath, Aspose.Pdf.SaveFormat.Excel);
                            break;
                        case "ppt":
                            pdfdoc.Save(outPath, Aspose.Pdf.SaveFormat.Pptx);
                            break;
                        case "pdf":
                            pdfdoc.Save(outPath, Aspose.Pdf.SaveFormat.Pdf);
                            break;
                        default:
                            break;
                    }
                }

                // For "jpg" the item is left for the later HTML, text or image stage to update.
                if (totype != "jpg")
                {
                    UpdateLstState(lv);
                }
            }
            catch (Exception ex)
            {
                // Rethrown errors reach ConvertObj, which reports them.
                throw;
            }
            // The returned document is the page-selected PDF, also when it has already been saved.
            return pdfdoc;
        }


        /// <summary>
        /// pdf转html方法,保持线程通用.
        /// </summary>
        /// <param name="fileType"></param>
        /// <param name="index"></param>
        /// <param name="lv"></param>
        /// <param name="pdfDoc"></param>
        private void FileToHTML(string fileType = null, int index = 0, ListViewItem lv = null, Aspose.Pdf.Document pdfDoc = null, string convertType = "pdf")
        {
            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath + ".html";
            // pdfDoc is non-null when an earlier stage built it; only a direct PDF source is
            // opened here.
            try
            {
                if (pdfDoc == null)
                {
                    pdfDoc = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath);
                }
            }
            catch (Aspose.Pdf.InvalidPasswordException ex)
            {
                // The password dialog is placed near the top left of the list, converted to screen
                // coordinates.
                PassWord frmPassWord = new PassWord(Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath));
                frmPassWord.StartPosition = FormStartPosition.Manual;
                frmPassWord.Location = this.PointToScreen(new Point(110, listViewPlus1.Location.Y + 20));
                DialogResult result = frmPassWord.ShowDialog();
                bool locked = true;
                // Each wrong password shows the dialog again; the loop stops when a password opens
                // the file or the dialog returns anything but OK.
                while (result == DialogResult.OK && locked)
                {
                    try
                    {
                        pdfDoc = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath, frmPassWord.new_password);
                        locked = false;
                    }
                    catch (Aspose.Pdf.InvalidPasswordException exx)
                    {
                        result = frmPassWord.ShowDialog();
                    }
                }
                // Cancel removes the item from lstviews and from the list, restores the start
                // button and returns without converting.
                if (result == DialogResult.Cancel)
                {
                    MessageBox.Show("因为[" + Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath) + "]文件已加密，系统将自动跳过该次转换.请重新操作.");
                    lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
                    listViewPlus1.RemoveFile(index);
                    if (thread != null)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = Resources.start;
                        // Aborts the form's thread field when it is set.
                        thread.Abort();
                    }
                    // The start button is also restored when every remaining item is finished.
                    if (listViewPlus1.IsAllFinished)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = Resources.start;
                    }
                    return;
                }
            }
            // Saving runs on its own thread so this one can poll the output folder and update
            // progress in the meantime.
            Thread th = new Thread(pdf_to_html_callback);
            HTMLObj obj = new HTMLObj();
            // The HTML file is outPath plus ".html", the same path stored as FileFullConvertPath.
            obj.outPath = outPath + ".html";
            obj.pdfdocument = pdfDoc;
            th.Start(obj);
            int num = 1;
            // count is read after the save thread has started.
            int count = pdfDoc.Pages.Count;

            // For unregistered users count is capped at pageSizeNum to match the pages the save
            // thread keeps.
            if (!isReg)
            {
                int num7 = pageSizeNum;
                if (count >= num7)
                {
                    count = num7;
                }
            }
            while (true)
            {
                try
                {
                    // Once the "_files" folder holds any file the first test is true on its own,
                    // so num rises by one per pass; a missing folder throws, is ignored and leaves
                    // num unchanged.
                    if (Directory.GetFiles(outPath + "_files").Length != 0 ||
                        Directory.GetFiles(outPath + "_files", "img_" + num.ToString().PadLeft(2, '0') + ".*").Length != 0)
                    {
                        num++;
                    }
                }
                catch (Exception ex)
                {
                }
                // The loop ends when the counter reaches the page count, or when the save thread
                // has ended, whether it wrote the file or failed.
                if (num >= count || !th.IsAlive)
                {
                    // Since num starts at 1, a count of 0 or 1 ends the loop on its first pass,
                    // before any division.
                    break;
                }
                if (convertType == "pdf")
                {
                    // Example: count 20 and num 5 give 25 for a direct PDF.
                    listViewPlus1.SetStatusProgress(lv.Index, ((num * 100) / count));
                }
                else
                {
                    // Example: count 20 and num 5 give 5 * 50 / 20 + 50 = 62 for a source that
                    // already used 0–50.
                    listViewPlus1.SetStatusProgress(lv.Index, ((num * 50) / count) + 50);
                }

                Thread.Sleep(30);
            }
            try
            {
                bool flag = false;
                // The empty loop waits until style.css appears in the resource folder or the save
                // thread ends; a missing folder throws into the empty catch and skips the jump to
                // 100.
                do
                {
                    //判断转HTML过程中是否已经出现style.css文件,优化进度条.
                } while (Directory.GetFiles(outPath + "_files", "style.css").Length == 0 && th.IsAlive);
                flag = true;

                if (flag)
                {
                    listViewPlus1.SetStatusProgress(lv.Index, 100);
                }
            }
            catch (Exception ex)
            {
            }
            // A save that failed wrote no file; ConvertObj reports it.
            th.Join();
            if (!File.Exists(obj.outPath))
            {
                throw new IOException(obj.outPath);
            }
            // UpdateLstState runs only after the HTML file was found.
            UpdateLstState(lv);
        }

        /// <summary>
        /// pdf转txt方法,保持线程通用.
        /// </summary>
        /// <param name="fileType"></param>
        /// <param name="index"></param>
        /// <param name="lv"></param>
        /// <param name="pdfDoc"></param>

        private void FileToTXT(string fileType = null, int index = 0, ListViewItem lv = null, Aspose.Pdf.Document pdfDoc = null, string convertType = "pdf")
        {
            // Same collision rule as elsewhere: an existing .txt gets the timestamp suffix.
            string basePath = outPath;
            // basePath keeps outPath without an extension so a collision name can be built from
            // it.
            outPath += ".txt";

            if (File.Exists(outPath))
            {
                outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt";
            }

            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;

            try
            {
                // An earlier stage's PDF is used as given; only a direct PDF source is opened
                // here.
                if (pdfDoc == null)
                {
                    pdfDoc = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath);
                }
            }
            catch (Aspose.Pdf.InvalidPasswordException ex)
            {
                PassWord frmPassWord = new PassWord(Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath));
                frmPassWord.StartPosition = FormStartPosition.Manual;
                frmPassWord.Location = this.PointToScreen(new Point(110, listViewPlus1.Location.Y + 20));
                DialogResult result = frmPassWord.ShowDialog();
                bool locked = true;
                while (result == DialogResult.OK && locked)
                {
                    try
                    {
                        pdfDoc = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath, frmPassWord.new_password);
                        locked = false;
                    }
                    catch (Aspose.Pdf.InvalidPasswordException exx)
                    {
                        result = frmPassWord.ShowDialog();
                    }
                }
                // On Cancel, outPath and FileFullConvertPath already hold the .txt path set above.
                if (result == DialogResult.Cancel)
                {
                    MessageBox.Show("因为[" + Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath) + "]文件已加密，系统将自动跳过该次转换.请重新操作.");
                    lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
                    listViewPlus1.RemoveFile(index);
                    if (thread != null)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = Resources.start;
                        thread.Abort();
                    }
                    if (listViewPlus1.IsAllFinished)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = Resources.start;
                    }
                    return;
                }
            }

            // One PdfExtractor is bound to the document and reused for every page.
            Aspose.Pdf.Facades.PdfExtractor pdfExtractor = new Aspose.Pdf.Facades.PdfExtractor(pdfDoc);

            // FileMode.Create truncates any existing file at that path; the stream stays open
            // across all pages.
            FileStream fs = new FileStream(outPath, FileMode.Create);
            pdfExtractor.ExtractTextMode = 0;


            int sP = 1;
            int eP = pdfDoc.Pages.Count;
            int number = eP;
            // The range works as in DocToPDF_Others: the first and last GetPage entries bound the
            // pages, and the end is clamped to the page count.
            List<int> lst = GetPage(lv.SubItems[3].Text);
            if (lst != null && lst.Count > 0)
            {
                sP = lst[0];
                eP = lst[lst.Count - 1];
                if (eP > pdfDoc.Pages.Count)
                {
                    eP = pdfDoc.Pages.Count;
                }
                number = eP - sP + 1;
            }

            if (!isReg)
            {
                // Reaching the limit replaces any user range with pages 1 to pageSizeNum.
                if (pdfDoc.Pages.Count >= pageSizeNum)
                {
                    eP = (int)pageSizeNum;
                    sP = 1;
                    number = (int)pageSizeNum;
                    
                }
            }
            // Aspose.Pdf pages are numbered from 1, so the loop includes eP.
            for (int i = sP, j = 1; i <= eP; i++, j++)
            {
                try
                {
                    // Setting the start and end to the same page extracts one page per pass.
                    pdfExtractor.StartPage = i;
                    pdfExtractor.EndPage = i;
                    pdfExtractor.ExtractText(Encoding.UTF8); //* set the extracted text encoding-
                    // GetText writes this page's text into the open stream, so pages follow one
                    // another in order in the file.
                    pdfExtractor.GetText(fs);
                }
                catch (Exception ex)
                {
                    // A failed page is skipped and later pages are still written.
                    continue;
                }
                finally
                {
                    if (convertType == "pdf")
                    {
                        // Example: number 4 gives 25, 50, 75 and 100.
                        listViewPlus1.SetStatusProgress(lv.Index, ((j * 100) / number));
                    }
                    else
                    {
                        // Example: number 4 gives 62, 75, 87 and 100.
                        listViewPlus1.SetStatusProgress(lv.Index, ((j * 50) / number) + 50);
                    }
                }
            }            
            // The stream is closed before UpdateLstState, so the file is complete when the item is
            // marked.
            fs.Close();
            UpdateLstState(lv);
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="index"></param>
        /// <param name="lv"></param>
        private void Compress(int index = 0, ListViewItem lv=null)
        {
            // The suffix is appended to the field with no existence check.
            outPath += "[压缩].pdf";
            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;

            // pdfDoc stays null only if the password path returns before it is opened.
            Aspose.Pdf.Document pdfDoc = null;
            try
            {
                pdfDoc = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath);
            }
            catch (Aspose.Pdf.InvalidPasswordException ex)
            {
                PassWord frmPassWord = new PassWord(Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath));
                frmPassWord.StartPosition = FormStartPosition.Manual;
                frmPassWord.Location = this.PointToScreen(new Point(110, listViewPlus1.Location.Y + 20));
                DialogResult result = frmPassWord.ShowDialog();
                bool locked = true;
                while (result == DialogResult.OK && locked)
                {
                    try
                    {
                        pdfDoc = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath, frmPassWord.new_password);
                        locked = false;
                    }
                    catch (Aspose.Pdf.InvalidPasswordException exx)
                    {
                        result = frmPassWord.ShowDialog();
                    }
                }
                if (result == DialogResult.Cancel)
                {
                    MessageBox.Show("因为[" + Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath) + "]文件已加密，系统将自动跳过该次转换.请重新操作.");
                    lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
                    listViewPlus1.RemoveFile(index);
                    if (thread != null)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = Resources.start;
                        thread.Abort();
                    }
                    if (listViewPlus1.IsAllFinished)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = Resources.start;
                    }
                    return;
                }
            }

            

            // The range rules match FileToTXT: GetPage bounds, end clamped, then the unregistered
            // limit overrides.
            int sP = 1;
            int eP = pdfDoc.Pages.Count;
            int number = eP;
            List<int> lst = GetPage(lv.SubItems[3].Text);
            if (lst != null && lst.Count > 0)
            {
                sP = lst[0];
                eP = lst[lst.Count - 1];
                if (eP > pdfDoc.Pages.Count)
                {
                    eP = pdfDoc.Pages.Count;
                }
                number = eP - sP + 1;
            }
            if (!isReg)
            {
                if (pdfDoc.Pages.Count >= pageSizeNum)
                {
                    eP = (int)pageSizeNum;
                    sP = 1;
                    number = (int)pageSizeNum;

                }
            }
            // The selected pages are copied into a fresh document, which is the one optimized and
            // saved.
            Aspose.Pdf.Document pdfdocument = new Aspose.Pdf.Document();
            // This loop sits outside any try, so a failing page copy throws straight to
            // ConvertObj.
            for (int i = sP, j = 1; i <= eP; i++, j++)
            {
                pdfdocument.Pages.Add(pdfDoc.Pages[i]);
                // Copying fills 0–90: with number 3 the passes report 30, 60 and 90, and the last
                // 10 is left for optimization and saving.
                int val = j * 90 / number;
                listViewPlus1.SetStatusProgress(lv.Index, val);
            }
            

            try
            {
                Aspose.Pdf.Document.OptimizationOptions pdfOptimizationOptions = new Aspose.Pdf.Document.OptimizationOptions();
                // Duplicate streams are linked and unused objects and streams removed, alongside
                // the image compression set below.
                pdfOptimizationOptions.LinkDuplcateStreams = true;
                pdfOptimizationOptions.RemoveUnusedObjects = true;
                pdfOptimizationOptions.RemoveUnusedStreams = true;
                pdfOptimizationOptions.AllowReusePageContent = true;

                // ImageQuality applies to the images recompressed because CompressImages is set.
                pdfOptimizationOptions.ImageQuality = 15;


                // Fonts stay embedded in the output.
                pdfOptimizationOptions.UnembedFonts = false;
                //是否压缩图片
                pdfOptimizationOptions.CompressImages = true;
                // OptimizeResources applies all the options to the copied document in place.
                pdfdocument.OptimizeResources(pdfOptimizationOptions);

                ((ItemInfomation)listViewPlus1.Items[lv.Index].Tag).FileFullConvertPath = outPath;

                // Saves the optimized copy to outPath, the path just stored on the item.
                pdfdocument.Save(outPath, Aspose.Pdf.SaveFormat.Pdf);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {

                // Reaches 100 even when optimizing or saving failed; that error is passed on to
                // ConvertObj, which reports it.
                listViewPlus1.SetStatusProgress(lv.Index, 100);
            }
            // Reached only after a successful save, since a failure is rethrown first.
            UpdateLstState(lv);
        }
    }
}
