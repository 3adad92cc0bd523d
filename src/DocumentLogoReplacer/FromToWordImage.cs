namespace DocumentLogoReplacer
{
    /// <summary>
    /// One image found in a Word document: where it lies (for a header or footer, the section and
    /// the header or footer), its number among the shapes there, and the file it was extracted to.
    /// </summary>
    public class FromToWordImage
    {
        public enum FromToWordImageTypeEnum
        {
            HeaderInlineShape,
            HeaderShape,
            FooterInlineShape,
            FooterShape,
            DocumentInlineShape,
            DocumentShape
        }

        public int ShapeNr = -1;
        public int SectionNr = 1;
        public int HeaderFooterNr = 1;
        public string WordFilepath = "";
        public string ImageFilepath = "";
        public FromToWordImageTypeEnum FromToWordImageType = FromToWordImageTypeEnum.DocumentInlineShape;
        public object WordApplication = null;
        public object DocObject = null;
        public object ShapeObject = null;
    }
}
