/*
 * Converts the PDF behind each list row in one of three ways: it strips page artifacts, splits
 * pages into separate PDFs, or turns pages into Word, Excel, PowerPoint, XML or other formats,
 * either locally with Aspose or through an upload-and-download conversion service. Each method
 * takes the row whose Tag is an ItemInfomation holding the source path, reads the page selection
 * from the row's fourth subitem and builds its output name on the shared outPath field, recording
 * a path in FileFullConvertPath. When the source is encrypted, a PassWord dialog is shown until
 * the password works or the user gives up; cancelling removes the row, restores the start button
 * and aborts the worker thread. Progress goes to listViewPlus1 per row, and runs that finish
 * normally end with UpdateLstState.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Aspose.Cells;
using Aspose.Slides;
using ListControls;

namespace LANRONOR
{
    /// <summary>
    /// 处理窗体
    /// </summary>
    public partial class HomeInfo : Form
    {
        /// <summary>
        /// 移除水印
        /// </summary>
        private void RemoveArtifacts(int index = 0, ListViewItem lv = null)
        {
            // The suffix is appended to the field itself, not to a copy, so calling this twice
            // without resetting outPath would stack the suffixes onto one name.
            outPath = string.Concat(outPath, "[去除水印].pdf");
            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;

            // pdfDocument stays null until a load succeeds. doc starts empty and receives only the
            // pages that are kept, so the source file is never changed.
            Aspose.Pdf.Document pdfDocument = null;
            Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
            try
            {
                // Opening without a password is the first try. An InvalidPasswordException from
                // this call is how an encrypted file is detected.
                pdfDocument = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath);
            }
            catch (Aspose.Pdf.InvalidPasswordException)
            {
                // The dialog is shown with the file name only. It is placed at a fixed horizontal
                // offset and just below the top of the list control, converted to screen
                // coordinates.
                PassWord pass = new PassWord(Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath));
                pass.StartPosition = FormStartPosition.Manual;
                pass.Location = this.PointToScreen(new System.Drawing.Point(110, listViewPlus1.Location.Y + 20));

                DialogResult dr = pass.ShowDialog();
                bool locked = true;
                // Keeps asking while the user presses OK with a wrong password: each failed open
                // reopens the dialog, and a successful open clears locked. Any result other than
                // OK ends the loop.
                while (dr == DialogResult.OK && locked)
                {
                    try
                    {
                        pdfDocument = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath, pass.new_password);
                        locked = false;
                    }
                    catch (Aspose.Pdf.InvalidPasswordException) { dr = pass.ShowDialog(); }
                }
                // Giving up drops the item from both lstviews, keyed by full path, and the list
                // control, keyed by index, so the two stay in step. The method returns before any
                // output is written.
                if (dr == DialogResult.Cancel)
                {
                    MessageBox.Show("因为[" + Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath) + "]文件已加密，系统将自动跳过该次转换.请重新操作.");

                    lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
                    listViewPlus1.RemoveFile(index);

                    if (thread != null)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = LANRONOR.Properties.Resources.start;
                        thread.Abort();
                    }

                    // Even when there is no worker thread, the start button is restored if this
                    // removal leaves every remaining row finished.
                    if (listViewPlus1.IsAllFinished)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = LANRONOR.Properties.Resources.start;
                    }
                    return;
                }
            }
            // Aspose page indexes start at 1, so the default range is 1..Pages.Count. A selection
            // narrows it to its first and last entries, with the last clamped to the page count,
            // and any page between them is included even if it was not listed. Example: entries
            // [3,4,9] on a 6-page file give pages 3..6 and count 4.
            int firstpage = 1;
            int lastpage = pdfDocument.Pages.Count;
            int count = lastpage;
            List<int> pageList = GetPage(lv.SubItems[3].Text);
            if (pageList != null && pageList.Count > 0)
            {
                firstpage = pageList[0];
                lastpage = pageList[pageList.Count - 1];

                if (lastpage > pdfDocument.Pages.Count) { lastpage = pdfDocument.Pages.Count; }
                count = lastpage - firstpage + 1;
            }
            // Unregistered copies are capped. If the file has at least pageSizeNum pages, the
            // range becomes 1..pageSizeNum whatever was selected. Example: pageSizeNum 5 and a
            // 12-page file with selection 8..10 give pages 1..5. A file shorter than pageSizeNum
            // keeps its selection.
            if (!HomeInfo.isReg)
            {
                int num = HomeInfo.pageSizeNum;
                if (pdfDocument.Pages.Count >= num)
                {
                    lastpage = num;
                    firstpage = 1;
                    count = num;
                }
            }
            // sp counts the pages copied so far, so the bar reaches 90 on the last page and the
            // last 10 points are left for deleting and saving. With count 8, the third page shows
            // 3*90/8 = 33.
            for (int j = firstpage, sp = 1; j <= lastpage; j++, sp++)
            {
                doc.Pages.Add(pdfDocument.Pages[j]);
                int progress = sp * 90 / count;
                listViewPlus1.SetStatusProgress(lv.Index, progress);
            }
            try
            {
                // Artifacts are deleted from the highest index down to 1, so each deletion leaves
                // the lower indexes, which are still to be visited, where they were.
                for (int i = 1; i <= doc.Pages.Count; i++)
                {
                    for (int j = doc.Pages[i].Artifacts.Count; j >= 1; j--)
                    {
                        doc.Pages[i].Artifacts.Delete(j);
                    }
                }
                // A failed delete or save is passed on to ConvertObj, which reports it.
                doc.Save(outPath);
            }
            catch (Exception ex) { throw; }
            finally { listViewPlus1.SetStatusProgress(lv.Index, 100); pdfDocument.Dispose(); }
            // Reached only when the save succeeded. A thrown error skips marking the row, though
            // the finally has already set the bar to 100 and disposed the source.
            UpdateLstState(lv);
        }

        /// <summary>
        /// 分割
        /// </summary>
        private void Split(int index = 0, ListViewItem lv = null)
        {
            // Opening and the password dialog work exactly as in RemoveArtifacts. Cancelling
            // returns before any split file is written.
            Aspose.Pdf.Document pdfDocument = null;
            Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
            try
            {
                pdfDocument = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath);
            }
            catch (Aspose.Pdf.InvalidPasswordException)
            {
                PassWord pass = new PassWord(Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath));
                pass.StartPosition = FormStartPosition.Manual;
                pass.Location = this.PointToScreen(new System.Drawing.Point(110, listViewPlus1.Location.Y + 20));
                DialogResult dr = pass.ShowDialog();
                bool locked = true;
                while (dr == DialogResult.OK && locked)
                {
                    try
                    {
                        pdfDocument = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath, pass.new_password);
                        locked = false;
                    }
                    catch (Aspose.Pdf.InvalidPasswordException) { dr = pass.ShowDialog(); }
                }
                if (dr == DialogResult.Cancel)
                {
                    MessageBox.Show("因为[" + Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath) + "]文件已加密，系统将自动跳过该次转换.请重新操作.");
                    lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
                    listViewPlus1.RemoveFile(index);

                    if (thread != null)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = LANRONOR.Properties.Resources.start;
                        thread.Abort();
                    }

                    if (listViewPlus1.IsAllFinished)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = LANRONOR.Properties.Resources.start;
                    }
                    return;
                }
            }
            // The page text chooses one of three outputs. Groups separated by ';' each become a
            // numbered file, a single non-empty selection becomes one file, and an empty selection
            // writes every page to a file of its own. No trial page cap is applied here.
            string pageText = lv.SubItems[3].Text;
            List<int> pdflist = new List<int>();
            string path = outPath;
            if (pageText.Contains(";"))
            {
                string[] groups = pageText.Split(';');
                for (int i = 0; i < groups.Length; i++)
                {
                    // Each group is parsed on its own; a group that parses to no pages writes no
                    // file.
                    pdflist = GetPage(groups[i]);
                    try
                    {
                        if (pdflist.Count > 0)
                        {
                            // A fresh document for each group keeps earlier groups' pages out of
                            // later files. The number in a file name is the group's position, so
                            // when the second of three groups is empty there is no [分割2] file and
                            // the third is still [分割3].
                            doc = new Aspose.Pdf.Document();
                            foreach (int page in pdflist)
                            {
                                doc.Pages.Add(pdfDocument.Pages[page]);
                            }
                            // The path is built in a local, and the row's FileFullConvertPath is
                            // set to the shared base name rather than to any one numbered file.
                            path = outPath + string.Format("[分割{0}].pdf", (i + 1).ToString());
                            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                            doc.Save(path);
                        }
                    }
                    catch (Exception ex) { throw; }
                    finally { listViewPlus1.SetStatusProgress(lv.Index, 100); }
                }
            }
            else
            {
                // Without a ';' the whole text is parsed as one selection. Unlike RemoveArtifacts,
                // the listed pages are copied exactly as returned rather than as a first..last
                // range.
                pdflist = GetPage(pageText);
                if (pdflist.Count > 0)
                {
                    foreach (int page in pdflist)
                    {
                        doc.Pages.Add(pdfDocument.Pages[page]);
                    }
                    // In this branch the outPath field itself gets the suffix, while the group
                    // branch builds a separate local path.
                    outPath += "[分割].pdf";
                    ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                    doc.Save(outPath);
                }
                else
                {
                    // An empty selection lists every page index from 1 to Pages.Count. Each page
                    // is then saved in its own document, so page 1 goes to [分割1].pdf, page 2 to
                    // [分割2].pdf and so on.
                    for (int i = 1; i <= pdfDocument.Pages.Count; i++)
                    {
                        pdflist.Add(i);
                    }
                    for (int i = 1; i <= pdflist.Count; i++)
                    {
                        doc = new Aspose.Pdf.Document();
                        doc.Pages.Add(pdfDocument.Pages[i]);
                        ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                        doc.Save(outPath + string.Format("[分割{0}].pdf", i.ToString()));
                    }
                }
            }
            // The source is released only after every output is saved. An exception from a save
            // outside the group branch skips both this and UpdateLstState.
            pdfDocument.Dispose();
            UpdateLstState(lv);
        }

        /// <summary>
        /// PDF转换Office文件
        /// </summary>
        private void PDFToOffice(string fileType = null, int index = 0, ListViewItem lv = null, string suffix = "", string model = "2")
        {
            // basePath keeps the name without an extension, so a timestamped name can be built
            // when the target file already exists.
            string basePath = outPath;
            // outPath gets the target extension. If that file already exists, a timestamp to the
            // millisecond is added, for example "_20240105100503200".
            outPath += suffix;
            if (File.Exists(outPath))
            {
                outPath = basePath + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + suffix;
            }
            ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;

            // doc is a scratch PDF. The Word, Excel and XML branches add one page, save it to a
            // fresh memory stream in the target format and then empty doc with Pages.Delete, so
            // each stream holds only the page just added.
            Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
            MemoryStream ms;
            // sf defaults to DocX and is set from the suffix below. Any suffix the switch does not
            // list keeps DocX.
            Aspose.Pdf.SaveFormat sf = Aspose.Pdf.SaveFormat.DocX;
            try
            {
                using (Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath))
                {
                    Aspose.Pdf.DocSaveOptions.DocFormat saveFormat = Aspose.Pdf.DocSaveOptions.DocFormat.DocX;
                    // .xls and .xlsx both map to Excel, and .ppt and .pptx both map to Pptx. Only
                    // .doc also switches the Word options to Doc. The match is case-sensitive, and
                    // happens before the ToLower further down.
                    switch (suffix)
                    {
                        case ".doc":
                            sf = Aspose.Pdf.SaveFormat.Doc;
                            saveFormat = Aspose.Pdf.DocSaveOptions.DocFormat.Doc;
                            break;
                        case ".docx":
                            sf = Aspose.Pdf.SaveFormat.DocX; break;
                        case ".xls":
                            sf = Aspose.Pdf.SaveFormat.Excel; break;
                        case ".xlsx":
                            sf = Aspose.Pdf.SaveFormat.Excel; break;
                        case ".ppt":
                            sf = Aspose.Pdf.SaveFormat.Pptx; break;
                        case ".pptx":
                            sf = Aspose.Pdf.SaveFormat.Pptx; break;
                        case ".xml":
                            sf = Aspose.Pdf.SaveFormat.Xml; break;
                        case ".epub":
                            sf = Aspose.Pdf.SaveFormat.Epub; break;
                    }

                    // Range and trial cap follow the same rules as in RemoveArtifacts. Example:
                    // entries [2,5] on a 4-page file give pages 2..4 with count 3, so the bar
                    // steps 33, 66, 100.
                    int firstpage = 1;
                    int lastpage = pdfDocument.Pages.Count;
                    int count = lastpage;
                    List<int> pageList = GetPage(lv.SubItems[3].Text);
                    if (pageList != null && pageList.Count > 0)
                    {
                        firstpage = pageList[0];
                        lastpage = pageList[pageList.Count - 1];
                        if (lastpage > pdfDocument.Pages.Count) { lastpage = pdfDocument.Pages.Count; }
                        count = lastpage - firstpage + 1;
                    }
                    if (!HomeInfo.isReg)
                    {
                        int num = HomeInfo.pageSizeNum;
                        if (pdfDocument.Pages.Count >= num)
                        {
                            lastpage = num;
                            firstpage = 1;
                            count = num;
                        }
                    }
                    //将PDF转换为Word文件
                    if (suffix == ".doc" || suffix == ".docx")
                    {
                        // Model "2" means local conversion. With any other model a Word target
                        // skips the Excel and PowerPoint checks, is not ".xml", and so reaches the
                        // service branch in the else below.
                        if (model == "2")
                        {
                            // Flow recognition asks Aspose.Pdf for editable, flowing text rather
                            // than fixed-position frames. Bullet recognition turns bullet glyphs
                            // into list items.
                            var dso = new Aspose.Pdf.DocSaveOptions()
                            {
                                Format = saveFormat,
                                RecognizeBullets = true, // 图标转换成项目符号列表
                                AddReturnToLineEnd = true,
                                TryMergeAdjacentSameBackgroundImages=false,
                                Mode= Aspose.Pdf.DocSaveOptions.RecognitionMode.Flow
                            };

                            // A new Aspose.Words document already holds one empty section.
                            // Clearing its child nodes lets the appended pages make up the whole
                            // output, with no blank section at the front.
                            Aspose.Words.Document combined = new Aspose.Words.Document();
                            combined.ChildNodes.Clear();
                            // Each page makes its own round trip: it is saved from the scratch PDF
                            // as Word bytes, loaded by Aspose.Words and appended keeping its own
                            // formatting. A page that throws is skipped by continue, but finally
                            // still moves the bar, so with count 4 the bar shows 25, 50, 75 and
                            // 100 regardless.
                            for (int ii = firstpage, sp = 1; ii <= lastpage; ii++, sp++)
                            {
                                Aspose.Words.Document newDocument;
                                try
                                {
                                    ms = new MemoryStream();
                                    doc.Pages.Add(pdfDocument.Pages[ii]);
                                    doc.Save(ms, dso);

                                    newDocument = new Aspose.Words.Document(ms);

                                    combined.AppendDocument(newDocument, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
                                    doc.Pages.Delete();
                                }
                                catch (Exception ex) { continue; }
                                finally
                                {
                                    int progress = sp * 100 / count;
                                    listViewPlus1.SetStatusProgress(lv.Index, progress);
                                }
                                
                            }
                            // goto end skips the XML and service branches and goes straight to
                            // freeing the source document.
                            combined.Save(outPath);
                            goto end;
                        }
                    }
                    //将PDF转换为Excel文件
                    if (suffix == ".xls" || suffix == ".xlsx")
                    {
                        if (model == "2")
                        {
                            // The new workbook's default sheet is cleared, so sheet index sp-1
                            // matches the sp-th page added below.
                            Workbook workbook = new Workbook();
                            workbook.Worksheets.Clear();
                            for (int ii = firstpage, sp = 1; ii <= lastpage; ii++, sp++)
                            {
                                Workbook pageBook;
                                try
                                {
                                    ms = new MemoryStream();
                                    doc.Pages.Add(pdfDocument.Pages[ii]);
                                    doc.Save(ms, sf);
                                    pageBook = new Workbook(ms);
                                    // Each page gets a sheet named after its PDF page number, so
                                    // page 7 becomes sheet "7". The first sheet of that page's own
                                    // workbook is copied into it.
                                    workbook.Worksheets.Add(ii.ToString());
                                    workbook.Worksheets[sp - 1].Copy(pageBook.Worksheets[0]);
                                    doc.Pages.Delete();
                                }
                                catch (Exception ex) { continue; }
                                finally
                                {
                                    int progress = sp * 100 / count;
                                    listViewPlus1.SetStatusProgress(lv.Index, progress);
                                }
                            }
                            workbook.Save(outPath);
                            goto end;
                        }
                    }
                    //将PDF转换为Ppt文件
                    if (suffix == ".ppt" || suffix == ".pptx")
                    {
                        // PowerPoint is built locally only for registered copies in model "2".
                        // Otherwise control reaches the service branch below, where unregistered
                        // copies upload a temp file limited to the capped range.
                        if (isReg)
                        {
                            if (model == "2")
                            {
                                // A new Presentation starts with one blank slide. Removing it
                                // leaves only the slides cloned from pages.
                                Presentation newPresentation = new Presentation();
                                newPresentation.Slides.RemoveAt(0);
                                for (int ii = firstpage, sp = 1; ii <= lastpage; ii++, sp++)
                                {
                                    Presentation pageSlides;
                                    try
                                    {
                                        ms = new MemoryStream();
                                        doc.Pages.Add(pdfDocument.Pages[ii]);
                                        doc.Save(ms, Aspose.Pdf.SaveFormat.Pptx);
                                        pageSlides = new Presentation(ms);

                                        // This loop never empties doc, so the sp-th save holds
                                        // pages firstpage..ii. Slide sp-1 of that presentation is
                                        // therefore the page just added.
                                        newPresentation.Slides.AddClone(pageSlides.Slides[sp - 1]);
                                        
                                    }
                                    catch (Exception ex) { continue; }
                                    finally
                                    {
                                        int progress = sp * 100 / count;
                                        listViewPlus1.SetStatusProgress(lv.Index, progress);
                                    }
                                    // Saving inside the loop rewrites outPath after every page
                                    // that succeeds, so the file always holds the slides gathered
                                    // so far.
                                    newPresentation.Save(outPath, Aspose.Slides.Export.SaveFormat.Pptx);
                                }
                                goto end;
                            }
                        }
                    }
                    //将PDF转换为Xml文件
                    if (suffix == ".xml")
                    {
                        // XML reuses the Word-style options, but with bullet recognition off and
                        // images at 300 dpi. saveFormat keeps its DocX default because .xml is not
                        // .doc.
                        var dso = new Aspose.Pdf.DocSaveOptions()
                        {
                            Format = saveFormat,
                            RecognizeBullets = false,//图标转换成项目符号列表
                            AddReturnToLineEnd = true,
                            TryMergeAdjacentSameBackgroundImages=false,
                            Mode= Aspose.Pdf.DocSaveOptions.RecognitionMode.Flow,
                            ImageResolutionX = 300,
                            ImageResolutionY = 300
                        };

                        Aspose.Words.Document combined = new Aspose.Words.Document();
                        combined.ChildNodes.Clear();

                        for (int ii = firstpage, sp = 1; ii <= lastpage; ii++, sp++)
                        {
                            Aspose.Words.Document newDocument;
                            try
                            {
                                ms = new MemoryStream();
                                doc.Pages.Add(pdfDocument.Pages[ii]);
                                doc.Save(ms, dso);

                                newDocument = new Aspose.Words.Document(ms);

                                combined.AppendDocument(newDocument, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
                                doc.Pages.Delete();
                            }
                            catch (Exception ex) { continue; }
                            finally
                            {
                                int progress = sp * 100 / count;
                                listViewPlus1.SetStatusProgress(lv.Index, progress);
                            }


                        }
                        // The merged Aspose.Words document is written as WordML, Word's XML
                        // format, rather than in a format taken from the extension.
                        combined.Save(outPath, Aspose.Words.SaveFormat.WordML);
                    }
                    else
                    {
                        try
                        {
                            // Lower-casing happens only here, after the checks above. A suffix
                            // such as ".DOCX" therefore missed every local branch, yet is treated
                            // as Word from this point on.
                            suffix = suffix.ToLower();
                            // These six suffixes go to the conversion service. Any other suffix,
                            // such as .epub, is written locally page by page in the sf format.
                            if (suffix == ".doc" || suffix == ".docx" || suffix == ".xls" || suffix == ".xlsx" || suffix == ".ppt" || suffix == ".pptx")
                            {
                                #region 转换网站

                                // The service is asked for .xlsx or .pptx even for the older
                                // formats, while outPath keeps the extension chosen at the start.
                                if (suffix == ".xls") { suffix = ".xlsx"; }
                                if (suffix == ".ppt") { suffix = ".pptx"; }

                                // The upload name is a timestamp to the second followed by .pdf.
                                // The same name is used later to ask the service for the converted
                                // result.
                                string uploadName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                                // Unregistered copies upload a temp PDF built from the capped page
                                // range instead of the source file.
                                if (HomeInfo.isReg == false)
                                {
                                    string tempDir = Application.StartupPath + "\\temp\\";
                                    if (!Directory.Exists(tempDir))
                                    {
                                        Directory.CreateDirectory(tempDir);
                                    }
                                    // A GUID makes each temp name unique. The whole temp folder is
                                    // deleted after a download or after a failed upload.
                                    string tempFile = tempDir + Guid.NewGuid().ToString() + "_temp.pdf";
                                    // Each pass adds the next page to the scratch document, which
                                    // this loop never empties, and writes its saved bytes into the
                                    // temp file. A page that throws is ignored.
                                    for (int ii = firstpage, sp = 1; ii <= lastpage; ii++, sp++)
                                    {
                                        try
                                        {
                                            using (FileStream fStream = new FileStream(tempFile, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                                            {
                                                MemoryStream pageStream = new MemoryStream();
                                                doc.Pages.Add(pdfDocument.Pages[ii]);
                                                doc.Save(pageStream, Aspose.Pdf.SaveFormat.Pdf);
                                                pageStream.Position = fStream.Length;
                                                fStream.Write(pageStream.ToArray(), 0, pageStream.ToArray().Length);
                                            }
                                        }
                                        catch (Exception ex) { }
                                    }

                                    // A positive result from UploadFile counts as success. Zero or
                                    // less leads to the failure prompt in the else branch.
                                    int res = UploadFile(Common.UploadAddress, tempFile, uploadName, lv.Index);
                                    if (res > 0)
                                    {
                                        // OCRWrite runs on a background thread, given the row
                                        // index and last page, while GetPDFWebUrl waits on the
                                        // service. Once that call returns, the bar is set to 100
                                        // and the thread is aborted.
                                        OCRObj obj = new OCRObj();
                                        obj.Index = lv.Index;
                                        obj.PageCount = lastpage;
                                        ocr_thread = new Thread(new ParameterizedThreadStart(OCRWrite));
                                        ocr_thread.IsBackground = true;
                                        ocr_thread.Start(obj);

                                        string downloadUrl = Common.GetPDFWebUrl(uploadName, suffix, Common.ConvertAddress);
                                        listViewPlus1.SetStatusProgress(index, 100);
                                        if (ocr_thread != null)
                                        {
                                            ocr_thread.Abort();
                                        }

                                        // This fixed string means the service returned no result.
                                        // The mode is then forced to "2" on screen, in the local
                                        // variable and in the ini file, a failure prompt is shown,
                                        // and the method returns without UpdateLstState.
                                        if (downloadUrl == "lanronor_null")
                                        {
                                            rdbModel2.Checked = true;
                                            model = "2";
                                            ini.Write_ini("model", "2", "Node");
                                            // 提示转换失败
                                            CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                            complete.StartPosition = FormStartPosition.CenterScreen;
                                            complete.ShowDialog();
                                            return;
                                        }
                                        ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                                        // The converted file is written to outPath, which is
                                        // recorded on the row first. Afterwards the temp folder is
                                        // removed.
                                        DownloadFile(downloadUrl, outPath, lv.Index);
                                        listViewPlus1.SetStatusProgress(lv.Index, 100);
                                        Common.DeleteDir(tempDir);
                                    }
                                    else
                                    {
                                        // A failed upload also forces model "2" and removes the
                                        // temp folder before the prompt. Unlike the missing-result
                                        // case, execution then continues to the end of the method.
                                        rdbModel2.Checked = true;
                                        model = "2";
                                        ini.Write_ini("model", "2", "Node");
                                        Common.DeleteDir(tempDir);
                                        // 提示转换失败
                                        CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                        complete.StartPosition = FormStartPosition.CenterScreen;
                                        complete.ShowDialog();
                                    }
                                }
                                else
                                {
                                    // For registered copies, a range ending past page 500 shows
                                    // the OCRPageTips prompt and is never converted here. The
                                    // method always returns after the prompt.
                                    if (lastpage > 500)
                                    {
                                        OCRPageTips tips = new OCRPageTips();
                                        tips.StartPosition = FormStartPosition.CenterScreen;
                                        DialogResult tipsresult = tips.ShowDialog();
                                        // Any answer other than OK removes every row whose page
                                        // count in the third subitem is over 500, not just this
                                        // one. Text that doesn't parse leaves pcount at 0, so that
                                        // row stays.
                                        if (tipsresult != DialogResult.OK)
                                        {
                                            //移除项
                                            int pcount = 1;
                                            for (int i = listViewPlus1.Items.Count - 1; i >= 0; i--)
                                            {
                                                int.TryParse(listViewPlus1.Items[i].SubItems[2].Text, out pcount);
                                                if (pcount > 500)
                                                {
                                                    lstviews.Remove(((ItemInfomation)listViewPlus1.Items[i].Tag).FileFullPath);
                                                    // The loop runs from the last item down, so a
                                                    // removal shifts only items already checked.
                                                    listViewPlus1.RemoveFile(i);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // OK instead switches to local model "2" and removes
                                            // only this row, so the user can start the conversion
                                            // again.
                                            rdbModel2.Checked = true;
                                            model = "2";
                                            ini.Write_ini("model", "2", "Node");

                                            lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
                                            lv.Remove();
                                        }
                                        // The row was removed rather than marked, so the start
                                        // button is enabled and the list repainted before
                                        // returning.
                                        pdfDocument.FreeMemory();
                                        pdfDocument.Dispose();
                                        pbStart.Enabled = true;
                                        listViewPlus1.Invalidate();
                                        return;
                                    }
                                    else
                                    {
                                        // Registered copies of up to 500 pages upload the original
                                        // file rather than a page-limited temp copy.
                                        string sourcePath = ((ItemInfomation)lv.Tag).FileFullPath;
                                        //扫描提醒CMD
                                        if ((suffix == ".doc" || suffix == ".docx")
                                            && lastpage <= 500)
                                        {
                                            // Word targets first try CMD2Pwd while CMDWrite
                                            // reports progress on a background thread. Success
                                            // records outPath and returns without UpdateLstState.
                                            // Failure aborts the thread and falls through to the
                                            // upload below.
                                            OCRObj obj = new OCRObj();
                                            obj.Index = lv.Index;
                                            obj.PageCount = lastpage;
                                            ocr_thread = new Thread(new ParameterizedThreadStart(CMDWrite));
                                            ocr_thread.IsBackground = true;
                                            ocr_thread.Start(obj);

                                            //cmd服务器转换
                                            if (CMD2Pwd(sourcePath, outPath))
                                            {
                                                listViewPlus1.SetStatusProgress(index, 100);
                                                if (ocr_thread != null)
                                                {
                                                    ocr_thread.Abort();
                                                }
                                                ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                                                return;
                                            }

                                            if (ocr_thread != null)
                                            {
                                                ocr_thread.Abort();
                                            }
                                        }
                                        //扫描提醒网盘
                                        int res = UploadFile(Common.UploadAddress, sourcePath, uploadName, lv.Index);
                                        // This part mirrors the unregistered upload, except that
                                        // there is no temp folder to delete and a missing result
                                        // does not return early.
                                        if (res > 0)
                                        {
                                            OCRObj obj = new OCRObj();
                                            obj.Index = lv.Index;
                                            obj.PageCount = lastpage;
                                            ocr_thread = new Thread(new ParameterizedThreadStart(OCRWrite));
                                            ocr_thread.IsBackground = true;
                                            ocr_thread.Start(obj);
                                            string downloadUrl = Common.GetPDFWebUrl(uploadName, suffix, Common.ConvertAddress);
                                            listViewPlus1.SetStatusProgress(index, 100);
                                            if (ocr_thread != null)
                                            {
                                                ocr_thread.Abort();
                                            }
                                            if (downloadUrl == "lanronor_null")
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
                                                ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                                                DownloadFile(downloadUrl, outPath, lv.Index);
                                                listViewPlus1.SetStatusProgress(lv.Index, 100);
                                            }
                                        }
                                        else
                                        {
                                            // A failed upload forces model "2" in the UI, the
                                            // local variable and the ini file, then shows the
                                            // failure prompt. No exception is raised, so the row
                                            // is still marked at the end.
                                            rdbModel2.Checked = true;
                                            model = "2";
                                            ini.Write_ini("model", "2", "Node");

                                            CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                            complete.StartPosition = FormStartPosition.CenterScreen;
                                            complete.ShowDialog();
                                        }
                                    }
                                }

                                #endregion
                            }
                            else
                            {
                                // Formats outside the six service ones are written straight to
                                // outPath. Each pass adds a page to the scratch document and
                                // writes its save in format sf into the file. A page that throws
                                // is skipped but still moves the bar.
                                for (int ii = firstpage, sp = 1; ii <= lastpage; ii++, sp++)
                                {
                                    try
                                    {
                                        using (FileStream fStream = new FileStream(outPath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                                        {
                                            MemoryStream pageStream = new MemoryStream();
                                            doc.Pages.Add(pdfDocument.Pages[ii]);
                                            doc.Save(pageStream, sf);
                                            pageStream.Position = fStream.Length;
                                            fStream.Write(pageStream.ToArray(), 0, pageStream.ToArray().Length);
                                        }
                                    }
                                    catch (Exception ex) { continue; }
                                    finally
                                    {
                                        int progress = sp * 100 / count;

                                        listViewPlus1.SetStatusProgress(lv.Index, progress);
                                    }
                                }
                            }
                        }
                        catch (Exception ex) { throw; }
                    }
                // Reached by the goto from the local branches and by normal fall-through. The
                // source is freed here, before the using block disposes of it.
                end:
                    pdfDocument.FreeMemory();
                    pdfDocument.Dispose();
                }
            }
            catch (Aspose.Pdf.InvalidPasswordException)
            {
                PassWord pass = new PassWord(Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath));
                pass.StartPosition = FormStartPosition.Manual;
                pass.Location = this.PointToScreen(new System.Drawing.Point(110, listViewPlus1.Location.Y + 20));
                DialogResult dr = pass.ShowDialog();
                bool locked = true;
                // The exception comes from opening the document, before the earlier switch ran,
                // and that saveFormat was local to the using block. Both formats are therefore
                // mapped again here.
                Aspose.Pdf.DocSaveOptions.DocFormat saveFormat = Aspose.Pdf.DocSaveOptions.DocFormat.DocX;
                switch (suffix)
                {
                    case ".doc":
                        sf = Aspose.Pdf.SaveFormat.Doc;
                        saveFormat = Aspose.Pdf.DocSaveOptions.DocFormat.Doc;
                        break;
                    case ".docx":
                        sf = Aspose.Pdf.SaveFormat.DocX; break;
                    case ".xls":
                        sf = Aspose.Pdf.SaveFormat.Excel; break;
                    case ".xlsx":
                        sf = Aspose.Pdf.SaveFormat.Excel; break;
                    case ".ppt":
                        sf = Aspose.Pdf.SaveFormat.Pptx; break;
                    case ".pptx":
                        sf = Aspose.Pdf.SaveFormat.Pptx; break;
                    case ".xml":
                        sf = Aspose.Pdf.SaveFormat.Xml; break;
                    case ".epub":
                        sf = Aspose.Pdf.SaveFormat.Epub; break;
                }
                // This pdfDocument is a new local. Each attempt's finally disposes of whatever was
                // opened, and locked is cleared only after a full conversion.
                Aspose.Pdf.Document pdfDocument = null;
                while (dr == DialogResult.OK && locked)
                {
                    try
                    {
                        pdfDocument = new Aspose.Pdf.Document(((ItemInfomation)lv.Tag).FileFullPath, pass.new_password);

                        // Once the password is accepted, the range and trial cap are worked out as
                        // in the main path.
                        int firstpage = 1;
                        int lastpage = pdfDocument.Pages.Count;
                        int count = lastpage;
                        List<int> pageList = GetPage(lv.SubItems[3].Text);
                        if (pageList != null && pageList.Count > 0)
                        {
                            firstpage = pageList[0];
                            lastpage = pageList[pageList.Count - 1];

                            if (lastpage > pdfDocument.Pages.Count) { lastpage = pdfDocument.Pages.Count; }
                            count = lastpage - firstpage + 1;
                        }
                        if (!HomeInfo.isReg)
                        {
                            int num = HomeInfo.pageSizeNum;
                            if (pdfDocument.Pages.Count >= num)
                            {
                                lastpage = num;
                                firstpage = 1;
                                count = num;
                            }
                        }
                        // With the password known, mode 1 under 500 pages uploads a page-limited
                        // temp file. Every other case falls back to the local path, which builds a
                        // Word document and saves it in the target extension's format.
                        if (rdbModel1.Checked && lastpage < 500)
                        {
                            // The upload here uses the same timestamped name and temp-folder steps
                            // as the unregistered service path.
                            string uploadName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                            string tempDir = Application.StartupPath + "\\temp\\";
                            if (!Directory.Exists(tempDir))
                            {
                                Directory.CreateDirectory(tempDir);
                            }
                            string tempFile = tempDir + Guid.NewGuid().ToString() + "_temp.pdf";
                            // This loop has no sp counter and sets no progress for each page. It
                            // only fills the temp file.
                            for (int i = firstpage; i <= lastpage; i++)
                            {
                                try
                                {
                                    using (FileStream fStream = new FileStream(tempFile, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                                    {
                                        MemoryStream pageStream = new MemoryStream();
                                        doc.Pages.Add(pdfDocument.Pages[i]);
                                        doc.Save(pageStream, Aspose.Pdf.SaveFormat.Pdf);
                                        pageStream.Position = fStream.Length;
                                        fStream.Write(pageStream.ToArray(), 0, pageStream.ToArray().Length);
                                    }
                                }
                                catch { }
                            }

                            int res = UploadFile(Common.UploadAddress, tempFile, uploadName, lv.Index);
                            if (res > 0)
                            {
                                OCRObj obj = new OCRObj();
                                obj.Index = lv.Index;
                                obj.PageCount = lastpage;
                                ocr_thread = new Thread(new ParameterizedThreadStart(OCRWrite));
                                ocr_thread.IsBackground = true;
                                ocr_thread.Start(obj);

                                string downloadUrl = Common.GetPDFWebUrl(uploadName, suffix, Common.ConvertAddress);
                                listViewPlus1.SetStatusProgress(index, 100);
                                if (ocr_thread != null)
                                {
                                    ocr_thread.Abort();
                                }

                                if (downloadUrl == "lanronor_null")
                                {
                                    rdbModel2.Checked = true;
                                    model = "2";
                                    ini.Write_ini("model", "2", "Node");
                                    // 提示转换失败
                                    CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                    complete.StartPosition = FormStartPosition.CenterScreen;
                                    complete.ShowDialog();
                                    return;
                                }
                                ((ItemInfomation)lv.Tag).FileFullConvertPath = outPath;
                                DownloadFile(downloadUrl, outPath, lv.Index);
                                listViewPlus1.SetStatusProgress(lv.Index, 100);
                                Common.DeleteDir(tempDir);
                            }
                            else
                            {
                                rdbModel2.Checked = true;
                                model = "2";
                                ini.Write_ini("model", "2", "Node");
                                Common.DeleteDir(tempDir);
                                // 提示转换失败
                                CompleteTips complete = new CompleteTips(outPath, "转换失败,请重新再试", isReg, model, format);
                                complete.StartPosition = FormStartPosition.CenterScreen;
                                complete.ShowDialog();
                            }

                            // locked is cleared even after a failed upload, so the dialog loop
                            // ends. A missing result returns from inside the loop, and the finally
                            // still disposes of the document.
                            locked = false;
                        }
                        else
                        {
                            // Every other case, meaning model 2 or a range ending at page 500 or
                            // later, uses the per-page Word round trip here, whatever the suffix.
                            var dso = new Aspose.Pdf.DocSaveOptions()
                            {
                                Format = saveFormat,
                                RecognizeBullets = true, // 图标转换成项目符号列表
                                AddReturnToLineEnd = true,
                                TryMergeAdjacentSameBackgroundImages=false,
                                Mode=Aspose.Pdf.DocSaveOptions.RecognitionMode.Flow
                            };

                            Aspose.Words.Document combined = new Aspose.Words.Document();
                            combined.ChildNodes.Clear();
                            for (int ii = firstpage, sp = 1; ii <= lastpage; ii++, sp++)
                            {
                                Aspose.Words.Document newDocument;
                                try
                                {
                                    ms = new MemoryStream();
                                    doc.Pages.Add(pdfDocument.Pages[ii]);
                                    doc.Save(ms, dso);

                                    newDocument = new Aspose.Words.Document(ms);

                                    combined.AppendDocument(newDocument, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
                                    doc.Pages.Delete();
                                }
                                catch (Exception ex) { continue; }
                                finally
                                {
                                    int progress = sp * 100 / count;
                                    listViewPlus1.SetStatusProgress(lv.Index, progress);
                                }

                            }
                            // Cleared only after the save, so an exception from the save reaches
                            // the general handler rather than the password loop.
                            combined.Save(outPath);
                            locked = false;
                        }
                    }
                    catch (Aspose.Pdf.InvalidPasswordException) { dr = pass.ShowDialog(); }
                    finally { if (pdfDocument != null) pdfDocument.Dispose(); }
                }
                // Cancelling at any point in this loop removes the row and resets the button, just
                // as in RemoveArtifacts.
                if (dr == DialogResult.Cancel)
                {
                    MessageBox.Show("因为[" + Path.GetFileName(((ItemInfomation)lv.Tag).FileFullPath) + "]文件已加密，系统将自动跳过该次转换.请重新操作.");

                    lstviews.Remove(((ItemInfomation)lv.Tag).FileFullPath);
                    listViewPlus1.RemoveFile(index);

                    if (thread != null)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = LANRONOR.Properties.Resources.start;

                        thread.Abort();
                    }

                    if (listViewPlus1.IsAllFinished)
                    {
                        pbStart.Enabled = true;
                        pbStart.Image = LANRONOR.Properties.Resources.start;
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any other error switches the program to local model "2" for good, by way of the
                // ini file, and is passed on to ConvertObj, which reports it.
                rdbModel2.Checked = true;
                model = "2";
                ini.Write_ini("model", "2", "Node");
                throw;
            }
            // Marks the row as done. It is reached after local conversions, the page-by-page path,
            // a finished password loop, and the service paths that did not return early.
            UpdateLstState(lv);
        }
    }
}
