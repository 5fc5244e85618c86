/*
 * Filter choices as integer codes; DC_FILTER shares value 0 with ABBDSZ_DCFILTER.
 */
namespace DRAVEVIO.MCSize.Config
{
    internal enum FilterType
    {
        ABBDSZ_DCFILTER = 0,

        DC_FILTER = ABBDSZ_DCFILTER,

        ABBDSZ_ACFILTER = 1,

        ABBDSZ_ISUFILTER = 2
    }
}
