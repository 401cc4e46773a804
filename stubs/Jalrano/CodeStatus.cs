// Stand-in for the maker's unpublished framework (Jalrano): the status of a ResultValue.
namespace Jalrano;

public enum CodeStatus
{
    OK = 200,
    Success = 200,
    Fail = 400,
    Error = 500
}
