namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Integer values are exchanged as codes; reordering changes their meaning.
    /// </summary>
    internal enum FilterType
    {
        /// <summary>
        /// Zero makes the DC filter the default of an unset field.
        /// </summary>
        ABBDSZ_DCFILTER = 0,

        ABBDSZ_ACFILTER = 1,

        ABBDSZ_ISUFILTER = 2
    }
}
