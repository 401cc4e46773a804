// Stand-in for the maker's unpublished framework (Jalrano): the answer every route returns.
namespace Jalrano;

public class ResultValue
{
    /// <summary> A new answer, successful until its Code is set otherwise. </summary>
    public static ResultValue Current => new ResultValue();

    public CodeStatus Code { get; set; } = CodeStatus.OK;

    public string Msg { get; set; }

    public object Data { get; set; }

    /// <summary> Marks the answer failed when n, a count of saved or removed rows, is 0 or less. </summary>
    public void Result(int n)
    {
        if (n <= 0)
        {
            Code = CodeStatus.Fail;
        }
    }
}
