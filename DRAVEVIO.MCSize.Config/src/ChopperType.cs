/*
 * Chopper choices as integer codes; None is an alias of Ignored, so both equal 0.
 */
namespace DRAVEVIO.MCSize.Config
{
    internal enum ChopperType
    {
        Ignored = 0,

        None = Ignored,

        Internal = 1,

        External = 2
    }
}
