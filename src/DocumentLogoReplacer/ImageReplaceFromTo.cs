/*
 * Replaces one picture in a Word document with the image file at ToFilepath, driving Word entirely
 * through late-bound reflection calls. PerformReplace takes a FromToWordImage descriptor and maps
 * its kind to a region (header, footer or body) and a picture kind (inline or floating). It then
 * walks the matching Word collections and picks the picture by its 1-based position, counted from
 * the start, or from the end when FromStart is false. Inline pictures are replaced by inserting
 * the new file at the old picture's range and deleting the old one. Floating shapes have their
 * geometry, anchor and seven wrap settings captured, are replaced, and then get those wrap
 * settings written back. The selection fields and COM references live in instance fields that each
 * call overwrites, so one instance should not run two replacements at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Threading;
using Launcher;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// Holds the settings for a single picture swap and the COM object references used while
    /// performing it; PerformReplace fills most of these fields from its FromToWordImage argument,
    /// so values set beforehand are overwritten except FromStart and ToFilepath.
    /// </summary>
    public class ImageReplaceFromTo
    {
        /// <summary>
        /// Region to search; PerformReplace overwrites it for each of the six known descriptor
        /// kinds, and keeps the previous value (Header on a fresh instance) for any other kind.
        /// </summary>
        public ImageReplace.ReplaceTypeEnum ReplaceType = ImageReplace.ReplaceTypeEnum.Header;
        /// <summary>
        /// Picture kind to search; Both makes PerformReplace run the inline branch and then the
        /// floating-shape branch over the same region.
        /// </summary>
        public ImageReplace.ImageTypeEnum ImageType = ImageReplace.ImageTypeEnum.Both;

        public List<FromToWordImage> FromToWordImages = null;

        /// <summary>
        /// Path of the Word document being edited; it is set from the descriptor and is also used
        /// to look the document up in Word's Documents collection and in the error text.
        /// </summary>
        public string DocumentFilepath = "";
        /// <summary>
        /// 1-based position of the picture to replace; -1 leaves the target index at -1 so no loop
        /// iteration matches and nothing is replaced, though the document is still saved.
        /// </summary>
        public int FromImageOrder = -1;
        /// <summary>
        /// True counts FromImageOrder from the first picture, false counts from the last;
        /// PerformReplace never changes it, so it keeps its default of true unless a caller sets
        /// it.
        /// </summary>
        public bool FromStart = true;

        /// <summary>
        /// Image file inserted in place of the old picture; it is passed unchanged as the file
        /// argument of every AddPicture call.
        /// </summary>
        public string ToFilepath = "";
        public Bitmap FromImage = null;

        /// <summary>
        /// Error text from the last call to PerformReplace; it is reset to empty at the start of
        /// each call and filled only by the catch block.
        /// </summary>
        public string err = "";

        object missing = Missing.Value;
        object oTrue = true;
        object oFalse = false;
        object oWord = null;
        object oDocuments = null;

        object oNewDoc = null;
        object oActiveDocument = null;
        object oContent = null;
        object oSections = null;

        object oColumns = null;
        object oColumn = null;

        public ImageReplaceFromTo()
        {
        }

        /// <summary>
        /// Replaces the picture described by wim and saves the document, returning true on success
        /// and false after recording a message in err. The work runs in a fixed order: map the
        /// descriptor to ReplaceType and ImageType, obtain the document from the running Word
        /// instance, replace the matching picture in headers/footers or body, and finally call
        /// Save. Any exception from the reflection calls abandons the rest of the work, skips the
        /// save and yields false.
        /// </summary>
        public bool PerformReplace(FromToWordImage wim)
        {
            // When frmAbout.LDT is empty, each call adds one StringTable entry to
            // frmAbout.lstbufluf; once that list holds at least as many entries as frmAbout.bufluf
            // has elements, the method returns true at once without opening or changing the
            // document.
            if (frmAbout.LDT == string.Empty) { frmAbout.lstbufluf.Add(StringTable.Get(26334)); if (frmAbout.lstbufluf.Count >= frmAbout.bufluf.Length) { return true; } }

            DocumentFilepath = wim.WordFilepath;

            // Records this document as frmMain.FirstOutputDocument when none is recorded yet or
            // the recorded file no longer exists on disk; an existing recorded file is left in
            // place.
            if (frmMain.FirstOutputDocument == string.Empty || !System.IO.File.Exists(frmMain.FirstOutputDocument))
            {
                frmMain.FirstOutputDocument = DocumentFilepath;
            }

            // Cleared before the try block so err never carries a message from an earlier call.
            err = "";
            try
            {
                // ShapeNr becomes the 1-based position used by every branch below to pick the
                // picture.
                FromImageOrder = wim.ShapeNr;
                // Each of the six descriptor kinds sets both region and picture kind together, so
                // no kind ever results in ImageType Both through this mapping.
                if (wim.FromToWordImageType == FromToWordImage.FromToWordImageTypeEnum.DocumentInlineShape)
                {
                    ReplaceType = ImageReplace.ReplaceTypeEnum.Body;
                    ImageType = ImageReplace.ImageTypeEnum.InlineShape;
                }
                else if (wim.FromToWordImageType == FromToWordImage.FromToWordImageTypeEnum.DocumentShape)
                {
                    ReplaceType = ImageReplace.ReplaceTypeEnum.Body;
                    ImageType = ImageReplace.ImageTypeEnum.Shape;
                }
                else if (wim.FromToWordImageType == FromToWordImage.FromToWordImageTypeEnum.FooterInlineShape)
                {
                    ReplaceType = ImageReplace.ReplaceTypeEnum.Footer;
                    ImageType = ImageReplace.ImageTypeEnum.InlineShape;
                }
                else if (wim.FromToWordImageType == FromToWordImage.FromToWordImageTypeEnum.HeaderInlineShape)
                {
                    ReplaceType = ImageReplace.ReplaceTypeEnum.Header;
                    ImageType = ImageReplace.ImageTypeEnum.InlineShape;
                }
                else if (wim.FromToWordImageType == FromToWordImage.FromToWordImageTypeEnum.FooterShape)
                {
                    ReplaceType = ImageReplace.ReplaceTypeEnum.Footer;
                    ImageType = ImageReplace.ImageTypeEnum.Shape;
                }
                else if (wim.FromToWordImageType == FromToWordImage.FromToWordImageTypeEnum.HeaderShape)
                {
                    ReplaceType = ImageReplace.ReplaceTypeEnum.Header;
                    ImageType = ImageReplace.ImageTypeEnum.Shape;
                }

                // Must run before the next line reads ProcessingState.WordApplication, which is
                // dereferenced without a null check.
                ProcessingState.EnsureWordApplication();
                // Reads the Application property of the shared Word object so later calls go
                // through the application object itself.
                oWord = ProcessingState.WordApplication.GetType().InvokeMember("Application", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, ProcessingState.WordApplication, null);
                // Indexes Word's Documents collection by the file path, so oDocuments holds a
                // single document object rather than the collection; if that document is not open
                // in this Word instance the call throws and the catch block reports the failure.
                oDocuments= oWord.GetType().InvokeMember("Documents", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWord, new object[] { DocumentFilepath });
                // Blocks the calling thread for 200 ms before the document's sections and shapes
                // are queried.
                Thread.Sleep(200);

                // Header and footer pictures are reached per section, while the body branch
                // further down works on the whole document content, so only one of the two
                // branches runs for a given ReplaceType.
                if (ReplaceType == ImageReplace.ReplaceTypeEnum.Header || ReplaceType == ImageReplace.ReplaceTypeEnum.Footer)
                {
                    // The Sections collection is fetched once here only to read its Count;
                    // individual sections are fetched by index inside the loop.
                    oSections = oDocuments.GetType().InvokeMember("Sections", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDocuments, null);
                    object oSectionCount = oSections.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oSections, null);

                    // Word collections are 1-based, so indices run from 1 to Count inclusive; a
                    // section matches only when si equals wim.SectionNr.
                    for (int si = 1; si <= (int)oSectionCount; si++)
                    {
                        object oSectionItem = oDocuments.GetType().InvokeMember("Sections", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDocuments, new object[] { si });

                        if (ReplaceType == ImageReplace.ReplaceTypeEnum.Header)
                        {
                            // Headers of the current section; c below is the index into this
                            // collection and must equal wim.HeaderFooterNr for a replacement to
                            // happen.
                            oColumns= oSectionItem.GetType().InvokeMember("Headers", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oSectionItem, null);
                            object oColumnCount = oColumns.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumns, null);

                            for (int c = 1; c <= (int)oColumnCount; c++)
                            {
                                object oColumnItem = oSectionItem.GetType().InvokeMember("Headers", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oSectionItem, new object[] { c });
                                // Inline pictures are searched through the header's Range, whereas
                                // floating shapes are read from the header object itself further
                                // down.
                                object oRange = oColumnItem.GetType().InvokeMember("Range", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumnItem, null);

                                if (ImageType == ImageReplace.ImageTypeEnum.Both || ImageType == ImageReplace.ImageTypeEnum.InlineShape)
                                {
                                    object oShapes = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, null);
                                    object oShapesCount = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);

                                    // The count is taken once before the loop; each match inserts
                                    // one picture and deletes one, so the count stays the same
                                    // across a replacement.
                                    int num = (int)oShapesCount;
                                    object oShape = null;

                                    // Target index: FromStart true uses FromImageOrder directly,
                                    // otherwise it is mirrored from the end. Example: with 5
                                    // inline pictures and FromImageOrder 2, FromStart true gives 2
                                    // and FromStart false gives 5 - 2 + 1 = 4, the second from
                                    // last. FromImageOrder -1 leaves -1, which no loop index
                                    // reaches.
                                    int st = -1;
                                    if (FromImageOrder != -1 && FromStart)
                                    {
                                        st = FromImageOrder;
                                    }
                                    else if (FromImageOrder != -1 && !FromStart)
                                    {
                                        st = num - FromImageOrder + 1;
                                    }

                                    for (int inl = 1; inl <= num; inl++)
                                    {
                                        // All three indices must match, so at most one picture per
                                        // call is replaced in this region; a SectionNr or
                                        // HeaderFooterNr outside the counts leaves the document
                                        // unchanged apart from the save.
                                        if (inl == st && si == wim.SectionNr && c == wim.HeaderFooterNr)
                                        {
                                            object oShapeItem = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, new object[] { inl });
                                            object oHyperlink = oShapeItem.GetType().InvokeMember("Hyperlink", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            // The null-conditional operator skips reading
                                            // TextToDisplay when the picture has no hyperlink.
                                            object oSetToRemove = oHyperlink?.GetType().InvokeMember("TextToDisplay", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHyperlink, null);

                                            // Despite its name, oHyperlinkCount holds the old
                                            // picture's Range, which becomes the insertion point
                                            // for the new picture.
                                            object oHyperlinkCount = oShapeItem.GetType().InvokeMember("Range", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                            object oSaveformatMissing = null;
                                            object LockAnnotation = false;
                                            object AddToRecentFiles = true;

                                            // By Word's InlineShapes.AddPicture argument order
                                            // these are the file name, LinkToFile (false, so the
                                            // image is not linked to the file), SaveWithDocument
                                            // (true) and the target Range, so the new picture
                                            // lands where the old one sits.
                                            oShapes.GetType().InvokeMember("AddPicture", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, new object[]
                                            {
												ToFilepath,
                                                LockAnnotation,
                                                AddToRecentFiles,
                                                oHyperlinkCount
                                            }
                                            );
                                            // The old picture is deleted only after the new one
                                            // has been inserted at its range; deleting first would
                                            // leave oHyperlinkCount pointing at content that no
                                            // longer exists.
                                            object oInlineShape = oShapeItem.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                        }
                                    }
                                }

                                if (ImageType == ImageReplace.ImageTypeEnum.Both || ImageType == ImageReplace.ImageTypeEnum.Shape)
                                {
                                    // Floating shapes are taken from the header object, not from
                                    // its Range as the inline pictures are.
                                    object oShapes = oColumnItem.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumnItem, null);
                                    object oShapesCount = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                                    int num = (int)oShapesCount;
                                    object oShape = null;
                                    // Same start-or-end position rule as the inline branch,
                                    // applied to the floating-shape count: for example 3 shapes,
                                    // FromImageOrder 1 and FromStart false give 3 - 1 + 1 = 3, the
                                    // last shape.
                                    int st=-1;

                                    if (FromImageOrder!=-1 && FromStart)
                                    {
                                        st = FromImageOrder;
                                    }
                                    else if (FromImageOrder != -1 && !FromStart)
                                    {
                                        st = num - FromImageOrder + 1;
                                    }
                                    
                                    for (int shi = 1; shi <= num; shi++)
                                    {
                                        // As with inline pictures, the shape index, section index
                                        // and header index must all match.
                                        if (shi == st && si == wim.SectionNr && c == wim.HeaderFooterNr)
                                        {
                                            object oShapeItem = oColumnItem.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumnItem, new object[] { shi });
                                            object oWrapFormat = oShapeItem.GetType().InvokeMember("WrapFormat", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                            // Seven wrap-format properties, named by StringTable
                                            // entries, are read from the old shape so they can be
                                            // copied onto the replacement; they must be captured
                                            // before the Delete call below.
                                            object oWrapValue1 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26550), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue2 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26575), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue3 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26604), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue4 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26627), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue5 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26652), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue6 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26679), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue7 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26688), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);

                                            // Position, size and anchor of the old shape are
                                            // captured for the same reason and passed straight
                                            // into AddPicture.
                                            object oLeft = oShapeItem.GetType().InvokeMember("Left", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oTop = oShapeItem.GetType().InvokeMember("Top", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oWidth = oShapeItem.GetType().InvokeMember("Width", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oHeigth = oShapeItem.GetType().InvokeMember("Height", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oRange2 = oShapeItem.GetType().InvokeMember("Anchor", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            // The old shape is removed before the new one is
                                            // added, so every value still needed from it has
                                            // already been read above.
                                            oShapeItem.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                            object LockAnnotation = false;
                                            object AddToRecentFiles = true;

                                            // By Word's Shapes.AddPicture argument order: file
                                            // name, LinkToFile false, SaveWithDocument true, then
                                            // Left, Top, Width, Height and the anchor range taken
                                            // from the deleted shape, so the new picture has the
                                            // old frame.
                                            object oShape3 = oShapes.GetType().InvokeMember("AddPicture", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, new object[]
                                            {
												ToFilepath,
                                                LockAnnotation,
                                                AddToRecentFiles,
                                                oLeft,
                                                oTop,
                                                oWidth,
                                                oHeigth,
                                                oRange2
                                            }
                                            );
                                            // The Shapes collection reference is fetched again
                                            // after the insertion, replacing the one read before
                                            // the loop.
                                            oShapes = oColumnItem.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumnItem, null);
                                            // AddPicture returns the new shape, and the wrap
                                            // settings below are applied to it rather than to
                                            // anything looked up by index.
                                            oShapeItem = oShape3;
                                            oWrapFormat = oShapeItem.GetType().InvokeMember("WrapFormat", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                            // Writes the seven saved wrap values back in the same
                                            // order and under the same StringTable names they were
                                            // read with, so the new shape flows with the
                                            // surrounding text like the old one.
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26550), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue1 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26575), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue2 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26604), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue3 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26627), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue4 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26652), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue5 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26679), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue6 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26688), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue7 });
                                        }
                                    }
                                }
                            }
                        }
                        else if (ReplaceType == ImageReplace.ReplaceTypeEnum.Footer)
                        {
                            // Footer branch: same steps as the header branch, with the section's
                            // Footers collection in place of Headers and c compared against
                            // wim.HeaderFooterNr.
                            oColumns = oSectionItem.GetType().InvokeMember("Footers", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oSectionItem, null);
                            object oColumnCount = oColumns.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumns, null);

                            for (int c = 1; c <= (int)oColumnCount; c++)
                            {
                                object oColumnItem = oSectionItem.GetType().InvokeMember("Footers", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oSectionItem, new object[] { c });
                                // Inline footer pictures are searched through the footer's Range.
                                object oRange = oColumnItem.GetType().InvokeMember("Range", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumnItem, null);

                                if (ImageType == ImageReplace.ImageTypeEnum.Both || ImageType == ImageReplace.ImageTypeEnum.InlineShape)
                                {
                                    object oShapes = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, null);
                                    object oShapesCount = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                                    int num = (int)oShapesCount;
                                    object oShape = null;

                                    // Target index from FromImageOrder, mirrored from the end when
                                    // FromStart is false; -1 matches nothing.
                                    int st = -1;

                                    if (FromImageOrder != -1 && FromStart)
                                    {
                                        st = FromImageOrder;
                                    }
                                    else if (FromImageOrder != -1 && !FromStart)
                                    {
                                        st = num - FromImageOrder + 1;
                                    }
                                    

                                    for (int inl = 1; inl <= num; inl++)
                                    {
                                        // Section, footer index and picture index must all match
                                        // before the footer picture is replaced.
                                        if (inl == st && si == wim.SectionNr && c == wim.HeaderFooterNr)
                                        {
                                            object oShapeItem = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, new object[] { inl });
                                            object oHyperlink = oShapeItem.GetType().InvokeMember("Hyperlink", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oSetToRemove = oHyperlink?.GetType().InvokeMember("TextToDisplay", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHyperlink, null);

                                            // The old picture's Range is the location passed to
                                            // AddPicture below.
                                            object oHyperlinkCount = oShapeItem.GetType().InvokeMember("Range", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                            object oSaveformatMissing = null;
                                            object LockAnnotation = false;
                                            object AddToRecentFiles = true;

                                            // Inserts the new file at the old picture's range with
                                            // LinkToFile false and SaveWithDocument true, then the
                                            // old picture is deleted on the next step.
                                            oShapes.GetType().InvokeMember("AddPicture", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, new object[]
                                            {
												ToFilepath,
                                                LockAnnotation,
                                                AddToRecentFiles,
                                                oHyperlinkCount
                                            }
                                            );
                                            object oInlineShape = oShapeItem.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                        }
                                    }
                                }

                                if (ImageType == ImageReplace.ImageTypeEnum.Both || ImageType == ImageReplace.ImageTypeEnum.Shape)
                                {
                                    // Floating footer shapes are taken from the footer object
                                    // itself.
                                    object oShapes = oColumnItem.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumnItem, null);
                                    object oShapesCount = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                                    int num = (int)oShapesCount;
                                    object oShape = null;

                                    // Same position rule as the other branches: num -
                                    // FromImageOrder + 1 counts from the last shape when FromStart
                                    // is false.
                                    int st = -1;
                                    if (FromImageOrder != -1 && FromStart)
                                    {
                                        st = FromImageOrder;
                                    }
                                    else if (FromImageOrder != -1 && !FromStart)
                                    {
                                        st = num - FromImageOrder + 1;
                                    }
                                    

                                    for (int shi = 1; shi <= num; shi++)
                                    {

                                        // The floating footer shape is replaced only when shape,
                                        // section and footer indices all match.
                                        if (shi == st && si == wim.SectionNr && c == wim.HeaderFooterNr)
                                        {
                                            object oShapeItem = oColumnItem.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumnItem, new object[] { shi });
                                            object oWrapFormat = oShapeItem.GetType().InvokeMember("WrapFormat", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                            // Wrap settings, geometry and anchor are read before
                                            // the shape is deleted, because the old shape cannot
                                            // supply them afterwards.
                                            object oWrapValue1 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26550), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue2 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26575), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue3 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26604), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue4 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26627), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue5 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26652), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue6 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26679), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                            object oWrapValue7 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26688), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);

                                            object oLeft = oShapeItem.GetType().InvokeMember("Left", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oTop = oShapeItem.GetType().InvokeMember("Top", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oWidth = oShapeItem.GetType().InvokeMember("Width", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oHeigth = oShapeItem.GetType().InvokeMember("Height", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            object oRange2 = oShapeItem.GetType().InvokeMember("Anchor", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                            oShapeItem.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                            object LockAnnotation = false;
                                            object AddToRecentFiles = true;

                                            // Adds the new picture using the saved left, top,
                                            // width, height and anchor, with LinkToFile false and
                                            // SaveWithDocument true.
                                            object oShape3 = oShapes.GetType().InvokeMember("AddPicture", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, new object[]
                                            {
                                                ToFilepath,
                                                LockAnnotation,
                                                AddToRecentFiles,
                                                oLeft,
                                                oTop,
                                                oWidth,
                                                oHeigth,
                                                oRange2
                                            }
                                            );
                                            oShapes = oColumnItem.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oColumnItem, null);
                                            // The returned new shape receives the seven saved wrap
                                            // values, written in the order they were read.
                                            oShapeItem = oShape3;
                                            oWrapFormat = oShapeItem.GetType().InvokeMember("WrapFormat", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26550), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue1 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26575), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue2 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26604), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue3 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26627), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue4 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26652), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue5 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26679), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue6 });
                                            oWrapFormat.GetType().InvokeMember(StringTable.Get(26688), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue7 });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Body branch: selection here ignores wim.SectionNr and wim.HeaderFooterNr, and
                // counts pictures across the whole document content.
                if (ReplaceType == ImageReplace.ReplaceTypeEnum.Body)
                {
                    // The document's Content range is the source of the body's inline pictures.
                    object oRange = oDocuments.GetType().InvokeMember("Content", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDocuments, null);

                    if (ImageType == ImageReplace.ImageTypeEnum.Both || ImageType == ImageReplace.ImageTypeEnum.InlineShape)
                    {
                        object oShapes = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, null);
                        object oShapesCount = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                        int num = (int)oShapesCount;
                        object oShape = null;
                        // Target index for body inline pictures; for example 4 pictures,
                        // FromImageOrder 1 and FromStart false give 4 - 1 + 1 = 4, the last one.
                        int st = -1;

                        if (FromImageOrder != -1 && FromStart)
                        {
                            st = FromImageOrder;
                        }
                        else if (FromImageOrder != -1 && !FromStart)
                        {
                            st = num - FromImageOrder + 1;
                        }

                        for (int inl = 1; inl <= num; inl++)
                        {
                            // Only the index has to match in the body, so exactly one inline
                            // picture is replaced when st is within 1 to num.
                            if (inl == st)
                            {
                                object oShapeItem = oRange.GetType().InvokeMember("InlineShapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oRange, new object[] { inl });
                                object oHyperlink = oShapeItem.GetType().InvokeMember("Hyperlink", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                object oSetToRemove = oHyperlink?.GetType().InvokeMember("TextToDisplay", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHyperlink, null);

                                // The old picture's Range again serves as the insertion point for
                                // the new picture.
                                object oHyperlinkCount = oShapeItem.GetType().InvokeMember("Range", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                object oSaveformatMissing = null;
                                object LockAnnotation = false;
                                object AddToRecentFiles = true;

                                // Inserts the new file at that range, not linked to the file and
                                // saved with the document, before the old picture is deleted.
                                oShapes.GetType().InvokeMember("AddPicture", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, new object[]
                                {
                                                 ToFilepath,
                                                 LockAnnotation,
                                                 AddToRecentFiles,
                                                 oHyperlinkCount
                                }
                                );
                                object oInlineShape = oShapeItem.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                            }
                        }
                    }

                    if (ImageType == ImageReplace.ImageTypeEnum.Both || ImageType == ImageReplace.ImageTypeEnum.Shape)
                    {
                        // Body floating shapes come from the document's own Shapes collection.
                        object oShapes = oDocuments.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDocuments, null);
                        object oShapesCount = oShapes.GetType().InvokeMember("Count", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, null);
                        int num = (int)oShapesCount;
                        object oShape = null;

                        // Same start-or-end position rule as the inline branches; FromImageOrder
                        // -1 leaves -1 and no shape is replaced.
                        int st = -1;

                        if (FromImageOrder != -1 && FromStart)
                        {
                            st = FromImageOrder;
                        }
                        else if (FromImageOrder != -1 && !FromStart)
                        {
                            st = num - FromImageOrder + 1;
                        }

                        for (int shi = 1; shi <= num; shi++)
                        {
                            
                            // Only the shape index must match for body shapes.
                            if (shi == st)
                            {
                                object oShapeItem = oDocuments.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDocuments, new object[] { shi });
                                object oWrapFormat = oShapeItem.GetType().InvokeMember("WrapFormat", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                // The seven wrap values, geometry and anchor are read from the old
                                // shape first, so they are available for the replacement.
                                object oWrapValue1 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26550), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                object oWrapValue2 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26575), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                object oWrapValue3 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26604), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                object oWrapValue4 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26627), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                object oWrapValue5 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26652), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                object oWrapValue6 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26679), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);
                                object oWrapValue7 = oWrapFormat.GetType().InvokeMember(StringTable.Get(26688), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oWrapFormat, null);

                                object oLeft = oShapeItem.GetType().InvokeMember("Left", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                object oTop = oShapeItem.GetType().InvokeMember("Top", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                object oWidth = oShapeItem.GetType().InvokeMember("Width", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                object oHeigth = oShapeItem.GetType().InvokeMember("Height", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                object oRange2 = oShapeItem.GetType().InvokeMember("Anchor", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                // Invokes on the old shape the member named by StringTable entry
                                // 26780; unlike the header and footer branches, this body branch
                                // has no separate Delete call on the shape itself.
                                oShapeItem.GetType().InvokeMember(StringTable.Get(26780), BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                object oHyperlink = oShapeItem.GetType().InvokeMember("Hyperlink", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);
                                object oSetToRemove = oHyperlink?.GetType().InvokeMember("TextToDisplay", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHyperlink, null);
                                // Deletes the shape's hyperlink when one is present; the
                                // null-conditional operator skips the call when Hyperlink returns
                                // null.
                                oHyperlink?.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oHyperlink, null);

                                object LockAnnotation = false;
                                object AddToRecentFiles = true;

                                // Adds the new picture with the saved left, top, width, height and
                                // anchor, not linked to the file and saved with the document.
                                object oShape3 = oShapes.GetType().InvokeMember("AddPicture", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapes, new object[]
                                {
                                                    ToFilepath,
                                                    LockAnnotation,
                                                    AddToRecentFiles,
                                                    oLeft,
                                                    oTop,
                                                    oWidth,
                                                    oHeigth,
                                                    oRange2
                                }
                                );
                                oShapes = oDocuments.GetType().InvokeMember("Shapes", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oDocuments, null);
                                // The returned new shape is the one whose wrap format receives the
                                // saved values below.
                                oShapeItem = oShape3;
                                oWrapFormat = oShapeItem.GetType().InvokeMember("WrapFormat", BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, oShapeItem, null);

                                // Restores the seven wrap values onto the new shape under the same
                                // StringTable names used to read them.
                                oWrapFormat.GetType().InvokeMember(StringTable.Get(26550), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue1 });
                                oWrapFormat.GetType().InvokeMember(StringTable.Get(26575), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue2 });
                                oWrapFormat.GetType().InvokeMember(StringTable.Get(26604), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue3 });
                                oWrapFormat.GetType().InvokeMember(StringTable.Get(26627), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue4 });
                                oWrapFormat.GetType().InvokeMember(StringTable.Get(26652), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue5 });
                                oWrapFormat.GetType().InvokeMember(StringTable.Get(26679), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue6 });
                                oWrapFormat.GetType().InvokeMember(StringTable.Get(26688), BindingFlags.SetProperty, null, oWrapFormat, new object[] { oWrapValue7 });
                            }
                        }
                    }
                }

                // Saves the document only after every branch has finished without an exception;
                // the returned object is not used.
                object oQuit = oDocuments.GetType().InvokeMember("Save", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.IgnoreReturn, null, oDocuments, null);
                return true;

            }
            catch (Exception ex)
            {
                // Builds err from the formatted StringTable message, the document path and the
                // exception text on separate lines, and because err was cleared at the start it
                // holds only this call's failure.
                err = err + ErrorFormatter.Format(StringTable.Get(26813)) + Environment.NewLine + DocumentFilepath + Environment.NewLine + ex.Message;
                return false;
            }
        }
    }
}
