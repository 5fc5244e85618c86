/*
 * Drive IP class codes, where 0 stands for no class specified.
 */
namespace DRAVEVIO.MCSize.Config
{
    internal enum DriveIPClassType
    {
        NotSpecified = 0,

        IP20 = 1
    }
}
