/*
 * Holds the batch-conversion form's logic for loading and filtering files, checking membership,
 * running conversions and reporting progress. A chosen folder is walked recursively into the
 * shared static path_list. GetFolder keeps only the paths whose extension suits the current format
 * and functionStatus, adds each one as a list row, records it in lstviews to block duplicates, and
 * starts a background thread per file to fill in its page count. The start button trims rows the
 * mode cannot handle, checks membership from the ini login key, and waits until every row has a
 * page count. It then hands off to WorkThread, which converts the rows one by one and shows a
 * completion dialog on the form's thread. Separate loops push estimated percentages into a row's
 * status while a conversion runs.
 */
namespace LANRONOR
{
	using ListControls;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Forms;
	using Aspose.Cells;
	using Aspose.Pdf;
	using Aspose.Slides;
	using Aspose.Words;
	using LitJson;


	public partial class HomeInfo : Form
	{
		/// <summary>
		/// Estimates progress for one row by counting steps against time.Count, with a two-second
		/// pause per step. Initial and step advance together, so the loop makes at most Count -
		/// Initial + 1 passes. With Initial 1 and Count 4, it reports 25, 50 and 75; step 4 gives
		/// 100, which is capped to 99 before the loop stops. With Initial 3 and Count 4, it reports
		/// 25 and 50 and then ends at 50 without reaching 99.
		/// </summary>
		private void WritePPT(object parm)
		{
			if (parm != null)
			{
				PPTTime time = parm as PPTTime;
				if (time != null)
				{
					int initial = time.Initial;
					int step = 1;
					while (initial <= time.Count)
					{
						// Integer division truncates the result, so with Count 3 the steps give
						// 33, 66 and then 100, which is capped to 99.
						int progress = (step * 100) / time.Count;
						if (progress >= 99)
						{
							// This method never reports more than 99 for the row.
							progress = 99;
							this.listViewPlus1.SetStatusProgress(time.Index, progress);
							if (this.ppt_thread != null)
							{
								this.ppt_thread.Abort();
							}
							break;
						}
						this.listViewPlus1.SetStatusProgress(time.Index, progress);
						Thread.Sleep(2000);
						initial++;
						step++;
					}
				}
			}
		}
		/// <summary>
		/// Advances a row's progress from 50 to 99, one point per pause. Each pause is 5000 ms plus
		/// 50 ms per page. For 20 pages that is 6000 ms per point, and the 50 points take about
		/// five minutes. The loop ends only when progress has reached 99 and ocr_thread is set.
		/// </summary>
		private void OCRWrite(object parm)
		{
			if (parm != null)
			{
				OCRObj ocr = parm as OCRObj;
				if (ocr != null)
				{
					int delay = 5000;
					int idx = ocr.Index;
					// A bigger document gets a longer pause per point, so its estimated progress
					// moves more slowly.
					delay += ocr.PageCount * 50;
					int progress = 49;
					while (true)
					{
						if ((progress >= 99) && (this.ocr_thread != null))
						{
							this.ocr_thread.Abort();
							break;
						}
						Thread.Sleep(delay);
						progress++;
						this.listViewPlus1.SetStatusProgress(idx, progress);
					}
				}
			}
		}
		/// <summary>
		/// Works like OCRWrite, with a faster base pause and a steeper per-page cost. Progress
		/// starts at 1, and each pause is 1000 ms plus 100 ms per page. For 10 pages that is 2000
		/// ms per point, so the 98 points to 99 take about 196 seconds. This method also aborts
		/// ocr_thread when it stops.
		/// </summary>
		private void CMDWrite(object parm)
		{
			if (parm != null)
			{
				OCRObj ocr = parm as OCRObj;
				if (ocr != null)
				{
					int delay = 1000;
					int idx = ocr.Index;
					delay += ocr.PageCount * 100;
					int progress = 1;
					while (true)
					{
						if ((progress >= 99) && (this.ocr_thread != null))
						{
							this.ocr_thread.Abort();
							break;
						}
						Thread.Sleep(delay);
						progress++;
						this.listViewPlus1.SetStatusProgress(idx, progress);
					}
				}
			}
		}
		/// <summary>
		/// Converts the text to a number and caps it at 100, so "130" sets the bar to 100.
		/// Convert.ToInt32 gives 0 for null and throws FormatException for text that is not a
		/// number.
		/// </summary>
		public void SetProgressValue1(string value)
		{
			int progressValue = Convert.ToInt32(value);
			if (progressValue >= 100)
			{
				progressValue = 100;
			}
			this.progressBar1.Value = progressValue;
		}
		public void SetProgressValue2(string value)
		{
			int progressValue = Convert.ToInt32(value);
			if (progressValue >= 100)
			{
				progressValue = 100;
			}
			this.progressBar2.Value = progressValue;
		}
		/// <summary>
		/// Rows are matched on file name alone in column 1. Every row with that name gets the
		/// count, even if it comes from a different folder. Column 2 is the one pbStart_MouseClick
		/// checks for blank or loading text before it allows a run.
		/// </summary>
		public void SetPageSize(string pagesize, string key)
		{
			for (int i = 0; i < this.listViewPlus1.Items.Count; i++)
			{
				if (this.listViewPlus1.Items[i].SubItems[1].Text == Path.GetFileName(key))
				{
					this.listViewPlus1.Items[i].SubItems[2].Text = pagesize;
				}
			}
		}
		/// <summary>
		/// Finds the page count of one file and writes it into the list, then returns it as text.
		/// PDF and Word give pages, Excel gives the number of worksheets, and PowerPoint gives the
		/// number of slides. Any other extension, or a file that fails in both attempts, leaves the
		/// default of "1".
		/// </summary>
		public string GetFilePage(string filePath)
		{
			pagesize_delegate method = new pagesize_delegate(this.SetPageSize);
			string extension = Path.GetExtension(filePath);
			// Lowercasing the extension lets ".PDF" and ".Docx" take the same branches as their
			// lowercase forms.
			extension = extension.ToLower();
			string pageCount = "1";
			try
			{
				if (extension == ".pdf")
				{
					try
					{
						Aspose.Pdf.Document document;
						document = new Aspose.Pdf.Document(filePath);
						pageCount = document.Pages.Count.ToString();
						document.Dispose();
					}
					catch (Exception)
					{
						// The retry opens the file through a stream with FileShare.ReadWrite. This
						// lets the file be read even while another process holds it open for
						// writing.
						FileStream stream;
						Aspose.Pdf.Document document;
						using (stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							document = new Aspose.Pdf.Document(stream);
							pageCount = document.Pages.Count.ToString();
							document.Dispose();
							stream.Close();
						}
					}
				}
				else if ((extension == ".doc") || (extension == ".docx"))
				{
					try
					{
						Aspose.Words.Document document = new Aspose.Words.Document(filePath);
						pageCount = document.PageCount.ToString();
					}
					catch (Exception)
					{
						using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							Aspose.Words.Document document = new Aspose.Words.Document(stream);
							pageCount = document.PageCount.ToString();
							stream.Close();
						}
					}
				}
				else if ((extension == ".xls") || (extension == ".xlsx"))
				{
					try
					{
						Workbook book = new Workbook(filePath);
						pageCount = book.Worksheets.Count.ToString();
					}
					catch (Exception)
					{
						using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							Workbook book = new Workbook(stream);
							pageCount = book.Worksheets.Count.ToString();
							stream.Close();
						}
					}
				}
				else if ((extension == ".ppt") || (extension == ".pptx"))
				{
					try
					{
						Presentation p = new Presentation(filePath);
						pageCount = p.Slides.Count.ToString();
						p.Dispose();
					}
					catch (Exception)
					{
						using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							Presentation presentation = new Presentation(stream);
							pageCount = presentation.Slides.Count.ToString();
							presentation.Dispose();
							stream.Close();
						}
					}
				}
				else
				{
					pageCount = "1";
				}
			}
			catch (Exception)
			{
			}
			// Invoke runs SetPageSize on the form's thread and blocks until it finishes, so the
			// count appears before this method returns.
			this.Invoke(method, new object[] { pageCount, filePath });
			return pageCount;
		}
		/// <summary>
		/// Recursively collects every file and subfolder under path into the static path_list and
		/// returns that same list. A recursive call adds to the shared list, so its return value is
		/// not needed. The files of a folder come first, and each subfolder's whole contents come
		/// before the subfolder path itself. For example, a root folder holding a.pdf and sub\b.doc
		/// gives root\a.pdf, root\sub\b.doc, root\sub. The list is never cleared here, so a caller
		/// must empty it first or it gets earlier results too.
		/// </summary>
		public static List<string> getPath(string path)
		{

			try
			{
				DirectoryInfo directory = new DirectoryInfo(path);
				FileInfo[] files = directory.GetFiles();
				DirectoryInfo[] directories = directory.GetDirectories();
				foreach (FileInfo file in files)
				{
					path_list.Add(file.FullName);
				}
				foreach (DirectoryInfo childinfo in directories)
				{

					getPath(childinfo.FullName);
					path_list.Add(childinfo.FullName);
				}
			}
			catch
			{

			}
			return path_list;
		}
		/// <summary>
		/// Adds each file under the folder that the current mode accepts as a new row. Each file is
		/// tested against a filter chosen by format and functionStatus. Paths already in lstviews
		/// produce at most one message per call and are not added again.
		/// </summary>
		private void GetFolder(string filePath)
		{
			// The list holds both files and folder paths. Folders have no matching extension, so
			// they fall through every filter and are never added. It is emptied first, so an
			// earlier scan's files are not walked again.
			path_list.Clear();
			List<string> list = getPath(filePath);
			bool notify = true;
			foreach (string str in list)
			{
				string extension = Path.GetExtension(str).ToLower();
				string item = string.Empty;
				// functionStatus 2 is tested before format, so in that state only PDFs are taken,
				// whatever the mode.
				if (this.functionStatus == 2)
				{
					if (extension == ".pdf")
					{
						item = str;
					}
				}
				else if (this.format == FORMAT.File2WORD)
				{
					// In the first direction, all PDF and Office files are accepted. In direction
					// 1, only the files of this mode's own type are accepted, and any other
					// functionStatus value accepts nothing.
					if (this.functionStatus == 0)
					{
						if (((extension == ".pdf") || (extension == ".doc")) || (extension == ".docx"))
						{
							item = str;
						}
						else
						{
							if (extension == ".xls")
							{
								item = str;
							}
							else
							{
								if (extension == ".xlsx")
								{
									item = str;
								}
								else
								{
									if (extension == ".ppt")
									{
										item = str;
									}
									else
									{
										if (extension == ".pptx")
										{
											item = str;
										}
									}
								}
							}
						}
					}
					else if (this.functionStatus == 1)
					{
						if ((extension == ".doc") || (extension == ".docx"))
						{
							item = str;
						}
					}
				}
				else if (this.format == HomeInfo.FORMAT.File2EXCEL)
				{
					if (this.functionStatus == 0)
					{
						if (((extension == ".pdf") || (extension == ".doc")) || (extension == ".docx"))
						{
							item = str;
						}
						else
						{
							if (extension == ".xls")
							{
								item = str;
							}
							else
							{
								if (extension == ".xlsx")
								{
									item = str;
								}
								else
								{
									if (extension == ".ppt")
									{
										item = str;
									}
									else
									{
										if (extension == ".pptx")
										{
											item = str;
										}
									}
								}
							}
						}
					}
					else if (this.functionStatus == 1)
					{
						if ((extension == ".xls") || (extension == ".xlsx"))
						{
							item = str;
						}
					}
				}
				else if (this.format == HomeInfo.FORMAT.File2PPT)
				{
					if (this.functionStatus == 0)
					{
						if (((extension == ".pdf") || (extension == ".doc")) || (extension == ".docx"))
						{
							item = str;
						}
						else
						{
							if (extension == ".xls")
							{
								item = str;
							}
							else
							{
								if (extension == ".xlsx")
								{
									item = str;
								}
								else
								{
									if (extension == ".ppt")
									{
										item = str;
									}
									else
									{
										if (extension == ".pptx")
										{
											item = str;
										}
									}
								}
							}
						}
					}
					else if (this.functionStatus == 1)
					{
						if ((extension == ".ppt") || (extension == ".pptx"))
						{
							item = str;
						}
					}
				}
				else if (this.format == HomeInfo.FORMAT.File2IMG)
				{
					if (this.functionStatus == 0)
					{
						if (((extension == ".pdf") || (extension == ".doc")) || (extension == ".docx"))
						{
							item = str;
						}
						else
						{
							if (extension == ".xls")
							{
								item = str;
							}
							else
							{
								if (extension == ".xlsx")
								{
									item = str;
								}
								else
								{
									if (extension == ".ppt")
									{
										item = str;
									}
									else
									{
										if (extension == ".pptx")
										{
											item = str;
										}
									}
								}
							}
						}
					}
					else if (this.functionStatus == 1)
					{
						// In direction 1 the image mode takes picture files instead of documents.
						if ((extension == ".jpg") || (extension == ".jpeg"))
						{
							item = str;
						}
						else
						{
							if (extension == ".gif")
							{
								item = str;
							}
							else
							{
								if (extension == ".bmp")
								{
									item = str;
								}
								else
								{
									if (extension == ".png")
									{
										item = str;
									}
									else
									{
										if (extension == ".tif")
										{
											item = str;
										}
										else
										{
											if (extension == ".tiff")
											{
												item = str;
											}
										}
									}
								}
							}
						}
					}
				}
				else if (this.format == HomeInfo.FORMAT.File2TXT)
				{
					if (this.functionStatus == 0)
					{
						if (((extension == ".pdf") || (extension == ".doc")) || (extension == ".docx"))
						{
							item = str;
						}
						else
						{
							if (extension == ".xls")
							{
								item = str;
							}
							else
							{
								if (extension == ".xlsx")
								{
									item = str;
								}
								else
								{
									if (extension == ".ppt")
									{
										item = str;
									}
									else
									{
										if (extension == ".pptx")
										{
											item = str;
										}
									}
								}
							}
						}
					}
					else if (this.functionStatus == 1)
					{
						if (extension == ".txt")
						{
							item = str;
						}
					}
				}
				else if (this.format == HomeInfo.FORMAT.File2HTML)
				{
					// HTML conversion ignores functionStatus and always takes PDF and Office
					// files.
					if (((extension == ".pdf") || (extension == ".doc")) || (extension == ".docx"))
					{
						item = str;
					}
					else if ((extension == ".xls") || (extension == ".xlsx"))
					{
						item = str;
					}
					else if ((extension == ".ppt") || (extension == ".pptx"))
					{
						item = str;
					}
				}
				else if (((((this.format == HomeInfo.FORMAT.File2XML) || (this.format == HomeInfo.FORMAT.File2EPUB)) || ((this.format == HomeInfo.FORMAT.Artifacts) || (this.format == HomeInfo.FORMAT.Compress))) || (this.format == HomeInfo.FORMAT.Merge)) || (this.format == HomeInfo.FORMAT.Split))
				{
					// These PDF-only modes take .pdf files and nothing else.
					if (extension == ".pdf")
					{
						item = str;
					}
				}
				// An empty item means the filter rejected the path, and this includes every folder
				// path from getPath.
				if (!string.IsNullOrEmpty(item))
				{
					if (this.lstviews.Contains(item))
					{
						// Which message appears depends on how many files the open dialog last
						// returned, not on this folder scan. The notify flag limits the call to a
						// single message.
						if (notify && (this.openFileDialog.FileNames.Length == 1))
						{
							notify = false;
							MessageBox.Show(Path.GetFileName(item) + " 文件已经存在，不能添加重复", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);	
							
						}
						else if (notify && (this.openFileDialog.FileNames.Length != 1))
						{
							notify = false;
							MessageBox.Show("系统将自动删除重复的文件", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
					else if (!item.Contains("$"))
					{
						// Reached only for a new path that contains no "$" anywhere, in either the
						// folder or the file name. This check also drops Office owner files such
						// as ~$a.docx.
						ItemInfomation info = new ItemInfomation(item);
						// The row's label shows "all pages" for members and otherwise the first
						// pageSizeNum pages.
						if (isReg)
						{
							this.listViewPlus1.ConversionPageDefaultText = "所有";
						}
						else
						{
							this.listViewPlus1.ConversionPageDefaultText = "前" + HomeInfo.pageSizeNum.ToString() + "页";
						}
						// Each accepted file gets its own background thread to read its page
						// count. Background threads do not hold the application open when the form
						// closes.
						this.page_thread = new Thread(new ParameterizedThreadStart(this.Page_Thread));
						this.page_thread.IsBackground = true;
						this.page_thread.Start(item);
						info.FileSize = "正在读取";
						this.listViewPlus1.AddFile(info);
						// lstviews holds the full source path and is the key for the duplicate
						// check. CheckedList takes the path out again when it drops a row.
						this.lstviews.Add(item);
						this.listViewPlus1.View = View.Details;
						this.listViewPlus1.BackgroundImage = null;
						this.UpdateListViewStatus();
					}
				}
			}
		}
		/// <summary>
		/// Puts back the unselected image on the current mode's button, choosing between the two
		/// direction variants where a mode has them. It acts on the current format, so if format
		/// were changed first it would reset the new mode's button instead. IMG2PDF has no case, so
		/// nothing changes for it.
		/// </summary>
		private void CancelCheck()
		{
			switch (this.format)
			{
				case HomeInfo.FORMAT.File2WORD:
					if (this.functionStatus == 0)
					{
						this.upbFile2Word.Image = LANRONOR.Properties.Resources.word;
					}
					else
					{
						this.upbFile2Word.Image = LANRONOR.Properties.Resources.word2pdf;
					}
					break;

				case HomeInfo.FORMAT.File2EXCEL:
					if (this.functionStatus == 0)
					{
						this.upbFile2Excel.Image = LANRONOR.Properties.Resources.excel;
					}
					else
					{
						this.upbFile2Excel.Image = LANRONOR.Properties.Resources.excel2pdf;
					}
					break;

				case HomeInfo.FORMAT.File2IMG:
					if (this.functionStatus == 0)
					{
						this.upbFile2IMG.Image = LANRONOR.Properties.Resources.img;
					}
					else
					{
						this.upbFile2IMG.Image = LANRONOR.Properties.Resources.img2pdf;
					}
					break;

				case HomeInfo.FORMAT.File2PPT:
					if (this.functionStatus == 0)
					{
						this.upbFile2PPT.Image = LANRONOR.Properties.Resources.ppt;
					}
					else
					{
						this.upbFile2PPT.Image = LANRONOR.Properties.Resources.ppt2pdf;
					}
					break;

				case HomeInfo.FORMAT.File2HTML:
					this.upbFile2HTML.Image = LANRONOR.Properties.Resources.html;
					break;

				case HomeInfo.FORMAT.File2TXT:
					this.upbFile2TXT.Image = LANRONOR.Properties.Resources.txt;
					break;

				case HomeInfo.FORMAT.File2EPUB:
					this.upbFile2EPUB.Image = LANRONOR.Properties.Resources.epub;
					break;

				case HomeInfo.FORMAT.File2XML:
					this.upbFile2XML.Image = LANRONOR.Properties.Resources.xml;
					break;

				case HomeInfo.FORMAT.Merge:
					this.pbmerge.Image = LANRONOR.Properties.Resources.hebing;
					break;

				case HomeInfo.FORMAT.Compress:
					this.upbFileCompress.Image = LANRONOR.Properties.Resources.compress;
					break;

				case HomeInfo.FORMAT.Artifacts:
					this.upbFileArtifacts.Image = LANRONOR.Properties.Resources.shuiyin;
					break;

				case HomeInfo.FORMAT.Split:
					this.upbFileSplit.Image = LANRONOR.Properties.Resources.split;
					break;
			}
		}
		/// <summary>
		/// Shows the selected image and the two description labels for the current mode and
		/// direction. Merge, Compress, Artifacts, Split and IMG2PDF fall to the default, so their
		/// images and labels are left as they were.
		/// </summary>
		private void SelectCheck()
		{
			switch (this.format)
			{
				case HomeInfo.FORMAT.File2WORD:
					if (this.functionStatus == 0)
					{
						this.lblTxt.Text = "pdf,excel,ppt转成word文件,添加word可转成pdf文件";
						this.lblshowTitle.Text = "pdf,xls,xlsx,ppt,pptx格式转成word,添加doc,docx可转成pdf";
						this.upbFile2Word.Image = LANRONOR.Properties.Resources.wrod_xz;
					}
					else
					{
						this.lblTxt.Text = "Word转换成PDF";
						this.upbFile2Word.Image = LANRONOR.Properties.Resources.wrod2pdf_xz;
						this.lblshowTitle.Text = "doc,docx格式转成pdf,点击右上角切换按钮可将pdf转成word";
					}
					break;

				case HomeInfo.FORMAT.File2EXCEL:
					if (this.functionStatus == 0)
					{
						this.upbFile2Excel.Image = LANRONOR.Properties.Resources.excel_xz;
						this.lblTxt.Text = "pdf,word,ppt转成excel文件,添加excel可转成pdf文件";
						this.lblshowTitle.Text = "pdf,doc,docx,ppt,pptx格式转成excel,添加xls,xlsx可转成pdf";
					}
					else
					{
						this.upbFile2Excel.Image = LANRONOR.Properties.Resources.excel2pdf_xz;
						this.lblTxt.Text = "Excel转换成PDF";
						this.lblshowTitle.Text = "xls,xlsx格式转成pdf,点击右上角切换按钮可将pdf转成excel";
					}
					break;

				case HomeInfo.FORMAT.File2IMG:
					if (this.functionStatus == 0)
					{
						this.upbFile2IMG.Image = LANRONOR.Properties.Resources.img_xz;
						this.lblTxt.Text = "pdf,word,excel,ppt转成jpg,添加图片可转成pdf文件";
						this.lblshowTitle.Text = "pdf,doc,docx,ppt,pptx,xls,xlsx格式转成jpg图片";
					}
					else
					{
						this.upbFile2IMG.Image = LANRONOR.Properties.Resources.img2pdf_xz;
						this.lblTxt.Text = "图片转换成PDF,支持.jpg.jpeg.gif.bmp.png.tif.tiff格式";
						this.lblshowTitle.Text = ".jpg.jpeg.gif.bmp.png.tif.tif格式转成pdf";
					}
					break;

				case HomeInfo.FORMAT.File2PPT:
					if (this.functionStatus == 0)
					{
						this.upbFile2PPT.Image = LANRONOR.Properties.Resources.ppt_xz;
						this.lblTxt.Text = "pdf,word,excel转成ppt文件,添加ppt可转成pdf文件";
						this.lblshowTitle.Text = "pdf,doc,docx,xls,xlsx格式转成ppt,添加ppt,pptx可转成pdf";
					}
					else
					{
						this.upbFile2PPT.Image = LANRONOR.Properties.Resources.ppt2pdf_xz;
						this.lblTxt.Text = "PPT转换成PDF";
						this.lblshowTitle.Text = "ppt,pptx格式转成pdf,点击右上角切换按钮可将pdf转成ppt";
					}
					break;

				case HomeInfo.FORMAT.File2HTML:
					this.upbFile2HTML.Image = LANRONOR.Properties.Resources.html_xz;
					this.lblTxt.Text = "pdf,word,excel,ppt转成html";
					this.lblshowTitle.Text = "pdf,doc,docx,xls,xlsx,ppt,pptx格式转成html网页格式";
					break;

				case HomeInfo.FORMAT.File2TXT:
					this.upbFile2TXT.Image = LANRONOR.Properties.Resources.txt_xz;
					if (this.functionStatus == 0)
					{
						this.lblTxt.Text = "pdf,word,excel,ppt转成txt文件,添加txt可转成pdf文件";
					}
					else
					{
						this.lblTxt.Text = "TXT转换成PDF";
					}
					// The longer title is the same in both directions; only lblTxt differs.
					this.lblshowTitle.Text = "pdf,doc,docx,xls,xlsx,ppt,pptx格式转成txt,添加txt可转成pdf";
					break;

				case HomeInfo.FORMAT.File2EPUB:
					this.upbFile2EPUB.Image = LANRONOR.Properties.Resources.epub_xz;
					this.lblTxt.Text = "PDF转换成Epub";
					this.lblshowTitle.Text = "pdf格式转成epub图书格式";
					break;

				case HomeInfo.FORMAT.File2XML:
					this.upbFile2XML.Image = LANRONOR.Properties.Resources.xml_xz;
					this.lblTxt.Text = "PDF转换成XML";
					this.lblshowTitle.Text = "pdf格式转成xml数据流文档格式";
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Switches output to a custom folder (fm "1") as soon as the button is clicked, even if
		/// the dialog is then cancelled. After a cancel, txtPath keeps its earlier text.
		/// </summary>
		private void btnBrowse_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.txtPath.Enabled = true;
				this.rdbOriginalfolder.Checked = false;
				this.rdbCustomize.Checked = true;
				this.fm = "1";
				if (DialogResult.OK == this.folderBrowserDialog.ShowDialog())
				{
					this.txtPath.OutText = this.folderBrowserDialog.SelectedPath;
				}
			}
		}
		/// <summary>
		/// Starts a conversion after several checks pass. The list must not be empty, and no row
		/// may be unsupported. Membership is resolved from the stored login key. Every row must
		/// also have its page count loaded.
		/// </summary>
		private void pbStart_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && this.listViewPlus1.Items.Count > 0)
			{
				this.pltext.Visible = false;
				// CheckedList returns true when it has dropped unsupported rows. The run is then
				// skipped, so the user sees the trimmed list before trying again.
				if (!this.CheckedList(-1))
				{
					string k = this.ini.Read_ini("loginkey", "Node");
					if (string.IsNullOrEmpty(k))
					{
						Prompt pt = new Prompt(this, 0, this.buytype, this.encoding)
						{
							StartPosition = FormStartPosition.CenterParent
						};

						// A login prompt that closes with OK lets the run go ahead even though k
						// is still empty.
						if (pt.ShowDialog() != DialogResult.OK)
						{
							return;
						}
					}
					else if (!HomeInfo.isReg)
					{
						// Only the exact string "lanronor_success" counts as a valid membership.
						if (Common.GetUser(k) == "lanronor_success")
						{
							HomeInfo.isReg = true;
							this.btnBuy.Visible = false;
						}
						else
						{
							Prompt pt = new Prompt(this, 1, this.buytype, this.encoding)
							{
								StartPosition = FormStartPosition.CenterParent
							};

							if (pt.ShowDialog() != DialogResult.OK)
							{
								return;
							}
						}
					}
					else
					{
						this.btnBuy.Visible = false;
					}
					// k still holds the value read before any prompt. A login made in the prompt
					// therefore does not change this label during the same click.
					if (string.IsNullOrEmpty(k))
					{
						this.listViewPlus1.ConversionPageDefaultText = "前" + HomeInfo.pageSizeNum.ToString() + "页";
					}
					else if (!HomeInfo.isReg)
					{
						this.listViewPlus1.ConversionPageDefaultText = "前" + HomeInfo.pageSizeNum.ToString() + "页";
					}
					else
					{
						this.listViewPlus1.ConversionPageDefaultText = "所有";
					}
					for (int i = 0; i < this.listViewPlus1.Items.Count; i++)
					{
						string pageCount = this.listViewPlus1.Items[i].SubItems[2].Text;
						// A blank or placeholder value means that row's page-count thread has not
						// finished yet.
						if (string.IsNullOrWhiteSpace(pageCount) || (pageCount == "正在读取"))
						{
							MessageBox.Show("文档正在加载，请稍后再试");
							return;
						}
					}
					// The button is disabled so that a second click cannot start another worker
					// while this one runs.
					pbStart.Enabled = false;
					this.thread = new Thread(new ParameterizedThreadStart(this.WorkThread));
					this.thread.IsBackground = true;
					this.thread.Start();
				}
			}
		}
		/// <summary>
		/// Tells whether a file's extension fits the given mode and the current direction. The
		/// extension is uppercased, so the test ignores case. Only functionStatus 0 is told apart;
		/// any other value takes the second-direction test. In the first direction, IMG accepts
		/// pictures as well as documents and TXT accepts .txt. Modes with no case return false.
		/// </summary>
		private bool IsMatched(string file_name, HomeInfo.FORMAT format)
		{
			bool matched = false;
			string extension = Path.GetExtension(file_name).ToUpper();
			switch (format)
			{
				case HomeInfo.FORMAT.File2WORD:
					{
						if (this.functionStatus == 0)
						{
							if ((((extension == ".PDF") || (extension == ".DOC")) || (extension == ".DOCX")) || ((extension == ".XLS") || (extension == ".XLSX")) || ((extension == ".PPT") || (extension == ".PPTX")))
							{
								matched = true;
							}
						}
						else if ((extension == ".DOC") || (extension == ".DOCX"))
						{
							matched = true;
						}
						break;
					}
				case HomeInfo.FORMAT.File2EPUB:
				case HomeInfo.FORMAT.File2XML:
				case HomeInfo.FORMAT.Artifacts:
				case HomeInfo.FORMAT.Compress:
				case HomeInfo.FORMAT.Merge:
				case HomeInfo.FORMAT.Split:
					{
						if (extension == ".PDF")
						{
							matched = true;
						}
						break;
					}
				case HomeInfo.FORMAT.File2HTML:
					{
						if ((((extension == ".PDF") || (extension == ".DOC")) || (extension == ".DOCX")) || ((extension == ".XLS") || (extension == ".XLSX")) || ((extension == ".PPT") || (extension == ".PPTX")))
						{
							matched = true;
						}
						break;
					}
				case HomeInfo.FORMAT.File2EXCEL:
					{
						if (this.functionStatus == 0)
						{
							if ((((extension == ".PDF") || (extension == ".DOC")) || (extension == ".DOCX")) || ((extension == ".XLS") || (extension == ".XLSX")) || ((extension == ".PPT") || (extension == ".PPTX")))
							{
								matched = true;
							}
						}
						else if ((extension == ".XLS") || (extension == ".XLSX"))
						{
							matched = true;
						}
						break;
					}
				case HomeInfo.FORMAT.File2PPT:
					{
						if (this.functionStatus == 0)
						{
							if ((((extension == ".PDF") || (extension == ".DOC")) || (extension == ".DOCX")) || ((extension == ".XLS") || (extension == ".XLSX")) || ((extension == ".PPT") || (extension == ".PPTX")))
							{
								matched = true;
							}
						}
						else if ((extension == ".PPT") || (extension == ".PPTX"))
						{
							matched = true;
						}
						break;
					}
				case HomeInfo.FORMAT.File2IMG:
					{
						if (this.functionStatus == 0)
						{
							if ((((((extension == ".PDF") || (extension == ".JPG")) || ((extension == ".JPEG") || (extension == ".GIF"))) || (((extension == ".BMP") || (extension == ".PNG")) || ((extension == ".TIF") || (extension == ".TIFF")))) || (((extension == ".DOC") || (extension == ".DOCX")) || ((extension == ".XLS") || (extension == ".XLSX")))) || ((extension == ".PPT") || (extension == ".PPTX")))
							{
								matched = true;
							}
						}
						else if ((((extension == ".JPG") || (extension == ".JPEG")) || ((extension == ".GIF") || (extension == ".BMP"))) || (((extension == ".PNG") || (extension == ".TIF")) || (extension == ".TIFF")))
						{
							matched = true;
						}
						break;
					}
				case HomeInfo.FORMAT.File2TXT:
					{
						if (this.functionStatus == 0)
						{
							if (((((extension == ".PDF") || (extension == ".TXT")) || ((extension == ".DOC") || (extension == ".DOCX"))) || ((extension == ".XLS") || (extension == ".XLSX"))) || ((extension == ".PPT") || (extension == ".PPTX")))
							{
								matched = true;
							}
						}
						else if (extension == ".TXT")
						{
							matched = true;
						}
						break;
					}
				case HomeInfo.FORMAT.IMG2PDF:
					{
						if (((((extension == ".JPG") || (extension == ".JPEG")) || (extension == ".GIF")) || (extension == ".BMP")) || (((extension == ".PNG") || (extension == ".TIF")) || (extension == ".TIFF")))
						{
							matched = true;
						}
						break;
					}
			}
			return matched;
		}
		/// <summary>
		/// Removes rows whose file the current mode cannot handle and returns whether any row was
		/// removed. With -1 it checks every row. It loops over a copy of the items, so removing
		/// rows does not disturb the loop. For a row already converted, the converted output path
		/// is tested instead of the shown name. With any other index, only that row's displayed
		/// name is tested.
		/// </summary>
		private bool CheckedList(int index = -1)
		{
			bool removed = false;
			if (index == -1)
			{
				foreach (ListViewItem item in new System.Collections.ArrayList(this.listViewPlus1.Items))
				{
					string item_str = item.SubItems[1].Text;
					ItemInfomation itfm_tag = (ItemInfomation)item.Tag;
					if ((itfm_tag != null) && (itfm_tag.Status == StatusType.Change))
					{
						item_str = itfm_tag.FileFullConvertPath;
					}
					if (!this.IsMatched(item_str, this.format))
					{
						if (!removed)
						{
							MessageBox.Show("当前选择的功能不支持该格式文件！请检查左上角红字标题选择对应的功能！");
							removed = true;
						}
						// The path comes out of lstviews as well as the list, so the same file can
						// be added again later.
						this.lstviews.Remove(((ItemInfomation)item.Tag).FileFullPath);
						item.Remove();
					}
				}
			}
			else if (this.listViewPlus1.Items.Count > 0)
			{
				string fileName = this.listViewPlus1.Items[index].SubItems[1].Text;
				if (!this.IsMatched(fileName, this.format))
				{
					if (!removed)
					{
						MessageBox.Show("列表包含其他类型的文件");
						removed = true;
					}
					this.lstviews.Remove(((ItemInfomation)this.listViewPlus1.Items[index].Tag).FileFullPath);
					this.listViewPlus1.RemoveFile(index);
				}
			}
			return removed;
		}
		/// <summary>
		/// Converts each row in list order on a background thread. Each row's output base path is
		/// built from the chosen or source folder, and the work is handed to ConvertObj. The
		/// completion dialog is shown on the form's thread at the end.
		/// </summary>
		private void WorkThread(object pram)
		{
			// The short pause lets the click handler return before the UI images change. The window
			// is changed on its own thread: Mono's Windows Forms is not safe for calls from this one.
			Thread.Sleep(100);
			this.Invoke((MethodInvoker)delegate
			{
				this.pbStart.Image = LANRONOR.Properties.Resources.start_zh;
			});
			string str = this.ini.Read_ini("loginkey", "Node");
			string outPath = this.txtPath.OutText;
			// This is overwritten on every row, so only the last row's result decides whether the
			// completion dialog appears. With three rows where the third fails, no dialog shows
			// even though the first two succeeded.
			bool converted = true;
			for (int i = 0; i < this.listViewPlus1.Items.Count; i++)
			{
				// For Merge, only the first row reaches ConvertObj, and Merge itself walks every
				// row.
				if ((this.format == HomeInfo.FORMAT.Merge) && (i > 0))
				{
					break;
				}
				ListViewItem item = this.listViewPlus1.Items[i];
				if (item != null)
				{
					string sourcePath = ((ItemInfomation)item.Tag).FileFullPath;
					string fileName = Path.GetFileNameWithoutExtension(sourcePath);
					// fm "0" or empty writes next to the source file. For example, D:\docs\a.pdf
					// gives the base D:\docs\a. Any other value uses the folder in txtPath.
					if ((this.fm == "0") || (this.fm == ""))
					{
						outPath = Path.GetDirectoryName(sourcePath);
						this.outPath = outPath + @"\" + fileName;
					}
					else
					{
						this.outPath = outPath + @"\" + fileName;
					}
					// This collapses the doubled separator that appears when the chosen folder
					// already ends in "\", such as a drive root. The first character is kept, so a
					// network path keeps its leading "\\".
					if (this.outPath.Contains(@"\\"))
					{
						this.outPath = this.outPath.Substring(0, 1) + this.outPath.Substring(1).Replace(@"\\", @"\");
					}
					ItemInfomation info = (ItemInfomation)item.Tag;
					info.FileFullConvertPath = sourcePath;
					if (this.format == HomeInfo.FORMAT.Split)
					{
						// Split needs a login key and membership. The run ends at the first row
						// when either is missing, and the start button is enabled again.
						if (string.IsNullOrEmpty(str))
						{
							HomeInfo.isReg = false;
							MessageBox.Show("未登录会员用户暂不能使用分割功能，请点击右上角[未登录]按钮进行登录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							this.pbStart.Enabled = true;
							return;
						}
						if (!HomeInfo.isReg)
						{
							if (MessageBox.Show("非会员暂不能使用分割功能。是否开通会员解除全部限制？ 谢谢支持正版软件", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
							{
								new PaymentInfo(this.encoding, this)
								{

									StartPosition = FormStartPosition.CenterParent
								}.ShowDialog();
							}
							this.pbStart.Enabled = true;
							this.listViewPlus1.Invalidate();
							return;
						}

					}
					converted = this.ConvertObj(Path.GetExtension(sourcePath).ToLower(), item.Index, item);
					// Only the last row's output path is kept (for Merge, the first row's, which is
					// the merged file), and the completion dialog opens that path.
					if ((i == (this.listViewPlus1.Items.Count - 1)) || (this.format == HomeInfo.FORMAT.Merge))
					{
						this.filePath = info.FileFullConvertPath;
						if (this.filePath.Contains(@"\\"))
						{
							this.filePath = this.filePath.Substring(0, 1) + this.filePath.Substring(1).Replace(@"\\", @"\");
						}
					}
					// The half-second pause is taken after every row.
					Thread.Sleep(500);
				}
			}
			this.Invoke((MethodInvoker)delegate
			{
				// An empty list resets the button and forces the dialog off.
				if (this.listViewPlus1.Items.Count == 0)
				{
					this.pbStart.Image = LANRONOR.Properties.Resources.start;
					path_list.Clear();
					converted = false;
				}
				if (converted)
				{
					path_list.Clear();
					this.pbStart.Image = LANRONOR.Properties.Resources.start;
					CompleteTips tips = new CompleteTips(this.filePath, "", HomeInfo.isReg, this.model, this.format)
					{

						StartPosition = FormStartPosition.CenterScreen
					};
					tips.ShowDialog();
				}
			});
		}
		/// <summary>
		/// Combines every listed PDF, in list order, into one new file in the txtPath folder. For
		/// non-members, each source is cut to its first pageSizeNum pages before it is appended.
		/// Each row's converted path is set to the merged file, so WorkThread's final path opens
		/// it.
		/// </summary>
		private void Merge(int index = 0, ListViewItem lv = null)
		{
			// The name suffix is a timestamp to the millisecond, so merges made at different times
			// get different names.
			string name = "PDF合并_" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
			// The file goes to txtPath.OutText whatever fm says, so the source-folder option does
			// not apply to merges.
			string mergedPath = this.txtPath.OutText + @"\" + name + ".pdf";
			List<Aspose.Pdf.Document> sources = new List<Aspose.Pdf.Document>();
			using (Aspose.Pdf.Document document = new Aspose.Pdf.Document())
			{
				for (int i = 0; i < this.listViewPlus1.Items.Count; i++)
				{
					Aspose.Pdf.Document document2 = new Aspose.Pdf.Document(((ItemInfomation)this.listViewPlus1.Items[i].Tag).FileFullPath);
					sources.Add(document2);
					if (!HomeInfo.isReg)
					{
						// With pageSizeNum 5 and an 8-page source, pageNums becomes [6, 7, 8] and
						// those pages are deleted from the copy in memory, leaving 5. Sources with
						// no more than pageSizeNum pages are appended whole.
						int num2 = HomeInfo.pageSizeNum;
						if (document2.Pages.Count > num2)
						{
							int[] pageNums = new int[document2.Pages.Count - num2];
							int num3 = num2 + 1;
							int index2 = 1;
							while (num3 <= document2.Pages.Count)
							{
								pageNums[index2 - 1] = num3;
								num3++;
								index2++;
							}
							document2.Pages.Delete(pageNums);
						}
					}
					document.Pages.Add(document2.Pages);
					((ItemInfomation)this.listViewPlus1.Items[i].Tag).FileFullConvertPath = mergedPath;
					// Each row shows 100 as soon as its pages are appended, which happens before
					// the merged file is saved.
					this.listViewPlus1.SetStatusProgress(i, 100);
				}
				this.UpdateLstState(lv);
				document.Save(mergedPath);
			}
			// The sources are released once the merged file is written.
			sources.ForEach(d => d.Dispose());
		}
		/// <summary>
		/// Only non-members post anything. Post queues SetStatus on the captured synchronization
		/// context and returns at once without waiting for it to run.
		/// </summary>
		public void SetObj()
		{
			if (!HomeInfo.isReg)
			{
				this.syncContext.Post(this.SetStatus, null);
			}
		}
		private void SetStatus(object obj)
		{
		}
	}
}
