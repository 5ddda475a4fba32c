namespace ObmeRex
{
    /// <summary>
    /// Index of a SPIL header group in MandatoryHeaderNamesList and OptionalHeaderNamesList
    /// ([0] SPIR, [1] equipment, [2] spare part).
    /// </summary>
    public enum KeyWords
    {
        SparePart = 2
    }

    /// <summary>
    /// The same index of the SPIL header groups, with their number at the end.
    /// </summary>
    public enum SPILOptions
    {
        spilData = 0,
        spilEquipment = 1,
        spilSparePart = 2,
        NumberOfSPILOptions = 3
    }

    /// <summary>
    /// The SPIL header groups counted from 1; callers subtract 1 to get the list index.
    /// </summary>
    public enum HeaderNamesIndex
    {
        SPIR = 1,
        EQUIPMENT = 2,
        SPAREPART = 3
    }

    /// <summary>
    /// The greatest number of characters a SPIL number of each data type may have.
    /// </summary>
    public enum enumDataTypes
    {
        integer = 10
    }
}
