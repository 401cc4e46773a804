// Stand-in for the maker's unpublished framework (Jalrano): one page of rows and the count of all.
namespace Jalrano.Models;

public class QueryResult
{
    public int Code { get; set; }

    public int Count { get; set; }

    public object Data { get; set; }
}
