/*
 * Checks that ToTable turns a JSON array of objects into one table row per object, in array order,
 * keyed by property name.
 */
using Jalrano.AdminApplication.Json;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

public class JsonTests
{
    [Fact]
    public void ToTable_reads_an_array_of_objects_into_rows()
    {
        var table = "[{\"name\":\"a\",\"count\":1},{\"name\":\"b\",\"count\":2}]".ToTable();
        Assert.Equal(2, table.Rows.Count);
        Assert.Equal("b", table.Rows[1]["name"]);
    }
}
