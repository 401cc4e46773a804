/*
 * Builds a date range from a JSON array node, parsing the element at index 0 as the start date and
 * index 1 as the end date with DateTime.Parse.
 */
using Jalrano.AdminApplication.Model;
using System;
using System.Text.Json.Nodes;
using static Dapper.SqlMapper;
namespace Jalrano.AdminApplication.Extensions
{
    public static class DataCommon
    {
        public static DateRangeModel GetDate(this JsonNode jsonNode)
        {
            DateRangeModel dateRange = new DateRangeModel();
            var array = jsonNode as JsonArray;
            // Only the first two elements are read; any further entries are ignored.
            dateRange.StartDate = System.DateTime.Parse(array[0].ToString());
            dateRange.EndDate = System.DateTime.Parse(array[1].ToString());
            return dateRange;
        }
    }
}
