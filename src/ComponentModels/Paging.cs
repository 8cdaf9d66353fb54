namespace MileZo.ComponentModels;

/// <summary>
/// The paging figures of a page: its index, its size and the total count of records.
/// </summary>
public class Paging
{
    public int PageIndex { get; set; }

    public int PageSize { get; set; }

    public int Total { get; set; }
}
