/*
 * Byte-sized code tables for tag fields: plant, AFI, manufacturer and filter type. Where MinValue
 * and MaxValue appear, they share values with real codes, e.g. ManufacturerCode.MaxValue and
 * SystemTesting are both 255.
 */
namespace ApplicatorReaderInterface.CALVENEX
{
    public enum PlantCode : byte
    {
        Reserved,
        HardyCounty,
        MinValue = 0,
        MaxValue = 31
}

    public enum AFICode : byte
    {
        Whitewood = 0x8,
        Stained = 0x9,
        Finished = 0xA
    }

    public enum ManufacturerCode : byte
    {
        Reserved,
        CyraVo,
        Conestoga,
        Primewood,
        SystemTesting = 255,
        MinValue = 0,
        MaxValue = 255
    }

    public enum FilterTypeCode : byte
{
    SingleItem,
    Grouping,
    Pallet,
    MinValue = 0,
    MaxValue = 3
}

}
