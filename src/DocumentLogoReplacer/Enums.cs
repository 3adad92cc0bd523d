/*
 * Declares three shared enumerations: two message kinds, plus vertical and horizontal alignment
 * choices, each numbered from zero.
 */
namespace DocumentLogoReplacer
{
    public enum DisplayMessageType1
    {
        License_Expired,
        License_N_Days_Remaining
    }

    public enum LineVerticalAlign
    {
        Top,
        Middle,
        Bottom
    }

    public enum CaptionOrizontalAlign
    {
        Left,
        Center,
        Right
    }
}
