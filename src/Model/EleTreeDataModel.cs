/*
 * Describes one node of a display tree, with an id, a label, a name, attributes and a nested list
 * of child nodes of the same type.
 */
using System.Collections.Generic;

namespace Jalrano.AdminApplication.Model
{
    public class EleTreeDataModel
    {
        public string Id { get; set; }
        /// <summary> 显示名称 </summary>
        public string Label { get; set; }

        public string Name { get; set; }
        /// <summary> 子集 </summary>
        public List<EleTreeDataModel> Children { get; set; }

        public string Attributes { get; set; }
    }
}
