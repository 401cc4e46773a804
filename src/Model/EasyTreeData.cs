namespace Jalrano.AdminApplication.Model
{
    /// <summary>
    /// 树节点
    /// </summary>
    public class EasyTreeData
    {
        public EasyTreeData()
        {
        }

        public EasyTreeData(string id, string text, string iconCls, string state)
        {
            Id = id;
            Text = text;
            IconCls = iconCls;
            State = state;
        }

        public string Id { get; set; }
        /// <summary> 显示名称 </summary>
        public string Text { get; set; }
        /// <summary> 图标 </summary>
        public string IconCls { get; set; }
        /// <summary> 展开状态 </summary>
        public string State { get; set; }
        /// <summary> 选中 </summary>
        public bool Checked { get; set; }
        /// <summary> 节点类型(0:菜单 1:按钮) </summary>
        public string Attributes { get; set; }
        /// <summary> 子集 </summary>
        public List<EasyTreeData> Children { get; set; } = new List<EasyTreeData>();
    }
}
