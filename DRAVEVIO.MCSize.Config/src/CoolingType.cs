/*
 * Cooling choices as integer codes; Standard is an alias of AirCooled, both 0.
 */
namespace DRAVEVIO.MCSize.Config
{
    internal enum CoolingType
    {
        AirCooled = 0,
        Standard = AirCooled,
        ColdPlate = 1
    }
}
