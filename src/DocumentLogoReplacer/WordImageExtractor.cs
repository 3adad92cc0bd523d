/*
 * Pulls the images out of a Word document's headers, footers and body and saves each one as a
 * temporary file, by driving a shared Word application through late-bound COM calls. ExtractImages
 * walks every section's headers and footers and then the main document, selects each inline or
 * floating shape and copies it to the clipboard. For each copy it starts a separate STA thread
 * running SaveInlineShape or SaveShapeToFile, which reads the clipboard, writes a GUID-named .Bmp
 * file under DialogHelper.TempFolder and records a FromToWordImage saying where the image came
 * from. Every copy is followed by a Join before the next shape is copied, so a shape's clipboard
 * content is read before the following copy replaces it. Results build up in ExtractedFilepaths
 * and ExtractedFromToWordImages, and failures build up as text in err.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Threading;
using Launcher;

namespace DocumentLogoReplacer
{
    public class WordImageExtractor
    {
        /// <summary>
        /// Every temp image path written by the save methods, in the order the files were made;
        /// ExtractImages never clears it, so repeated calls on one instance append to it.
        /// </summary>
        public List<String> ExtractedFilepaths = new List<string>();
        /// <summary>
        /// One entry per saved image, giving its temp file and where it sits in the Word document
        /// (shape type, section, header or footer index, shape index). Like ExtractedFilepaths it
        /// grows across calls.
        /// </summary>
        public List<FromToWordImage> ExtractedFromToWordImages = new List<FromToWordImage>();

        /// <summary>
        /// Error text for the last ExtractImages call; reset at the start of each call and appended
        /// to both by the traversal and by the save threads.
        /// </summary>
        public String err = "";
        object mh = Missing.Value;
        object mt = (object)true;
        object mf = (object)false;

        /// <summary>
        /// The open application's Documents collection, fetched again on every ExtractImages call.
        /// </summary>
        object wordDocs = null;
        /// <summary>
        /// The document opened by the last ExtractImages call; it still refers to that document
        /// after the call returns.
        /// </summary>
        object oDoc = null;
        object oHeaderShape = null;
        /// <summary>
        /// Holds the Headers collection of the current section and is then reused for its Footers
        /// collection.
        /// </summary>
        object oCurHeaderTypeValue = null;
        object oInlineShapeCount = null;
        object WordSection = null;
        object oHeaderRange = null;
        object oShapeCount = null;

        public WordImageExtractor()
        {

        }

        /// <summary>
        /// Opens filepath in Word and saves every image it finds, in this order: for each section
        /// its headers (inline shapes, then floating shapes) and its footers (the same), then the
        /// body's floating shapes, then the body's inline shapes. Word collections are 1-based, so
        /// every loop runs from 1 to Count. Returns true when the walk finishes. Failures inside a
        /// save thread do not stop the walk; they show up only in err. Any exception in the walk
        /// itself ends the call with false, and images saved up to that point stay in the lists.
        /// </summary>
        public bool ExtractImages(String filepath)
        {
            err = "";
            Image img = null;
            object clp = null;
            object shnr = null;
            int cshnr = -1;
            object TKCou = null;
            object oShapes = null;
            object oRange = null;
            object oHeaderFooter = null;

            try
            {
                // Must run before WordApplication is used, because every COM call below goes
                // through that shared instance.
                ProcessingState.EnsureWordApplication();
                wordDocs = ProcessingState.WordApplication.GetType().InvokeMember("Documents", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);

                // Opens the document with only a file name argument, so every other Open option
                // keeps Word's default.
                oDoc = wordDocs.GetType().InvokeMember("Open", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, wordDocs, new object[] { filepath });
                // Waits 200 ms after Open before the document's sections are queried.
                System.Threading.Thread.Sleep(200);

                WordSection = oDoc.GetType().InvokeMember("Sections", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDoc, null);
                object WSecCou = WordSection.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, WordSection, null);
                int iWSec = (int)WSecCou;

                for (int iSec = 1; iSec <= iWSec; iSec++)
                {
                    // Passing the index as an argument to the Sections property returns that one
                    // section instead of the whole collection.
                    object WSecX = oDoc.GetType().InvokeMember("Sections", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDoc, new object[] { iSec });
                    oHeaderRange = WSecX.GetType().InvokeMember("Headers", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, WSecX, null);

                    // Word keeps three headers per section, so for a section with no headers of
                    // its own this inner loop still runs three times.
                    object oCount = oHeaderRange.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHeaderRange, null);
                    int iTKCou = (int)oCount;
                    for (int iTK = 1; iTK <= iTKCou; iTK++)
                    {
                        // Header iTK of this section. Its Range is used for the inline shapes, and
                        // the header object itself for the floating shapes.
                        oHeaderFooter = WSecX.GetType().InvokeMember("Headers", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, WSecX, new object[] { iTK });
                        oRange = oHeaderFooter.GetType().InvokeMember("Range", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHeaderFooter, null);
                        oShapes = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, null);
                        TKCou = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                        cshnr = (int)TKCou;
                        for (int j = 1; j <= cshnr; j++)
                        {
                            // Fetches shape j again through the range on each pass instead of
                            // indexing the collection read above; both describe the same
                            // InlineShapes of this header.
                            shnr = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, new object[] { j });
                            // Selecting the shape and then copying Word's Selection is what places
                            // the image on the clipboard. This has to happen before the thread
                            // starts, since SaveInlineShape only reads whatever the clipboard
                            // holds.
                            shnr.GetType().InvokeMember("Select", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, shnr, null);
                            clp = ProcessingState.WordApplication.GetType().InvokeMember("Selection", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);
                            clp.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, clp, null);

                            // Section, header and shape numbers record where the image lives, so a
                            // later step can find the same shape again from these indexes.
                            FromToWordImage owim = new FromToWordImage();
                            owim.ShapeNr = j;
                            owim.WordFilepath = filepath;
                            owim.FromToWordImageType = FromToWordImage.FromToWordImageTypeEnum.HeaderInlineShape;
                            owim.SectionNr = iSec;
                            owim.HeaderFooterNr = iTK;

                            // The clipboard reader runs on its own STA thread because WPF
                            // clipboard access needs a single-threaded apartment. Join blocks
                            // until that read finishes, so the next Copy cannot overwrite the
                            // clipboard while it is still being read.
                            Thread staThread = new Thread(SaveInlineShape);
                            staThread.SetApartmentState(ApartmentState.STA);
                            staThread.Start(owim);
                            staThread.Join();
                        }

                        // Floating shapes are read from the header object, not from its Range. The
                        // collection returned here is the same one for every header and footer,
                        // which is why the anchor check below is needed.
                        oShapes = oHeaderFooter.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHeaderFooter, null);
                        TKCou = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                        cshnr = (int)TKCou;
                        for (int j = 1; j <= cshnr; j++)
                        {
                            shnr = oHeaderFooter.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHeaderFooter, new object[] { j });
                            // Shapes spans all headers and footers: a shape is taken once, from the first section's header or footer that holds its anchor.
                            object oAnchor = shnr.GetType().InvokeMember("Anchor", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, shnr, null);
                            // Example: section 1 has three headers, so each shape in the shared
                            // collection is tested three times and copied only on the pass whose
                            // header range has the same story type as the shape's anchor. From
                            // section 2 onward every shape is skipped, because section 1 has
                            // already covered them all.
                            if (iSec > 1 || !Equals(oAnchor.GetType().InvokeMember("StoryType", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oAnchor, null), oRange.GetType().InvokeMember("StoryType", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, null))) continue;
                            shnr.GetType().InvokeMember("Select", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, shnr, new object[] { true });
                            clp = ProcessingState.WordApplication.GetType().InvokeMember("Selection", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);
                            clp.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, clp, null);

                            FromToWordImage owim = new FromToWordImage();
                            owim.ShapeNr = j;
                            owim.WordFilepath = filepath;
                            owim.FromToWordImageType = FromToWordImage.FromToWordImageTypeEnum.HeaderShape;
                            owim.SectionNr = iSec;
                            owim.HeaderFooterNr = iTK;

                            Thread staThread = new Thread(SaveInlineShape);
                            staThread.SetApartmentState(ApartmentState.STA);
                            staThread.Start(owim);
                            staThread.Join();
                        }
                    }

                    // Footers are handled exactly like headers, with oHeaderRange now holding this
                    // section's Footers collection.
                    oHeaderRange = WSecX.GetType().InvokeMember("Footers", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, WSecX, null);

                    oCount = oHeaderRange.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHeaderRange, null);
                    iTKCou = (int)oCount;
                    for (int iTK = 1; iTK <= iTKCou; iTK++)
                    {
                        // Footer iTK of this section. Its Range supplies the inline shapes and its
                        // own Shapes property the floating shapes.
                        oHeaderFooter = WSecX.GetType().InvokeMember("Footers", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, WSecX, new object[] { iTK });
                        oRange = oHeaderFooter.GetType().InvokeMember("Range", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHeaderFooter, null);
                        oShapes = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, null);
                        TKCou = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                        cshnr = (int)TKCou;
                        for (int j = 1; j <= cshnr; j++)
                        {
                            shnr = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, new object[] { j });
                            shnr.GetType().InvokeMember("Select", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, shnr, null);
                            clp = ProcessingState.WordApplication.GetType().InvokeMember("Selection", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);
                            clp.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, clp, null);

                            FromToWordImage owim = new FromToWordImage();
                            owim.ShapeNr = j;
                            owim.WordFilepath = filepath;
                            owim.FromToWordImageType = FromToWordImage.FromToWordImageTypeEnum.FooterInlineShape;
                            owim.SectionNr = iSec;
                            owim.HeaderFooterNr = iTK;

                            Thread staThread = new Thread(SaveInlineShape);
                            staThread.SetApartmentState(ApartmentState.STA);
                            staThread.Start(owim);
                            staThread.Join();
                        }

                        oShapes = oHeaderFooter.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHeaderFooter, null);
                        TKCou = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                        cshnr = (int)TKCou;
                        for (int j = 1; j <= cshnr; j++)
                        {
                            // This collection also lists shapes anchored in headers, but their
                            // anchor's story type never matches a footer range, so the check below
                            // skips them here.
                            shnr = oHeaderFooter.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHeaderFooter, new object[] { j });
                            // Shapes spans all headers and footers: a shape is taken once, from the first section's header or footer that holds its anchor.
                            object oAnchor = shnr.GetType().InvokeMember("Anchor", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, shnr, null);
                            // Footers follow the same rule as headers: only section 1 contributes
                            // floating shapes, and each one only on the footer pass whose range
                            // story type matches its anchor.
                            if (iSec > 1 || !Equals(oAnchor.GetType().InvokeMember("StoryType", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oAnchor, null), oRange.GetType().InvokeMember("StoryType", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, null))) continue;
                            shnr.GetType().InvokeMember("Select", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, shnr, null);
                            clp = ProcessingState.WordApplication.GetType().InvokeMember("Selection", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);
                            clp.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, clp, null);

                            FromToWordImage owim = new FromToWordImage();
                            owim.ShapeNr = j;
                            owim.WordFilepath = filepath;
                            owim.FromToWordImageType = FromToWordImage.FromToWordImageTypeEnum.FooterShape;
                            owim.SectionNr = iSec;
                            owim.HeaderFooterNr = iTK;

                            Thread staThread = new Thread(SaveInlineShape);
                            staThread.SetApartmentState(ApartmentState.STA);
                            staThread.Start(owim);
                            staThread.Join();
                        }
                    }
                }

                // The Range of the whole document covers only the main text, so its InlineShapes
                // below are the body's inline images and do not include those in headers or
                // footers.
                object oContent = oDoc.GetType().InvokeMember("Range", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDoc, null);
                oShapes = oDoc.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDoc, null);
                TKCou = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                cshnr = (int)TKCou;
                for (int j = 1; j <= cshnr; j++)
                {
                    // Each body floating shape is selected and copied here. SaveShapeToFile then
                    // selects and copies it again on its own thread, and the clipboard read there
                    // sees that second copy.
                    shnr = oDoc.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDoc, new object[] { j });
                    shnr.GetType().InvokeMember("Select", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, shnr, null);
                    clp = ProcessingState.WordApplication.GetType().InvokeMember("Selection", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);
                    clp.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, clp, null);

                    FromToWordImage owim = new FromToWordImage();
                    owim.ShapeNr = j;
                    owim.WordFilepath = filepath;
                    // Only DocumentShape entries carry the application, document and shape
                    // objects, because SaveShapeToFile uses ShapeObject to select the shape
                    // itself. No section or header numbers are set for these entries.
                    owim.WordApplication = ProcessingState.WordApplication;
                    owim.DocObject = oDoc;
                    owim.ShapeObject = shnr;
                    owim.FromToWordImageType = FromToWordImage.FromToWordImageTypeEnum.DocumentShape;

                    Thread staThread = new Thread(SaveShapeToFile);
                    staThread.SetApartmentState(ApartmentState.STA);
                    staThread.Start(owim);
                    staThread.Join();
                }

                // Body inline shapes are taken last, from the whole-document range fetched before
                // the floating-shape loop.
                oShapes = oContent.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oContent, null);
                TKCou = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                cshnr = (int)TKCou;
                for (int j = 1; j <= cshnr; j++)
                {
                    shnr = oContent.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oContent, new object[] { j });
                    shnr.GetType().InvokeMember("Select", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, shnr, null);
                    clp = ProcessingState.WordApplication.GetType().InvokeMember("Selection", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);
                    clp.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, clp, null);

                    FromToWordImage owim = new FromToWordImage();
                    owim.ShapeNr = j;
                    owim.WordFilepath = filepath;
                    owim.FromToWordImageType = FromToWordImage.FromToWordImageTypeEnum.DocumentInlineShape;

                    // Same STA start-and-join pattern as for header and footer images, so each
                    // clipboard read finishes before the next shape is copied.
                    Thread staThread = new Thread(SaveInlineShape);
                    staThread.SetApartmentState(ApartmentState.STA);
                    staThread.Start(owim);
                    staThread.Join();
                }

                return true;
            }
            catch (Exception ex)
            {
                // err was cleared at the start of this call, so it now holds any save-thread
                // messages from this call followed by the label, the file path and the exception
                // message, joined with '='.
                err = err + ErrorFormatter.Format("Word Image Extractor") + "=" + filepath + "=" + ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Turns a WPF BitmapSource into a GDI+ Bitmap of the same pixel size by copying the raw
        /// pixels straight into a locked 32-bit premultiplied ARGB buffer. Int32Rect.Empty asks
        /// CopyPixels for the whole source, and the buffer size it is given is Height × Stride of
        /// the locked data. The pixels are copied as they are, with no format conversion. The
        /// caller owns the returned bitmap and must dispose it.
        /// </summary>
        private Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            Bitmap bitmap = new Bitmap(bitmapsource.PixelWidth, bitmapsource.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new Rectangle(System.Drawing.Point.Empty, bitmap.Size),
            System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            bitmapsource.CopyPixels(System.Windows.Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
            bitmap.UnlockBits(data);
            return bitmap;
        }




        /// <summary>
        /// Thread body for every clipboard copy except body floating shapes. It takes the
        /// FromToWordImage passed to Thread.Start and reads the clipboard as it stands. Only the
        /// Bitmap format is handled: if the clipboard is empty or holds no bitmap, nothing is
        /// saved, nothing is recorded and no error is written.
        /// </summary>
        protected void SaveInlineShape(Object owim)
        {
            try
            {
                if (System.Windows.Clipboard.GetDataObject() != null)
                {
                    {
                        System.Windows.IDataObject data = System.Windows.Clipboard.GetDataObject();

                        if (data.GetDataPresent(System.Windows.DataFormats.Bitmap))
                        {
                            // GetData with autoconvert set lets the clipboard supply the Bitmap
                            // format from data stored in another format, and the result is cast to
                            // InteropBitmap.
                            InteropBitmap interopBitmap = (
                            InteropBitmap)data.GetData(System.Windows.DataFormats.Bitmap, true);
                            Bitmap bm = BitmapFromSource(interopBitmap);
                            // A new GUID makes each file name unique within the temp folder.
                            String filepath1 = System.IO.Path.Combine(DialogHelper.TempFolder, Guid.NewGuid().ToString() + ".Bmp");
                            // The path is listed before the save, so it stays in
                            // ExtractedFilepaths even if Save throws.
                            ExtractedFilepaths.Add(filepath1);
                            // Save without a format argument picks its encoder from the bitmap's
                            // own raw format, not from the .Bmp extension in the name.
                            bm.Save(filepath1);
                            bm.Dispose();

                            // The entry is recorded only after its file has been written, with
                            // ImageFilepath linking it to that file.
                            FromToWordImage owim2 = owim as FromToWordImage;
                            owim2.ImageFilepath = filepath1;
                            ExtractedFromToWordImages.Add(owim2);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Any exception only adds a labelled message to err, with no file path, and ends
                // the thread without recording an entry, so ExtractImages goes on to the next
                // shape.
                err = err + "SafeInlineShape" + "=" + ex.Message + "=" + "";
            }
        }


        /// <summary>
        /// Thread body for body floating shapes. It selects and copies the shape itself through the
        /// COM objects stored in the FromToWordImage and then takes the first clipboard format it
        /// finds, in this order: Bitmap, Dib, "WaveAudio", "image/x-wmf", "image/x-emf", "PNG". The
        /// Bitmap branch works like SaveInlineShape. The stream branches copy the clipboard stream
        /// into memory, decode it with Image.FromStream and save it with an explicit BMP encoder.
        /// </summary>
        protected void SaveShapeToFile(Object owim)
        {
            try
            {

                FromToWordImage fwim = owim as FromToWordImage;
                // Uses the shape object stored in the FromToWordImage, so this method depends on
                // ExtractImages having filled in ShapeObject.
                Object oSelection = fwim.ShapeObject.GetType().InvokeMember("Select", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, fwim.ShapeObject, null);
                Object oSelectionCopyObject = ProcessingState.WordApplication.GetType().InvokeMember("Selection", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);
                oSelectionCopyObject.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oSelectionCopyObject, null);

                System.Windows.IDataObject data = Clipboard.GetDataObject();
                if (data != null)
                {

                    if (data.GetDataPresent(DataFormats.Bitmap))
                    {
                        
                        // Unlike SaveInlineShape, this casts to the general BitmapSource, so any
                        // bitmap source the clipboard returns is accepted.
                        BitmapSource docimg = (BitmapSource)data.GetData(DataFormats.Bitmap, true);
                        Bitmap bm = BitmapFromSource(docimg);
                        String filepath1 = Path.Combine(DialogHelper.TempFolder, Guid.NewGuid().ToString() + ".Bmp");
                        ExtractedFilepaths.Add(filepath1);
                        bm.Save(filepath1);
                        bm.Dispose();
                        FromToWordImage owim2 = owim as FromToWordImage;
                        owim2.ImageFilepath = filepath1;
                        ExtractedFromToWordImages.Add(owim2);
                    }
                    else if (data.GetDataPresent(DataFormats.Dib))
                    {
                        // The clipboard stream's Length is read once and then used as a countdown
                        // of the bytes still expected.
                        System.IO.Stream stream = (System.IO.Stream)data.GetData(DataFormats.Dib);
                        long Length = stream.Length;


                        // The StreamReader is never used for reading; closing it also closes the
                        // underlying clipboard stream.
                        using (StreamReader reader = new StreamReader(stream))
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            while (true)
                            {
                                // Each pass asks for at most 1024 bytes and takes 1024 off the
                                // countdown. For a 2500-byte stream the passes read 1024 (1476
                                // left), 1024 (452 left) and then 452 (countdown -572), and the
                                // loop stops with all 2500 bytes copied.
                                byte[] buffer = new byte[Math.Min(Length, 1024)];
                                Length -= 1024;
                                int read = stream.Read(buffer, 0, buffer.Length);
                                if (read > 0)
                                {
                                    memoryStream.Write(buffer, 0, read);
                                }
                                // The loop also ends early when Read returns 0, so a stream
                                // shorter than its reported Length leaves only the bytes actually
                                // read.
                                if (read <= 0 || Length <= 0)
                                {
                                    reader.Close();
                                    break;
                                }
                            }

                            // The bytes are copied into a fresh MemoryStream because
                            // Image.FromStream needs a seekable stream that stays open for as long
                            // as the image is in use, and the using block keeps it open until
                            // after the save.
                            byte[] result = memoryStream.ToArray();
                            using (MemoryStream memoryStreamresult = new MemoryStream(result))
                            {
                                using (Image img = Image.FromStream(memoryStreamresult))
                                {
                                    String filepath1 = Path.Combine(DialogHelper.TempFolder, Guid.NewGuid().ToString() + ".Bmp");
                                    ExtractedFilepaths.Add(filepath1);
                                    // Unlike the Bitmap branches, this save passes
                                    // ImageFormat.Bmp, so the file content matches its .Bmp name
                                    // whatever format was decoded.
                                    img.Save(filepath1, System.Drawing.Imaging.ImageFormat.Bmp);
                                    FromToWordImage owim2 = owim as FromToWordImage;
                                    owim2.ImageFilepath = filepath1;
                                    ExtractedFromToWordImages.Add(owim2);
                                }
                            }


                        }
                    }
                    else if (data.GetDataPresent("WaveAudio"))
                    {
                        // This branch uses the same chunked copy, decode and BMP save as the Dib
                        // branch, applied to the "WaveAudio" clipboard format.
                        System.IO.Stream stream = (System.IO.Stream)data.GetData("WaveAudio");

                        long Length = stream.Length;


                        using (StreamReader reader = new StreamReader(stream))
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            while (true)
                            {
                                byte[] buffer = new byte[Math.Min(Length, 1024)];
                                Length -= 1024;
                                int read = stream.Read(buffer, 0, buffer.Length);
                                if (read > 0)
                                {
                                    memoryStream.Write(buffer, 0, read);
                                }
                                if (read <= 0 || Length <= 0)
                                {
                                    reader.Close();
                                    break;
                                }
                            }

                            byte[] result = memoryStream.ToArray();
                            using (MemoryStream memoryStreamresult = new MemoryStream(result))
                            {
                                using (Image img = Image.FromStream(memoryStreamresult))
                                {
                                    String filepath1 = Path.Combine(DialogHelper.TempFolder, Guid.NewGuid().ToString() + ".Bmp");
                                    ExtractedFilepaths.Add(filepath1);
                                    img.Save(filepath1, System.Drawing.Imaging.ImageFormat.Bmp);
                                    FromToWordImage owim2 = owim as FromToWordImage;
                                    owim2.ImageFilepath = filepath1;
                                    ExtractedFromToWordImages.Add(owim2);
                                }
                            }


                        }
                    }
                    else if (data.GetDataPresent("image/x-wmf"))
                    {
                        // WMF data from the clipboard is buffered, decoded by Image.FromStream and
                        // written out with the BMP encoder, so the metafile is saved as a raster
                        // image.
                        System.IO.Stream stream = (System.IO.Stream)data.GetData("image/x-wmf");

                        long Length = stream.Length;


                        using (StreamReader reader = new StreamReader(stream))
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            while (true)
                            {
                                byte[] buffer = new byte[Math.Min(Length, 1024)];
                                Length -= 1024;
                                int read = stream.Read(buffer, 0, buffer.Length);
                                if (read > 0)
                                {
                                    memoryStream.Write(buffer, 0, read);
                                }
                                if (read <= 0 || Length <= 0)
                                {
                                    reader.Close();
                                    break;
                                }
                            }

                            byte[] result = memoryStream.ToArray();
                            using (MemoryStream memoryStreamresult = new MemoryStream(result))
                            {
                                using (Image img = Image.FromStream(memoryStreamresult))
                                {
                                    String filepath1 = Path.Combine(DialogHelper.TempFolder, Guid.NewGuid().ToString() + ".Bmp");
                                    ExtractedFilepaths.Add(filepath1);
                                    img.Save(filepath1, System.Drawing.Imaging.ImageFormat.Bmp);
                                    FromToWordImage owim2 = owim as FromToWordImage;
                                    owim2.ImageFilepath = filepath1;
                                    ExtractedFromToWordImages.Add(owim2);
                                }
                            }
                        }
                    }
                    else if (data.GetDataPresent("image/x-emf"))
                    {
                        // EMF data goes through the same buffer, decode and BMP save path as the
                        // WMF branch.
                        System.IO.Stream stream = (System.IO.Stream)data.GetData("image/x-emf");

                        long Length = stream.Length;


                        using (StreamReader reader = new StreamReader(stream))
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            while (true)
                            {
                                byte[] buffer = new byte[Math.Min(Length, 1024)];
                                Length -= 1024;
                                int read = stream.Read(buffer, 0, buffer.Length);
                                if (read > 0)
                                {
                                    memoryStream.Write(buffer, 0, read);
                                }
                                if (read <= 0 || Length <= 0)
                                {
                                    reader.Close();
                                    break;
                                }
                            }

                            byte[] result = memoryStream.ToArray();
                            using (MemoryStream memoryStreamresult = new MemoryStream(result))
                            {
                                using (Image img = Image.FromStream(memoryStreamresult))
                                {
                                    String filepath1 = Path.Combine(DialogHelper.TempFolder, Guid.NewGuid().ToString() + ".Bmp");
                                    ExtractedFilepaths.Add(filepath1);
                                    img.Save(filepath1, System.Drawing.Imaging.ImageFormat.Bmp);
                                    FromToWordImage owim2 = owim as FromToWordImage;
                                    owim2.ImageFilepath = filepath1;
                                    ExtractedFromToWordImages.Add(owim2);
                                }
                            }
                        }
                    }
                    else if (data.GetDataPresent("PNG"))
                    {
                        System.IO.Stream stream = (System.IO.Stream)data.GetData("PNG");

                        long Length = stream.Length;
                        byte[] result = null;
                        
                        using (StreamReader reader = new StreamReader(stream))
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            while (true)
                            {
                                byte[] buffer = new byte[Math.Min(Length, 1024)];
                                Length -= 1024;
                                int read = stream.Read(buffer, 0, buffer.Length);
                                if (read > 0)
                                {
                                    memoryStream.Write(buffer, 0, read);
                                }
                                if (read <= 0 || Length <= 0)
                                {
                                    result = memoryStream.ToArray();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from any branch, including a failed decode by Image.FromStream, are
                // appended to err under their own label. No entry is recorded for the shape, and
                // ExtractImages continues with the next one after Join returns.
                err = err + "Save Shape" + "=" + ex.Message + "=" + "";
            }
            }

        }
}
