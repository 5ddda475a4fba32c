namespace Rentetix
{
    /// <summary>
    /// The sort keys of a SPIR list; the numbers are the sort modes of SpirBus.sortSpirs.
    /// </summary>
    public enum SortColumn
    {
        Role = 0,
        SpirDescription = 1,
        PurchaseOrder = 2
    }
}
