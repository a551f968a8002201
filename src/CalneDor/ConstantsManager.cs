/*
 * Enumerations for cell data type, cell edit operation and row header mode, each member given an
 * explicit integer value.
 */
namespace CalneDor
{
    public enum GridDataType
    {
        dec = 0,
        whole = 1
    }
    public enum ContextType
    {
        IncreasePercent = 0,
        DecreasePercent = 1,
        IncreaseValue = 2,
        DecreaseValue = 3,
        SetFixed = 4
    }
    public enum RowHeaderMode
    {
        Original = 0,
        OnBoard1Bar = 1,
        OnBoard1_5Bar = 2

    }
}
