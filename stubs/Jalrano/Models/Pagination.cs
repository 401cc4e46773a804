// Stand-in for the maker's unpublished framework (Jalrano): a page request with its filter as JSON.
namespace Jalrano.Models;

public class Pagination
{
    /// <summary> 1-based page number </summary>
    public int Page { get; set; } = 1;

    /// <summary> rows on a page </summary>
    public int Rows { get; set; } = 20;

    /// <summary> the filter, a JSON object </summary>
    public string ConditionJson { get; set; }
}
