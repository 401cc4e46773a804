/*
 * Holds one settings group: its key and the name-to-value pairs under it.
 */
using System.Collections.Generic;

namespace Jalrano.AdminApplication.Infrastructure.Service.BConfig
{
    public class BConfigGroupModel
    {
        public string GroupKey { get; set; }
        public Dictionary<string, string> Data { get; set; }
    }
}
