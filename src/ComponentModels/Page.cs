namespace MileZo.ComponentModels;

/// <summary>
/// One page of records with the paging figures it was cut by.
/// </summary>
public class Page<T>
{
    public Paging Paging { get; set; }

    public List<T> Records { get; set; }
}
