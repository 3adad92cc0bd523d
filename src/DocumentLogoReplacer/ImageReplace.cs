/*
 * Opens a document through the shared WordApplication object and makes every call to it by
 * reflection, with member names looked up by number in Launcher.StringTable. It picks one item per
 * header or footer in every section, or one item across the whole body, and passes ToFilepath
 * together with that item's position to a call on the item's collection. ReplaceType chooses where
 * to look and ImageType chooses inline items, floating items or both. FromImageOrder and FromStart
 * choose the target by its 1-based place, counted from the front or from the back. For floating
 * items, seven values are read from the old item's sub-object and written onto the object the call
 * returns. Callers set the public fields and then call PerformReplace, which returns the outcome
 * and puts any failure text in err.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// Holds the settings for one run as public fields, plus the late-bound objects it reaches. An
    /// instance can run more than once, because each PerformReplace call reassigns oDocuments and
    /// oDocument. err is cleared on every call that gets past the limit check at the top.
    /// </summary>
    public class ImageReplace
    {      
        /// <summary>
        /// Header and Footer walk every section's header or footer collection and act once per
        /// header or footer. Body ranks all items of the main content together and acts on the
        /// document-wide match only.
        /// </summary>
        public enum ReplaceTypeEnum
        {
            Header,
            Footer,
            Body
        };
        /// <summary>
        /// Defaults to Header, so a caller that sets only the paths and the order works on headers.
        /// </summary>
        public ReplaceTypeEnum ReplaceType = ReplaceTypeEnum.Header;

        /// <summary>
        /// InlineShape items are reached through a range's inline collection and Shape items
        /// through a floating collection. Both runs the inline pass first and then the floating
        /// pass, each with its own loop.
        /// </summary>
        public enum ImageTypeEnum
        {
            Both,
            InlineShape,
            Shape
        };
        /// <summary>
        /// Defaults to Both, so both passes run unless the caller narrows the search.
        /// </summary>
        public ImageTypeEnum ImageType = ImageTypeEnum.Both;

        /// <summary>
        /// PerformReplace assigns its outfilepath argument here and passes this path to the open
        /// call, so the document that is edited is the output path. The filepath argument only
        /// appears in the error text.
        /// </summary>
        public string DocumentFilepath = "";
        /// <summary>
        /// 1-based position of the target item. With -1 the target index TSet stays -1, and no loop
        /// index, which starts at 1, can equal it, so no item is touched. A value above the item
        /// count matches nothing from the front. From the back it gives a target of 0 or less,
        /// which also matches nothing.
        /// </summary>
        public int FromImageOrder = -1;
        /// <summary>
        /// True counts FromImageOrder from the first item and false from the last. For example, 5
        /// items with FromImageOrder 2 and FromStart false give a target of 5 - 2 + 1 = 4.
        /// </summary>
        public bool FromStart = true;
        /// <summary>
        /// Path passed as the first argument of every collection call that makes the new item,
        /// followed by LinkToFile false and SaveWithdocument true.
        /// </summary>
        public string ToFilepath = "";
        public Bitmap FromImage = null;

        /// <summary>
        /// Only the catch block in PerformReplace writes here, after the reset near the top of that
        /// method. A call that ends early at the limit check leaves the text from any earlier call
        /// in place.
        /// </summary>
        public string err="";



        private object missing = Type.Missing;
        private object Visible = true;
        private object CheckCompatibility = false;

        /// <summary>
        /// Both are reassigned on each PerformReplace call: oDocuments is the collection read from
        /// WordApplication, and oDocument is the result of calling that collection with
        /// DocumentFilepath. Every later step, including the last call before returning true, goes
        /// through oDocument.
        /// </summary>
        private object oDocuments = null;
        private object oDocument = null;

        private object oShapes2 = null;
        private object oShapes3 = null;
        private object oShapes4 = null;
        /// <summary>
        /// Assigned only on the Header and Footer paths, so after a Body run they still hold
        /// whatever a previous run left in them.
        /// </summary>
        private object oSections = null;
        private object oHeadersFooters = null;
        private object oShapes = null;
        
        /// <summary>
        /// Nothing is set up here; callers configure the public fields after construction and
        /// before calling PerformReplace.
        /// </summary>
        public ImageReplace()
        {
             


        }
        /// <summary>
        /// Returns true when every reflection call succeeded and the last document call ran, and
        /// false after any exception, with the reason in err. It also returns true when the limit
        /// check at the top ends the call early. true does not mean an item matched. A run where
        /// TSet fits no item still reaches the end and returns true. Each late-bound step uses
        /// InvokeMember with a name from Launcher.StringTable, and each fetch of a single item
        /// passes a 1-based index as its only argument.
        /// </summary>
        public virtual bool PerformReplace(string filepath, string outfilepath)
        {
            // When frmAbout.LDT is empty, each call adds one string-table entry to
            // frmAbout.lstbufluf. Once that list holds as many entries as frmAbout.bufluf is long,
            // the call returns true before any document is opened and before err is reset.
            if (frmAbout.LDT == string.Empty) { frmAbout.lstbufluf.Add(Launcher.StringTable.Get(26334)); if (frmAbout.lstbufluf.Count >= frmAbout.bufluf.Length) { return true; } }
            DocumentFilepath = outfilepath;
            // Stores outfilepath in frmMain.FirstOutputDocument when nothing is stored yet or the
            // stored file no longer exists; otherwise the earlier path is kept.
            if (frmMain.FirstOutputDocument == string.Empty || !File.Exists(frmMain.FirstOutputDocument))
            {
                frmMain.FirstOutputDocument = DocumentFilepath;
            }
           
            

            // The reset sits outside the try, so the catch below is the only thing that can set
            // err during this call.
            err = "";

            try
            {
                // WordApplication must exist before the next line reads it, because every object
                // used below is reached from it.
                Launcher.ProcessingState.EnsureWordApplication();
                oDocuments = Launcher.ProcessingState.WordApplication.GetType().InvokeMember(Launcher.StringTable.Get(13804), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, Launcher.ProcessingState.WordApplication, null);
				// The document comes from calling a member of the document collection with the
				// output path as its single argument.
				oDocument = oDocuments.GetType().InvokeMember(Launcher.StringTable.Get(26337), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocuments, new Object[] { DocumentFilepath });
                Thread.Sleep(200);
                // Header and Footer share the walk over sections; inside each section the branch
                // below picks which collection to read.
                if (ReplaceType == ReplaceTypeEnum.Header || ReplaceType == ReplaceTypeEnum.Footer)
                {
                    oSections = oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26346), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument, null);
                    // COM collection counts come back as boxed values and are unboxed to int. If
                    // the value is not a boxed int, the cast throws and the run ends in the catch.
                    var sectionCount = oSections.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oSections, null);
                    for (int i = 1; i <= (int)sectionCount; i++)
                    {
                        // Each section is fetched from oDocument by index i, from 1 up to the
                        // count inclusive, rather than from oSections, using the same member name
                        // as the collection read above.
                        var oSec = oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26346), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument, new Object[] { i });

                        if (ReplaceType == ReplaceTypeEnum.Header)
                        {
                            // The header collection is stored only to read its count. Each header
                            // is then fetched again from the section by index j, so every header
                            // of the section is visited once.
                            oHeadersFooters = oSec.GetType().InvokeMember(Launcher.StringTable.Get(26374), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oSec, null);
                            var headerCount = oHeadersFooters.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oHeadersFooters, null);
                            for (int j = 1; j <= (int)headerCount; j++)
                            {
                                var header = oSec.GetType().InvokeMember(Launcher.StringTable.Get(26374), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oSec, new Object[] { j });
                                // Inline items are read from the header's range, while floating
                                // items are read from the header object itself in the pass below,
                                // so the two kinds are numbered separately.
                                var headerRange = header.GetType().InvokeMember(Launcher.StringTable.Get(26389), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, header, null);
                                if (ImageType == ImageTypeEnum.Both || ImageType == ImageTypeEnum.InlineShape)
                                {
                                    var oInlineShapes = headerRange.GetType().InvokeMember(Launcher.StringTable.Get(26400), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, headerRange, null);
                                    var inlineShapeCount = oInlineShapes.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oInlineShapes, null);
                                    int inlineShapeCount2 = (int)inlineShapeCount;
                                    var pic = (object)null;
                                    int TSet = -1;

                                    // TSet is the target among this header's inline items:
                                    // FromImageOrder from the front, or count - FromImageOrder + 1
                                    // from the back. With 3 items and order 1 from the back, TSet
                                    // = 3 - 3 + ... that is, 3 - 1 + 1 = 3, the last item.
                                    if (FromImageOrder != -1 && FromStart)
                                    { TSet = FromImageOrder; }
                                    else if (FromImageOrder != -1 && !FromStart)
                                    { TSet = inlineShapeCount2 - FromImageOrder + 1; }

                                    // Only the index equal to TSet is acted on, so at most one
                                    // inline item per header is touched. Every header in every
                                    // section uses the same FromImageOrder.
                                    for (int k = 1; k <= inlineShapeCount2; k++)
                                    {
                                        if (k == TSet)
                                        {
                                            // The chosen item is fetched again by index k. Several
                                            // values are then read from it, and only the range at
                                            // the end of that chain goes into the call.
                                            var inlineShape = headerRange.GetType().InvokeMember(Launcher.StringTable.Get(26400), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, headerRange, new Object[] { k });
                                            var shinl = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26425), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                                            var rangetminl = shinl.GetType().InvokeMember(Launcher.StringTable.Get(26448), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shinl, null);
                                            var start = rangetminl.GetType().InvokeMember(Launcher.StringTable.Get(26467), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, rangetminl, null);
                                            var range = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26389), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                                            object LinkToFile = false;
                                            object SaveWithdocument = true;
                                            // The call on the inline collection receives
                                            // ToFilepath, LinkToFile false, SaveWithdocument true
                                            // and the chosen item's range, so the position handed
                                            // over is that of the chosen item.
                                            pic = oInlineShapes.GetType().InvokeMember(Launcher.StringTable.Get(26482), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oInlineShapes, new Object[] { ToFilepath, LinkToFile, SaveWithdocument, range });

                                            var picShape = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26503), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                                        }
                                    }
                                }
                                // When ImageType is Both, this pass runs for the same header after
                                // the inline pass, with its own TSet counted only among floating
                                // items.
                                if (ImageType == ImageTypeEnum.Both || ImageType == ImageTypeEnum.Shape)
                                {

                                    // Floating items are read from the header object, not its
                                    // range, and their count sets the loop bound for this pass.
                                    var oShapes1 = header.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, header, null);
                                    var shapeCount = oShapes1.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oShapes1, null);

                                    int shapeCount2 = (int)shapeCount;

                                    var pic = (object)null;
                                    int TSet = -1;

                                    // Same rule as the inline pass, applied to shapeCount2; for
                                    // example, 4 floating items with order 1 from the back give
                                    // TSet 4.
                                    if (FromImageOrder != -1 && FromStart)
                                    { TSet = FromImageOrder; }
                                    else if (FromImageOrder != -1 && !FromStart)
                                    { TSet = shapeCount2 - FromImageOrder + 1; }


                                    for (int k = 1; k <= shapeCount2; k++)
                                    {
                                        if (k == TSet)
                                        {
                                            var shape = header.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, header, new Object[] { k });
                                            // Seven values of the chosen item's sub-object are
                                            // kept so they can be written onto the new object
                                            // after the call. Five values of the item itself are
                                            // kept to be passed into the call.
                                            var shin = shape.GetType().InvokeMember(Launcher.StringTable.Get(26529), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var locktyp = shin.GetType().InvokeMember(Launcher.StringTable.Get(26550), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var blackFormat = shin.GetType().InvokeMember(Launcher.StringTable.Get(26575), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var blackValues = shin.GetType().InvokeMember(Launcher.StringTable.Get(26604), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var blueValue = shin.GetType().InvokeMember(Launcher.StringTable.Get(26627), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var brightVal = shin.GetType().InvokeMember(Launcher.StringTable.Get(26652), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var colrtyp = shin.GetType().InvokeMember(Launcher.StringTable.Get(26679), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var contrastVal = shin.GetType().InvokeMember(Launcher.StringTable.Get(26688), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var offs = shape.GetType().InvokeMember(Launcher.StringTable.Get(26697), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var offsetRelH = shape.GetType().InvokeMember(Launcher.StringTable.Get(26704), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var offsetRelV = shape.GetType().InvokeMember(Launcher.StringTable.Get(26713), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var offsetX = shape.GetType().InvokeMember(Launcher.StringTable.Get(26724), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var offsetY = shape.GetType().InvokeMember(Launcher.StringTable.Get(26737), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var rangeshape = shape.GetType().InvokeMember(Launcher.StringTable.Get(26503), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);

                                            var LinkToFile = false;
                                            var SaveWithdocument = true;

                                            // The five item values follow ToFilepath and the two
                                            // flags in this order: offsetRelH, offs, offsetRelV,
                                            // offsetX, offsetY. The returned object is then
                                            // treated as the new item.
                                            pic = oShapes1.GetType().InvokeMember(Launcher.StringTable.Get(26482), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oShapes1, new Object[] { ToFilepath, LinkToFile, SaveWithdocument, offsetRelH, offs, offsetRelV, offsetX, offsetY });
                                            // The floating collection is read again from the
                                            // header after the call, so oShapes1 holds the
                                            // collection as it stands afterwards.
                                            oShapes1 = header.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, header, null);
                                            shape = pic;
                                            // The returned object's sub-object receives the seven
                                            // saved values in the order they were read. If any of
                                            // these writes throws, the run jumps to the catch, and
                                            // the document call before the success return is
                                            // skipped.
                                            shin = shape.GetType().InvokeMember(Launcher.StringTable.Get(26529), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26550), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { locktyp });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26575), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blackFormat });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26604), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blackValues });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26627), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blueValue });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26652), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { brightVal });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26679), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { colrtyp });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26688), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { contrastVal });
                                        }


                                    }
                                }
                            }


                        }
                        else if (ReplaceType == ReplaceTypeEnum.Footer)
                        {
                            // The footer branch follows the header steps with a different
                            // collection name. Inline items come from each footer's range and
                            // floating items from the footer object.
                            oHeadersFooters = oSec.GetType().InvokeMember(Launcher.StringTable.Get(26750), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oSec, null);
                            var footerCount = oHeadersFooters.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oHeadersFooters, null);
                            for (int j = 1; j <= (int)footerCount; j++)
                            {
                                var footer = oSec.GetType().InvokeMember(Launcher.StringTable.Get(26750), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oSec, new Object[] { j });
                                var footerRange = footer.GetType().InvokeMember(Launcher.StringTable.Get(26389), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, footer, null);
                                if (ImageType == ImageTypeEnum.Both || ImageType == ImageTypeEnum.InlineShape)
                                {
                                    var oInlineShapes = footerRange.GetType().InvokeMember(Launcher.StringTable.Get(26400), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, footerRange, null);
                                    var inlineShapeCount = oInlineShapes.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oInlineShapes, null);
                                    int inlineShapeCount2 = (int)inlineShapeCount;

                                    var pic = (object)null;
                                    int TSet = -1;
                                    // Same target rule as for headers, counted against this
                                    // footer's inline items.
                                    if (FromImageOrder != -1 && FromStart)
                                    { TSet = FromImageOrder; }
                                    else if (FromImageOrder != -1 && !FromStart)
                                    { TSet = inlineShapeCount2 - FromImageOrder + 1; }

                                    for (int k = 1; k <= inlineShapeCount2; k++)
                                    {
                                        if (k == TSet)
                                        {
                                            var inlineShape = footerRange.GetType().InvokeMember(Launcher.StringTable.Get(26400), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, footerRange, new Object[] { k });
                                            var range = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26425), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                                            var shinlh = range.GetType().InvokeMember(Launcher.StringTable.Get(26448), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, range, null);
                                            var start2 = shinlh.GetType().InvokeMember(Launcher.StringTable.Get(26467), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shinlh, null);
                                            var range221 = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26389), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                                            object LinkToFile = false;
                                            object SaveWithdocument = true;

                                            // Same call and arguments as for headers, with the
                                            // chosen footer item's range as the position.
                                            pic = oInlineShapes.GetType().InvokeMember(Launcher.StringTable.Get(26482), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oInlineShapes, new Object[] { ToFilepath, LinkToFile, SaveWithdocument, range221 });
                                            var picShape = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26503), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                                        }
                                    }
                                }
                                // When ImageType is Both, the floating pass again runs after the
                                // inline pass for the same footer, with its own count and target.
                                if (ImageType == ImageTypeEnum.Both || ImageType == ImageTypeEnum.Shape)
                                {
                                    var oShapes1 = footer.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, footer, null);
                                    var shapeCount = oShapes1.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oShapes1, null);
                                    int shapeCount2 = (int)shapeCount;

                                    var pic = (object)null;
                                    int TSet = -1;
                                    if (FromImageOrder != -1 && FromStart)
                                    { TSet = FromImageOrder; }
                                    else if (FromImageOrder != -1 && !FromStart)
                                    { TSet = shapeCount2 - FromImageOrder + 1; }

                                    for (int k = 1; k <= shapeCount2; k++)
                                    {
                                        if (k == TSet)
                                        {
                                            // As for headers, the seven sub-object values are
                                            // saved before the call and the five item values are
                                            // passed into it.
                                            var shape = footer.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, footer, new Object[] { k });
                                            var shin = shape.GetType().InvokeMember(Launcher.StringTable.Get(26529), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var locktyp = shin.GetType().InvokeMember(Launcher.StringTable.Get(26550), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var blackFormat = shin.GetType().InvokeMember(Launcher.StringTable.Get(26575), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var blackValues = shin.GetType().InvokeMember(Launcher.StringTable.Get(26604), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var blueValue = shin.GetType().InvokeMember(Launcher.StringTable.Get(26627), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var brightVal = shin.GetType().InvokeMember(Launcher.StringTable.Get(26652), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var colrtyp = shin.GetType().InvokeMember(Launcher.StringTable.Get(26679), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var contrastVal = shin.GetType().InvokeMember(Launcher.StringTable.Get(26688), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                            var offs = shape.GetType().InvokeMember(Launcher.StringTable.Get(26697), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var offsetRelH = shape.GetType().InvokeMember(Launcher.StringTable.Get(26704), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var offsetRelV = shape.GetType().InvokeMember(Launcher.StringTable.Get(26713), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var offsetX = shape.GetType().InvokeMember(Launcher.StringTable.Get(26724), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var offsetY = shape.GetType().InvokeMember(Launcher.StringTable.Get(26737), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var rangeshape = shape.GetType().InvokeMember(Launcher.StringTable.Get(26503), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            var LinkToFile = false;
                                            var SaveWithdocument = true;

                                            // The argument order matches the header pass:
                                            // ToFilepath, the two flags, then offsetRelH, offs,
                                            // offsetRelV, offsetX, offsetY.
                                            pic = oShapes1.GetType().InvokeMember(Launcher.StringTable.Get(26482), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oShapes1, new Object[] { ToFilepath, LinkToFile, SaveWithdocument, offsetRelH, offs, offsetRelV, offsetX, offsetY });

                                            // The collection is re-read and the saved values are
                                            // written onto the returned object's sub-object, as in
                                            // the header pass.
                                            oShapes1 = footer.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, footer, null);
                                            shape = pic;
                                            shin = shape.GetType().InvokeMember(Launcher.StringTable.Get(26529), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26550), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { locktyp });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26575), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blackFormat });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26604), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blackValues });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26627), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blueValue });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26652), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { brightVal });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26679), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { colrtyp });
                                            shin.GetType().InvokeMember(Launcher.StringTable.Get(26688), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { contrastVal });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The body case ranks inline and floating items together by a start value, so
                // FromImageOrder counts items in the order of that value rather than within each
                // kind.
                if (ReplaceType == ReplaceTypeEnum.Body)
                {
                    // oDocument2 supplies the inline collection for the body, while floating body
                    // items are read from oDocument itself.
                    var oDocument2 = oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26765), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument, null);
                    // lst gets one ShapeOrderObject per item, holding its kind, its 1-based index
                    // in its own collection and its start value. After sorting, an item's place in
                    // lst is its rank.
                    List<ShapeOrderObject> lst = new List<ShapeOrderObject>();
                    if (ImageType == ImageTypeEnum.Both || ImageType == ImageTypeEnum.InlineShape)
                    {
                        var oInlineShapes = oDocument2.GetType().InvokeMember(Launcher.StringTable.Get(26400), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument2, null);
                        var inlineShapeCount = oInlineShapes.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oInlineShapes, null);
                        int inlineShapeCount2 = (int)inlineShapeCount;
                        // For each inline item, a chain of three reads ends in a value that is
                        // unboxed to int and stored as Start. A non-int value throws into the
                        // catch.
                        for (int k = 1; k <= inlineShapeCount2; k++)
                        {
                            var inlineShape = oDocument2.GetType().InvokeMember(Launcher.StringTable.Get(26400), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument2, new Object[] { k });
                            var rang = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26780), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                            var range2 = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26425), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                            var rang3 = range2.GetType().InvokeMember(Launcher.StringTable.Get(26448), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, range2, null);
                            var rang4 = rang3.GetType().InvokeMember(Launcher.StringTable.Get(26793), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, rang3, null);
                            int rang5 = (int)rang4;
                            ShapeOrderObject so = new ShapeOrderObject();
                            so.InlineSHape = true;
                            so.ShapeNr = k;
                            so.Start = rang5;
                            lst.Add(so);

                        }

                    }
                    if (ImageType == ImageTypeEnum.Both || ImageType == ImageTypeEnum.Shape)
                    {
                        var oShapes1 = oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument, null);
                        var shapeCount = oShapes1.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oShapes1, null);
                        int shapeCount2 = (int)shapeCount;
                        // Floating items get the same chain of reads and the same record, with
                        // InlineSHape false, so both kinds share one list.
                        for (int k = 1; k <= shapeCount2; k++)
                        {
                            var shape = oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument, new Object[] { k });
                            var rang = shape.GetType().InvokeMember(Launcher.StringTable.Get(26780), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                            var range2 = shape.GetType().InvokeMember(Launcher.StringTable.Get(26425), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                            var rang3 = range2.GetType().InvokeMember(Launcher.StringTable.Get(26448), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, range2, null);
                            var rang4 = rang3.GetType().InvokeMember(Launcher.StringTable.Get(26793), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, rang3, null);
                            int rang5 = (int)rang4;
                            ShapeOrderObject so = new ShapeOrderObject();
                            so.InlineSHape = false; ;
                            so.ShapeNr = k;
                            so.Start = rang5;
                            lst.Add(so);
                        }
                    }
                    // Sort uses the default comparer of ShapeOrderObject, and GetShapeOrder later
                    // reports an item's position in this sorted list, plus one, as its rank.
                    lst.Sort();

                    if (ImageType == ImageTypeEnum.Both || ImageType == ImageTypeEnum.InlineShape)
                    {
                        // The inline collection and its count are read again here rather than
                        // reused from the ranking pass.
                        var oInlineShapes2 = oDocument2.GetType().InvokeMember(Launcher.StringTable.Get(26400), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument2, null);
                        var inlineShapeCount4 = oInlineShapes2.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oInlineShapes2, null);
                        int inlineShapeCount24 = (int)inlineShapeCount4;
                        var pic = (object)null;
                        int TSet = -1;

                        // From the front, TSet is compared with the combined rank. With Both and
                        // FromImageOrder 2, the second entry of the sorted list is chosen whatever
                        // its kind.
                        if (FromImageOrder != -1 && FromStart)
                        { TSet = FromImageOrder; }
                        else if (FromImageOrder != -1 && !FromStart)
                        {
                            TSet = inlineShapeCount24 - FromImageOrder + 1;
                            if (ImageType == ImageTypeEnum.Both)
                            {
                                // From the back with Both, the count is lst.Count, which covers
                                // both kinds. With 3 inline and 2 floating items and order 1, TSet
                                // = 5 - 1 + 1 = 5. With InlineShape alone, lst holds only inline
                                // items, so the inline count and lst.Count are the same.
                                TSet = lst.Count - FromImageOrder + 1;
                            }
                        }

                        // Each inline item is matched through its rank in lst, not its own index.
                        // With Both, both passes use the same TSet and each rank belongs to one
                        // lst entry, so at most one body item is acted on across both passes.
                        for (int k = 1; k <= inlineShapeCount24; k++)
                        {
                            int rang77 = GetShapeOrder(lst, true, k);
                            if (rang77 == TSet)
                            {
                                var inlineShape = oDocument2.GetType().InvokeMember(Launcher.StringTable.Get(26400), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument2, new Object[] { k });
                                var range22 = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26425), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                                var range32 = range22.GetType().InvokeMember(Launcher.StringTable.Get(26448), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, range22, null);
                                var range42 = range32.GetType().InvokeMember(Launcher.StringTable.Get(26467), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, range32, null);
                                var range221 = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26389), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                                object LinkToFile = false;
                                object SaveWithdocument = true;

                                // Same call as in the header and footer passes, with the chosen
                                // body item's range; its result is not kept.
                                oInlineShapes2.GetType().InvokeMember(Launcher.StringTable.Get(26482), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oInlineShapes2, new Object[] { ToFilepath, LinkToFile, SaveWithdocument, range221 });
                                var picShape = inlineShape.GetType().InvokeMember(Launcher.StringTable.Get(26503), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, inlineShape, null);
                            }
                        }
                    }
                    if (ImageType == ImageTypeEnum.Both || ImageType == ImageTypeEnum.Shape)
                    {
                        // Body floating items are read from oDocument, the same source used when
                        // lst was built, so index k refers to the same collection the ranks were
                        // recorded for.
                        var oShapes1 = oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument, null);
                        var shapeCount = oShapes1.GetType().InvokeMember(Launcher.StringTable.Get(26363), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oShapes1, null);
                        int shapeCount2 = (int)shapeCount;
                        var pic = (object)null;
                        int TSet = -1;
                        if (FromImageOrder != -1 && FromStart)
                        { TSet = FromImageOrder; }
                        else if (FromImageOrder != -1 && !FromStart)
                        {
                            // Same target rule as the inline body pass; with Both, TSet again
                            // comes from lst.Count, so both passes look for the same rank.
                            TSet = shapeCount2 - FromImageOrder + 1;
                            if (ImageType == ImageTypeEnum.Both)
                            {
                                TSet = lst.Count - FromImageOrder + 1;
                            }
                        }

                        for (int k = 1; k <= shapeCount2; k++)
                        {
                            // The lookup uses false for the kind, so an inline and a floating item
                            // with the same index k get different ranks.
                            int rang77 = GetShapeOrder(lst, false, k);
                            if (rang77 == TSet)
                            {
                                var shape = oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument, new Object[] { k });
                                var shin = shape.GetType().InvokeMember(Launcher.StringTable.Get(26529), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                // Same value capture as in the header pass: seven sub-object
                                // values to restore and five item values for the call.
                                var locktyp = shin.GetType().InvokeMember(Launcher.StringTable.Get(26550), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                var blackFormat = shin.GetType().InvokeMember(Launcher.StringTable.Get(26575), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                var blackValues = shin.GetType().InvokeMember(Launcher.StringTable.Get(26604), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                var blueValue = shin.GetType().InvokeMember(Launcher.StringTable.Get(26627), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                var brightVal = shin.GetType().InvokeMember(Launcher.StringTable.Get(26652), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                var colrtyp = shin.GetType().InvokeMember(Launcher.StringTable.Get(26679), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                var contrastVal = shin.GetType().InvokeMember(Launcher.StringTable.Get(26688), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shin, null);
                                var offs = shape.GetType().InvokeMember(Launcher.StringTable.Get(26697), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                var offsetRelH = shape.GetType().InvokeMember(Launcher.StringTable.Get(26704), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                var offsetRelV = shape.GetType().InvokeMember(Launcher.StringTable.Get(26713), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                var offsetX = shape.GetType().InvokeMember(Launcher.StringTable.Get(26724), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                var offsetY = shape.GetType().InvokeMember(Launcher.StringTable.Get(26737), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                var rangeshape = shape.GetType().InvokeMember(Launcher.StringTable.Get(26780), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                var rangeshape2 = shape.GetType().InvokeMember(Launcher.StringTable.Get(26425), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                var rangeshape3 = rangeshape2.GetType().InvokeMember(Launcher.StringTable.Get(26448), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, rangeshape2, null);
                                var rangeshape4 = rangeshape3.GetType().InvokeMember(Launcher.StringTable.Get(26503), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, rangeshape3, null);
                                var LinkToFile = false;
                                var SaveWithdocument = true;

                                // Same call and argument order as in the header and footer passes.
                                // The collection is then read again from oDocument, and the saved
                                // values are written onto the returned object's sub-object.
                                pic = oShapes1.GetType().InvokeMember(Launcher.StringTable.Get(26482), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oShapes1, new Object[] { ToFilepath, LinkToFile, SaveWithdocument, offsetRelH, offs, offsetRelV, offsetX, offsetY });
                                oShapes1 = oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26516), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, oDocument, null);
                                shape = pic;
                                shin = shape.GetType().InvokeMember(Launcher.StringTable.Get(26529), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.GetProperty, null, shape, null);
                                shin.GetType().InvokeMember(Launcher.StringTable.Get(26550), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { locktyp });
                                shin.GetType().InvokeMember(Launcher.StringTable.Get(26575), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blackFormat });
                                shin.GetType().InvokeMember(Launcher.StringTable.Get(26604), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blackValues });
                                var blu = shin.GetType().InvokeMember(Launcher.StringTable.Get(26627), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { blueValue });
                                var bright = shin.GetType().InvokeMember(Launcher.StringTable.Get(26652), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { brightVal });
                                var coltype = shin.GetType().InvokeMember(Launcher.StringTable.Get(26679), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { colrtyp });
                                var contrVal = shin.GetType().InvokeMember(Launcher.StringTable.Get(26688), System.Reflection.BindingFlags.SetProperty, null, shin, new Object[] { contrastVal });
                            }
                        }
                    }
                }
                 

            
                // One more member of oDocument is invoked with no arguments, and its result is
                // ignored. It runs only when nothing above threw, so any earlier failure leaves it
                // uncalled.
                oDocument.GetType().InvokeMember(Launcher.StringTable.Get(26804), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.IgnoreReturn | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static,null, oDocument, null);  

                return true;
            }
            catch (Exception ex)
            {
                // The message joins a formatted string-table text, the filepath argument rather
                // than the opened outfilepath, and the exception message. err was emptied before
                // the try, so it holds only this text afterwards.
                err += Launcher.ErrorFormatter.Format(Launcher.StringTable.Get(26813)) + Launcher.StringTable.Get(13794) + filepath + Launcher.StringTable.Get(14042) + ex.Message;
                return false;
            }
           
        }
        /// <summary>
        /// Returns the 1-based position in lst of the entry with the given kind and index, or -1
        /// when there is none. Because lst is sorted before these lookups, the position is the
        /// item's rank. For example, with lst sorted as inline 2, floating 1, inline 1,
        /// GetShapeOrder(lst, true, 1) gives 3.
        /// </summary>
        public int GetShapeOrder(List<ShapeOrderObject> lst, bool inlineShape, int shapeNr)
        {
            // A linear scan in list order. Each kind-and-index pair is added to lst once, so the
            // first match is the only one.
            for (int j = 0; j < lst.Count; j++)
            {
                if (lst[j].InlineSHape == inlineShape && lst[j].ShapeNr == shapeNr)
                { return j + 1; }
            }
            // -1 signals that lst has no entry for that kind and index.
            return -1;
        }
        
    }

}
