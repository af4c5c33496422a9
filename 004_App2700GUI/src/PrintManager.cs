/*
 * Prints, previews and exports one of two reports: a measurement report built from a list view,
 * with user details and an optional graph, or a calibration report of parameter and value pairs.
 * Callers set the public fields first and then call PageSetup, PrintPreview or Print. All three
 * dialogs share one PrintDocument, whose BeginPrint handler measures the list columns and whose
 * PrintPage handler draws one page per call. The measurement report keeps its paging state (start
 * row, start column, page number) in fields across PrintPage calls and resets it after the last
 * page. When the print graphics report an empty visible area, the page is drawn on a bitmap that
 * is then printed. The export methods write the same data as tab-separated text for the Excel
 * format or as comma-separated values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using Common.Services;
using System.IO;
using System.Collections.Generic;
using App2700.Core;

namespace App2700.GUI
{
    #region Print Class

    /// <summary>
    /// Class for printing the listview
    /// </summary>
    public class PrintManager : System.ComponentModel.Component
    {
        #region Private Data Members
        // print document
        private PrintDocument printDocument = new PrintDocument();
        // page setup dialog
        private PageSetupDialog setupDialog = new PageSetupDialog();
        // print Preview dialog
        private PrintPreviewDialog previewDialog = new PrintPreviewDialog();
        // print dialog
        private PrintDialog printDialog = new PrintDialog();
    
        // current page being printed
        private int pageNumber = 1;      

        // resolution
        private float dpi = 96;

        #endregion

        #region Class Constructors

        /// <summary>
        /// Class constructor
        /// </summary>
        public PrintManager()
        {
            // Creates the components container that Dispose releases.
            InitializeComponent();

            // handler for printPage event
            printDocument.BeginPrint += new PrintEventHandler(OnBeginPrint);
            // The framework raises BeginPrint once per print or preview job, before the first
            // PrintPage, so column widths are measured before any page is drawn.
            printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);

            // attach page setup dialog document to printDocument object
            setupDialog.Document = printDocument;

            // attach print preview dialog document to printdocument object
            previewDialog.Document = printDocument;

            // attach print dialog dialog document to printdocument object
            printDialog.Document = printDocument;

            // Page-range selection is turned off; Print sets this again each time before it shows
            // the dialog.
            printDialog.AllowSomePages = false;

            // The title font is created here and disposed in Dispose. For measurement reports the
            // text font is replaced by the list view's font when the job begins.
            titleFont = new Font(FontFamily.GenericSansSerif, 12.0f, FontStyle.Bold);         
            textFont = new Font(FontFamily.GenericSerif, 10.0f, FontStyle.Regular);

            // set default size of print preview dialog
            previewDialog.Width = 430;
            // Initial preview window size in pixels.
            previewDialog.Height = 578;
            previewDialog.ShowIcon = false;
        }
        #endregion


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
      
        /// <summary>
        /// Chaining to this() first wires the events, the dialogs and the fonts. Registering with
        /// the container then lets the container dispose this component.
        /// </summary>
        public PrintManager(System.ComponentModel.IContainer container) : this()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            // this() has already run InitializeComponent.
            container.Add(this);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // textFont is not disposed, as it may be the list view's own font.
            if( disposing )
            {
                // Only managed cleanup is done, and only when disposing is true.
                if(components != null)
                {
                    components.Dispose();
                }
                // The document and the dialogs are created by this component, so they are released
                // here.
                printDocument.Dispose();
                setupDialog.Dispose();
                previewDialog.Dispose();
                printDialog.Dispose();
                // The title font was created in the constructor, so it is disposed here.
                titleFont.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// These fields are inputs read while printing and exporting, and must be set before a job
        /// starts. ListViewToPrint is required for the measurement report and the measurement
        /// exports. CalibrationDetails and DeviceDetails are checked for null wherever they are
        /// used.
        /// </summary>
        public ListView ListViewToPrint;
        public CalibrationData CalibrationDetails;
        public DeviceData DeviceDetails;
        public string UserComments;
        public ReportType ReportTypeToPrint;
        public System.Drawing.Image Graph;     
        public string Title = string.Empty;

        /// <summary>
        /// startRow and startCol are the paging position carried from one PrintPage call to the
        /// next. Both are zero when a job starts. listWidth is the sum of colsWidth plus one, and
        /// colsWidth holds each column's width in hundredths of an inch.
        /// </summary>
        private int startRow, startCol;
        private float listWidth;
        private float[] colsWidth;
        private Font textFont;
        private Font titleFont;
        
        #region Page setup

        /// <summary>
        /// Draws page setup dialog
        /// </summary>
        public void PageSetup()
        {
            // The dialog edits the settings of the shared print document, so the chosen paper and
            // margins apply to later previews and prints.
            setupDialog.ShowDialog();
        }
        #endregion

        #region Print Preview

        /// <summary>
        /// Print preview for firt page
        /// </summary>        
        public void PrintPreview()
        {
            // The page counter is reset so the preview numbers its pages from 1.
            printDocument.DocumentName = Title;
            pageNumber = 1;

            // Mono's preview leaves its own controller on the document, which would keep a later
            // print from reaching the printer, so the one before it is put back.
            PrintController printController = printDocument.PrintController;
            // The preview dialog runs the whole print job itself, raising BeginPrint and PrintPage
            // to render the pages it shows.
            previewDialog.ShowDialog();  
            printDocument.PrintController = printController;
        }
        #endregion

        #region Printing

        /// <summary>
        /// Draws print dialog
        /// </summary>
        public void Print()
        {
            // Selection printing and page ranges are not offered, because the report is always
            // printed whole.
            printDialog.AllowSelection = false;
            printDialog.AllowSomePages = false;

            if (printDialog.ShowDialog() == DialogResult.OK)
            {                
                printDocument.DocumentName = Title;
                pageNumber = 1;
                // Print raises BeginPrint, then PrintPage repeatedly until a handler leaves
                // HasMorePages false.
                printDocument.Print();
            }
        }

        /// <summary>
        /// Converts each column's on-screen pixel width to hundredths of an inch, using the
        /// screen's dpi, and adds one unit. For example, a 150-pixel column at 96 dpi becomes 150 /
        /// 96 * 100 + 1 = 157.25. The dpi stored here is also used later to convert row heights.
        /// </summary>
        private void InitMeasumrentReportPrint()
        {
            // init resolution
            colsWidth = new float[ListViewToPrint.Columns.Count];

            Graphics g = ListViewToPrint.CreateGraphics();

            // The dpi comes from the list view's screen graphics, not from the printer.
            dpi = g.DpiX;

            g.Dispose();

            listWidth = 0;

            int i = 0;
            float width;
            foreach (ColumnHeader header in ListViewToPrint.Columns)
            {
                width = (float)header.Width / dpi * 100 + 1;
                listWidth += width;
                colsWidth[i++] = width;
            }
            // One extra unit is added to the total so the right border of the last column stays
            // inside the scaled width.
            listWidth++;

            // export text font the same as displayed
            textFont = ListViewToPrint.Font;
        }

        /// <summary>
        /// Starts printing
        /// </summary>
        private void OnBeginPrint(object sender, PrintEventArgs e)
        {
            // Only the measurement report needs the column measurements. The calibration report
            // reads the printer's dpi in OnPrintPage instead.
            if (ReportTypeToPrint == ReportType.MeasurementReport)
            {
                InitMeasumrentReportPrint();
            }
        }

        /// <summary>
        /// Draws a page in the print document
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // Mono's print graphics report no visible area, and lose text drawn in a rectangle
            // and shapes drawn in inches, so there the page is drawn on a bitmap that is printed.
            if (e.Graphics.VisibleClipBounds.IsEmpty)
            {
                // PrintPageOnBitmap calls back into this handler with bitmap graphics. Their
                // visible area is the bitmap, so the handler recurses at most one level.
                PrintPageOnBitmap(sender, e);
                return;
            }

            // print report
            if (ReportTypeToPrint == ReportType.MeasurementReport)
            {
                // Draws one page and advances startRow and startCol for the next call.
                PrintMeasurementReport(e);
            }
            else if (ReportTypeToPrint == ReportType.CalibrationReport)
            {
                // The printer's horizontal dpi is used to convert the margins when the visible
                // area starts left of zero.
                dpi = e.Graphics.DpiX;
                PrintCalibrationReport(e);
            }
        }

        /// <summary>
        /// Draws the page on a bitmap of three dots to the hundredth of an inch, with one drawing
        /// unit a hundredth of an inch as on a printer, and prints the bitmap over the whole page.
        /// </summary>
        private void PrintPageOnBitmap(object sender, PrintPageEventArgs e)
        {
            // With three dots per unit, a page of 850 by 1100 hundredths gives a bitmap of 2550 by
            // 3300 pixels.
            const int dotsPerUnit = 3;
            using (Bitmap page = new Bitmap(e.PageBounds.Width * dotsPerUnit, e.PageBounds.Height * dotsPerUnit))
            {
                // A resolution of 100 makes the bitmap graphics report 100 dpi.
                // SetHundredthsOfAnInch then maps one unit to one dot before the threefold scale,
                // so one drawing unit becomes three dots.
                page.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.ScaleTransform(dotsPerUnit, dotsPerUnit);
                    // The new event arguments carry the same margins, page bounds and settings, so
                    // the report lays out as it would on the printer.
                    PrintPageEventArgs pageArgs = new PrintPageEventArgs(g, e.MarginBounds, e.PageBounds, e.PageSettings);
                    OnPrintPage(sender, pageArgs);
                    // The inner call's paging decision is copied back, so the job continues or
                    // ends as the report decided.
                    e.HasMorePages = pageArgs.HasMorePages;
                }
                // The bitmap is stretched over the page bounds, so three dots fill each hundredth
                // of an inch.
                e.Graphics.DrawImage(page, e.PageBounds);
            }
        }

        /// <summary>
        /// Makes one drawing unit a hundredth of an inch. Mono's libgdiplus draws nothing at a page
        /// scale other than 1, so there the device's dots are scaled instead.
        /// </summary>
        private static void SetHundredthsOfAnInch(Graphics g)
        {
            // The Mono.Runtime type exists only under the Mono runtime, so a null result selects
            // the inch-based page unit.
            if (Type.GetType("Mono.Runtime") == null)
            {
                g.PageUnit = GraphicsUnit.Inch;
                g.PageScale = (float)0.01;
            }
            else
            {
                g.PageUnit = GraphicsUnit.Pixel;
                // The scale is appended after the fit-to-page scale the caller has already
                // applied. At 600 dpi it scales by 6, so 100 units span 600 dots, which is one
                // inch.
                g.ScaleTransform(g.DpiX / 100, g.DpiY / 100, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
        }

        /// <summary>
        /// Draws the calibration report on one page: a gray title bar, then a table with a label
        /// column and a value column.
        /// </summary>
        private void PrintCalibrationReport(PrintPageEventArgs e)
        {
            // define string format
            System.Drawing.StringFormat fmt = new System.Drawing.StringFormat();

            RectangleF rectOriginal;            
            Graphics g = e.Graphics;    

            // When the visible area starts at zero or more, the margin rectangle is moved left and
            // up by half of the page area outside the visible area. For example, a page 850 wide
            // with a visible width of 800 moves a left margin of 100 to 75. Otherwise the margin
            // rectangle is multiplied by 100 / dpi.
            if (g.VisibleClipBounds.X >= 0)
            {
                Rectangle bounds = e.MarginBounds;
                rectOriginal = new RectangleF((float)(bounds.Left - (e.PageBounds.Width - (float)g.VisibleClipBounds.Width) / 2),
                        (float)(e.MarginBounds.Top - (e.PageBounds.Height - (float)g.VisibleClipBounds.Height) / 2),
                        (float)e.MarginBounds.Width,
                        (float)(e.MarginBounds.Height));
            }
            else
            {
                rectOriginal = e.MarginBounds;

                rectOriginal = new RectangleF(
                    (float)rectOriginal.X / dpi * 100,
                    (float)rectOriginal.Y / dpi * 100,
                    (float)rectOriginal.Width / dpi * 100,
                    (float)(rectOriginal.Height) / dpi * 100);
            }

            float factor = 1;

            // While startCol is 0, the scale makes 500 drawing units span the margin width. For
            // example, a width of 650 gives a factor of 1.3, and dividing the rectangle by the
            // factor makes it 500 wide after the scale transform.
            if (startCol == 0)
                 factor = rectOriginal.Width / 500;

            RectangleF rect = new RectangleF(rectOriginal.X / factor,
                rectOriginal.Y / factor,
                rectOriginal.Width / factor,
                (float)(rectOriginal.Height) / factor);

            // resize graphics to fit the page
            g.ScaleTransform(factor, factor);          

            // IMPORTANT
            // change graphics mode from PIXEL to INCH
            // One drawing unit is one hundredth of an inch. All widths and heights in this class
            // assume that unit.
            SetHundredthsOfAnInch(g);

            fmt.LineAlignment = StringAlignment.Far;
            fmt.Alignment = StringAlignment.Center;

            // user params
            Dictionary<string, string> parms = new Dictionary<string, string>();
            // Dictionary keys must be distinct, so Add throws ArgumentException if a calibration
            // value reuses one of the keys added here.
            parms.Add("User", GlobalData.CurrentUser.UserName);

            if (DeviceDetails != null)
            {
                parms.Add("Meter Model", DeviceDetails.MeterModel);
                parms.Add("Serial Number", DeviceDetails.SerialNo);
            }

            parms.Add("Comments", UserComments);

            if (CalibrationDetails != null)
            {
                foreach (KeyValuePair<string, string> item in CalibrationDetails.GetDataValues())
                {
                    // Calibration values follow the user and device rows.
                    parms.Add(item.Key, item.Value);
                }
            }

            // draw headers
            RectangleF rectCell = new RectangleF(rect.Location, new SizeF(rect.Width, titleFont.Size + 10));
            // The bar is titleFont.Size + 10 units tall: 12 + 10 = 22 hundredths of an inch for
            // the 12-point title font.
            g.FillRectangle(Brushes.LightGray, rectCell);
            g.DrawRectangle(Pens.Black, Rectangle.Truncate(rectCell));
            fmt.Alignment = StringAlignment.Center;
            fmt.LineAlignment = StringAlignment.Center;
            g.DrawString(Title, titleFont, Brushes.Black, rectCell, fmt);

            // print user details
            float top = rectCell.Bottom;

            // The label column takes 30% of the width, and each row is 20 units tall. With a width
            // of 500, that gives a 150-unit label and a 350-unit value.
            float leftX, width = rect.Width * 0.3f, height = 20;

            foreach (KeyValuePair<string, string> item in parms)
            {
                leftX = rect.Left;

                // Both cell helpers draw their text with textFont.
                PrintHeaderCell(g, top, leftX, width, height, Brushes.Black, Brushes.LightGray, item.Key);

                leftX += width;

                PrintDataCell(g, top, leftX, rect.Width - width, height, item.Value);

                top += height;
            }

            // the calibration report fits on a single page
            e.HasMorePages = false;
        }

        /// <summary>
        /// Draws one page of the measurement report per call. The page number goes at the bottom of
        /// the margin area. The first page adds the user details and the graph, and every page then
        /// draws the column headers and as many rows as fit. Columns that do not fit are printed on
        /// the following pages for the same rows before the rows advance.
        /// </summary>
        private void PrintMeasurementReport(PrintPageEventArgs e)
        {
            int cnt = ListViewToPrint.Items.Count;

            // An empty list, or a position past the last row, draws nothing and ends the job.
            if (cnt == 0 || startRow >= cnt)
            {
                e.HasMorePages = false;
                return;
            }

            int skipCol = 0;
          
            float x = 0;
            float y = 0, margin = 4.0f;

            float factor = 1; // scale page in inches

            float rowHeight = 0, wrapWidth = 0;
            
            bool columnOut = false;

            RectangleF rect_old, rect;

            // define string format
            System.Drawing.StringFormat fmt = new System.Drawing.StringFormat();

            Graphics g = e.Graphics;
                
            if (g.VisibleClipBounds.X >= 0)
            {
                Rectangle bounds = e.MarginBounds;
                rect_old = new RectangleF((float)(bounds.Left - (e.PageBounds.Width - (float)g.VisibleClipBounds.Width) / 2),
                        (float)(e.MarginBounds.Top - (e.PageBounds.Height - (float)g.VisibleClipBounds.Height) / 2),
                        (float)e.MarginBounds.Width,
                        (float)(e.MarginBounds.Height));
            }
            else
            {
                rect_old = e.MarginBounds;

                rect_old = new RectangleF(
                    (float)rect_old.X / dpi * 100,
                    (float)rect_old.Y / dpi * 100,
                    (float)rect_old.Width / dpi * 100,
                    (float)(rect_old.Height) / dpi * 100);
            }// convert from page rect to measure points (dpi)                

            fmt.LineAlignment = StringAlignment.Far;
            fmt.Alignment = StringAlignment.Center;

            // The page number is drawn before any scaling, bottom-centered in the unscaled margin
            // rectangle, because LineAlignment is Far.
            g.DrawString("Page " + pageNumber, ListViewToPrint.Font, Brushes.Black, rect_old, fmt);            
     
            // On pages that start at column 0, the scale shrinks or stretches the whole table to
            // the margin width. For example, a width of 650 with a listWidth of 1300 gives a
            // factor of 0.5, and the rectangle becomes 1300 units wide. Pages that continue later
            // columns keep a factor of 1, so those columns print at their measured width.
            if (startCol == 0)
                factor = rect_old.Width / listWidth;

            rect = new RectangleF(rect_old.X / factor,
                rect_old.Y / factor,
                rect_old.Width / factor,
                (float)(rect_old.Height) / factor);                 

            // resize graphics to fit the page
            g.ScaleTransform(factor, factor);          

            // IMPORTANT
            // change graphics mode from PIXEL to INCH
            SetHundredthsOfAnInch(g);

            // print listview header
            y = rect.Top;

            //define the brush
            Brush b;

            // user's details first page only
            if (pageNumber == 1)
            {
                // user's parameters
                Dictionary<string, string> parms = new Dictionary<string, string>(); 
                parms.Add("User", GlobalData.CurrentUser.UserName);
                parms.Add("Date/Time", DateTime.Now.ToString());

                if (DeviceDetails != null)
                {
                    parms.Add("Meter Model", DeviceDetails.MeterModel);                   
                    parms.Add("Serial Number", DeviceDetails.SerialNo);                           
                }

                parms.Add("Comments", UserComments);

                // print title
                // print headers
                RectangleF rectCell = new RectangleF(rect.Location, new SizeF(rect.Width, titleFont.Size + 10));
                g.FillRectangle(Brushes.LightGray, rectCell);
                g.DrawRectangle(Pens.Black, Rectangle.Truncate(rectCell));
                fmt.Alignment = StringAlignment.Center;
                fmt.LineAlignment = StringAlignment.Center;
                g.DrawString(Title, titleFont, Brushes.Black, rectCell, fmt);

                // print user details
                float top = rectCell.Bottom;
                float leftX, width = rect.Width * 0.3f, height = 20;

                foreach (KeyValuePair<string, string> item in parms)
                {
                    // The Comments row is twice as tall as the others.
                    height = item.Key.Equals("Comments") ? 40 : 20;

                    leftX = rect.Left;

                    PrintHeaderCell(g, top, leftX, width, height, Brushes.Black, Brushes.LightGray, item.Key);

                    leftX += width;

                    PrintDataCell(g, top, leftX, rect.Width - width, height, item.Value);

                    top += height;
                }

                // A 10-unit gap separates the details table from what follows.
                y = top + 10;

                if (Graph != null)
                {
                    // draw graph scaled to the page width
                    double actualFactor = rect.Width / Graph.Width;
                    // The graph keeps its aspect ratio at the page width. An 800 by 400 image in a
                    // 1300-unit-wide rectangle is drawn 650 units tall.
                    double height1 = actualFactor * Graph.Height;

                    // The top and the height are truncated to whole units.
                    g.DrawImage(Graph, rect.Left, (float)(int)y, rect.Width - 1,
                        (float)(int)height1);

                    y += (float)height1 + 10;
                }
            }

            skipCol = 0;

            b = new SolidBrush(Color.LightGray);

            Font boldFont = new Font(ListViewToPrint.Font, FontStyle.Bold);

            // The header row is three bold lines tall, measured in the current drawing units.
            rowHeight = boldFont.GetHeight(g) * 3;

            x = rect.Left;

            for (int i = startCol; i < ListViewToPrint.Columns.Count; i++)
            {
                ColumnHeader header = ListViewToPrint.Columns[i];

                wrapWidth = colsWidth[i];

                // column doesn't fit on this page
                if (x + wrapWidth > rect.Right)
                {
                    if (i == startCol)
                    {
                        // columnOut marks that not even the first column fits. It turns off the
                        // row-based term of HasMorePages below.
                        columnOut = true;
                    }
                    skipCol = i;
                    break;
                }

                g.FillRectangle(b, x, y, wrapWidth, rowHeight);
                g.DrawRectangle(Pens.Black, x, y, wrapWidth, rowHeight);

                if (header.TextAlign == HorizontalAlignment.Left)
                {
                    fmt.Alignment = StringAlignment.Near;
                }
                else if (header.TextAlign == HorizontalAlignment.Center)
                {
                    fmt.Alignment = StringAlignment.Center;
                }
                else
                {
                    fmt.Alignment = StringAlignment.Far;
                }

                fmt.LineAlignment = StringAlignment.Center;
                fmt.FormatFlags = StringFormatFlags.NoWrap;
                fmt.Trimming = StringTrimming.EllipsisCharacter;

                // The text area is inset by the 4-unit margin on each side and by 1 more for the
                // border. Text stays on one line and is cut with an ellipsis.
                RectangleF fRect = new RectangleF(x + margin, y, wrapWidth - 1 - 2 * margin, rowHeight);

                g.DrawString(header.Text, boldFont, Brushes.Black, fRect, fmt);

                x += wrapWidth;
            }

            y += rowHeight;

            // draw rows
            int start = startRow;

            bool pageOut = false;
            
            while (!pageOut && start < cnt)
            {
                System.Windows.Forms.ListViewItem item = ListViewToPrint.Items[start];

                // The row height is the item's screen height converted with the screen dpi, plus
                // 5. A 17-pixel row at 96 dpi becomes 17 / 96 * 100 + 5, about 22.7.
                rowHeight = item.Bounds.Height / dpi * 100 + 5;

                // A band one row high is kept free above the bottom. When a row would enter it,
                // the page ends, and continue goes back to the loop test, which now exits.
                if (y + rowHeight > rect.Bottom - rowHeight)
                {
                    pageOut = true;
                    continue;
                }

                x = rect.Left;

                for (int i = startCol; i < ListViewToPrint.Columns.Count; i++)
                {
                    ColumnHeader col = ListViewToPrint.Columns[i];

                    wrapWidth = colsWidth[i];

                    // remaining columns go to the next page
                    if (x + wrapWidth > rect.Right)
                    {
                        // The same column that stopped the header row stops each data row, so
                        // every row on the page has the same cells as the header row.
                        skipCol = i;
                        break;
                    }

                    g.DrawRectangle(Pens.Black, x, y, wrapWidth, rowHeight);

                    if (col.TextAlign == HorizontalAlignment.Left)
                    {
                        fmt.Alignment = StringAlignment.Near;
                    }
                    else if (col.TextAlign == HorizontalAlignment.Center)
                    {
                        fmt.Alignment = StringAlignment.Center;
                    }
                    else
                    {
                        fmt.Alignment = StringAlignment.Far;
                    }

                    fmt.LineAlignment = StringAlignment.Center;
                    fmt.FormatFlags = StringFormatFlags.NoWrap;
                    fmt.Trimming = StringTrimming.EllipsisCharacter;

                    // Column 0 takes the item's own text and font, and the other columns take
                    // those of the matching subitem. An item with fewer subitems than columns
                    // makes the index throw.
                    string text = i == 0 ? item.Text : item.SubItems[i].Text;
                    Font font = i == 0 ? item.Font : item.SubItems[i].Font;

                    RectangleF fRect = new RectangleF(x + margin, y, wrapWidth - 1 - 2 * margin, rowHeight);

                    g.DrawString(text, font, Brushes.Black, fRect, fmt);
                    

                    x += wrapWidth;
                }

                y += rowHeight;

                start++;               
            }

            // Rows advance only when the page ended at the last column. Otherwise the next page
            // prints the same rows from skipCol. For example, with 10 columns where columns 0 to 6
            // fit, startCol becomes 7 and startRow stays put; the next page prints columns 7 to 9,
            // then startRow advances and startCol returns to 0.
            if (skipCol == 0)
            {
                startRow = start;
            }
            startCol = skipCol;            

            pageNumber++;

            // && binds tighter than ||, so this reads (!columnOut && startRow > 0 && startRow <
            // cnt) || startCol > 0.
            e.HasMorePages = !columnOut && startRow > 0 && startRow < cnt || startCol > 0;

            // restart from first page            
            if (!e.HasMorePages) // last page printed
            {
                // The state is reset so the next preview or print starts at page 1, row 0 and
                // column 0.
                pageNumber = 1;
                startRow = 0;
                startCol = 0;
            }

            // The brush and the bold font are created per page and released here.
            b.Dispose();
            boldFont.Dispose();
        }

        /// <summary>
        /// Draws a gray-filled label cell with a black border truncated to whole units. The text is
        /// left-aligned and vertically centered in textFont.
        /// </summary>
        private void PrintHeaderCell(System.Drawing.Graphics g, float start, float col,
            float width, float height, Brush foregroundBrush, Brush backgroundBrush, string text)
        {
            RectangleF rect = new RectangleF(col, start, width, height);
            g.FillRectangle(backgroundBrush, rect);
            g.DrawRectangle(Pens.Black, Rectangle.Truncate(rect));

            // define string format
            System.Drawing.StringFormat fmt = new System.Drawing.StringFormat();
            fmt.Alignment = StringAlignment.Near;
            fmt.LineAlignment = StringAlignment.Center;

            // print the header text
            g.DrawString(text, textFont, foregroundBrush, rect, fmt);
        }

        /// <summary>
        /// Draws a bordered value cell without a fill. The text is left-aligned, vertically
        /// centered and cut with an ellipsis when it overflows.
        /// </summary>
        private void PrintDataCell(System.Drawing.Graphics g, float start, float col,
            float width, float height, string text)
        {
            RectangleF rect = new RectangleF(col, start, width, height);
            g.DrawRectangle(Pens.Black, Rectangle.Truncate(rect));

            // define string format
            System.Drawing.StringFormat fmt = new System.Drawing.StringFormat();
            fmt.Alignment = StringAlignment.Near;
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Trimming = StringTrimming.EllipsisCharacter;

            // print the cell text
            g.DrawString(text, textFont, Brushes.Black, rect, fmt);
        }

        #endregion

        /// <summary>
        /// Export report to the desired format 
        /// </summary>
        /// <param name="exportFormat">The format to export to</param>
        /// <param name="exportToFile">The file to write</param>
        public void ExportMeasurementData(ExportFormat exportFormat, string exportToFile)
        {
            // Any format other than Excel and CSV writes nothing.
            switch (exportFormat)
            {
                case ExportFormat.Excel:
                    ExportMeasurementDataToExcel(exportToFile);
                    break;
                case ExportFormat.CSV:
                    ExportMeasurementDataToCSV(exportToFile);
                    break;               
                default:

                    break;
            }
        }    
                
        public void ExportCalibrationData(ExportFormat exportFormat, string exportToFile)
        {
            switch (exportFormat)
            {
                case ExportFormat.Excel:
                    ExportCalibrationDataToExcel(exportToFile);
                    break;
                case ExportFormat.CSV:
                    ExportCalibrationDataToCSV(exportToFile);
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// Exports measurement data to excel format (tab delimited text)
        /// </summary>
        /// <param name="exportToFile">The file to write</param>
        private void ExportMeasurementDataToExcel(string exportToFile)
        {
            // A null or empty path writes nothing.
            if (string.IsNullOrEmpty(exportToFile))
                return;

            // Passing false to the writer overwrites any existing file.
            StreamWriter sw = new StreamWriter(exportToFile, false);

            sw.AutoFlush = true;

            // write the header file
            WriteHeader(sw, ExportFormat.Excel);

            // collect headers
            string text = string.Empty;

            foreach (ColumnHeader header in ListViewToPrint.Columns)
            {
                // Every header, the last one included, is followed by a tab, so each line ends
                // with a tab.
                text = text + header.Text + "\t";
            }

            sw.WriteLine(text);

            foreach (ListViewItem item in ListViewToPrint.Items)
            {
                text = string.Empty;

                // SubItems starts with the item's own text, so the values line up under the
                // headers.
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    text = text + subItem.Text + "\t";
                }

                sw.WriteLine(text);
            }

            sw.Close();
        }

        private void ExportMeasurementDataToCSV(string exportToFile)
        {
            StreamWriter sw = new StreamWriter(exportToFile, false);

            sw.AutoFlush = true;              

            // collect headers
            string text = string.Empty;

            foreach (ColumnHeader header in ListViewToPrint.Columns)
            {
                text = text + CsvField(header.Text) + ",";
            }

            // The trailing comma is removed. With no columns, the text is empty and Remove throws.
            sw.WriteLine(text.Remove(text.Length - 1, 1));

            foreach (ListViewItem item in ListViewToPrint.Items)
            {
                text = string.Empty;

                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                {
                    text = text + CsvField(subItem.Text) + ",";
                }

                // Each item has at least its own text as a subitem, so the line is never empty
                // here.
                sw.WriteLine(text.Remove(text.Length-1, 1));
            }

            sw.Close();
        }

        private void ExportCalibrationDataToExcel(string exportToFile)
        {
            StreamWriter sw = new StreamWriter(exportToFile, false);

            sw.AutoFlush = true;

            // The Excel-format calibration file starts with the same header block as the
            // measurement file, followed by one tab-separated key and value per line.
            WriteHeader(sw, ExportFormat.Excel);

            if (CalibrationDetails != null)
            {
                foreach (KeyValuePair<string, string> item in CalibrationDetails.GetDataValues())
                {
                    sw.WriteLine(item.Key + "\t" + item.Value);
                }
            }

            sw.Close();
        }

        private void ExportCalibrationDataToCSV(string exportToFile)
        {
            StreamWriter sw = new StreamWriter(exportToFile, false);

            sw.AutoFlush = true;
            sw.WriteLine("Parameter, Value");

            if (CalibrationDetails != null)
            {
                foreach (KeyValuePair<string, string> item in CalibrationDetails.GetDataValues())
                {
                    // Both fields are quoted when needed, so a comma inside a value does not add a
                    // column.
                    sw.WriteLine(CsvField(item.Key) + "," + CsvField(item.Value));
                }
            }            

            sw.Close();
        }

        /// <summary>
        /// A CSV field: text with a comma, a quote or a line break is quoted, its quotes doubled,
        /// so it stays one column.
        /// </summary>
        private static string CsvField(string text)
        {
            // Null or empty text is returned unchanged. For example, a"b,c becomes "a""b,c" in
            // quotes.
            if (string.IsNullOrEmpty(text) || text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Writes the file header
        /// </summary>
        /// <param name="writer">A StreamWriter object to use for writing to a file</param>
        private void WriteHeader(StreamWriter writer, ExportFormat exportFormat)
        {
            // The header block is written only when DeviceDetails is set. It consists of the
            // title, a blank line, tab-separated label and value lines, and a closing blank line.
            // Only the Excel-format exports call this method.
            if(DeviceDetails != null)
            {
                writer.WriteLine(Title);
                writer.WriteLine(string.Empty);
                writer.WriteLine("User Name\t" + GlobalData.CurrentUser.UserName);
                writer.WriteLine("Meter Model\t" + DeviceDetails.MeterModel);
                writer.WriteLine("Serial No\t" + DeviceDetails.SerialNo);
                writer.WriteLine("Software Revision\t" + DeviceDetails.SoftwareRevision);                              
                writer.WriteLine("Comments\t" + UserComments);

                writer.WriteLine(string.Empty);                
            }                           
        }
    }
    #endregion
}
