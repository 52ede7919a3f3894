using System.Collections.Generic;

namespace ElvaTia.Extends.Iot01.Device
{
    //采集协议
    public class CollectionProtocol
    {
        /// <summary>
        /// 协议ID
        /// </summary>
        public int  ProtocolID { get; set; }
        /// <summary>
        ///参数表参数项
        /// </summary>
        /// <remarks>
        /// [0] 名称
        /// [1] 参数值（字符形式）
        /// </remarks>
        public List<string[]> Parameters = new List<string[]>();
        /// <summary>
        /// 指令列表
        /// </summary>
        public List<CollectionCommand> Commands = new List<CollectionCommand>();
    }
    //命令
    public class Command
    {
        /// <summary>
        /// 命令类型名称
        /// </summary>
        public string CommandType { get; set; }
        /// <summary>
        ///参数表参数项
        /// </summary>
        /// <remarks>
        /// [0] 名称
        /// [1] 参数值（字符形式）
        /// </remarks>
        public List<string[]> Parameters = new List<string[]>();
    }
    //采集指令
    public class CollectionCommand:Command
    {
        /// <summary>
        /// 命令Id
        /// </summary>
        public int CommandId { get; set; }
    }
    //下装指令
    public class ReleaseCommand : Command
    {
        /// <summary>
        /// 关联的采集指令列表
        /// </summary>
        public List<int> CollectionCommandIds = new List<int>();
    }
}
