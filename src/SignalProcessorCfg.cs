/*
 * Holds one signal source's settings with defaults; the refresh loop reads IntervalTime and
 * RefreshInterval.
 */
using UniLib.DataDef;

namespace UniLib.Modules
{
    public class SignalProcessorCfg
    {
        public SignalProcessorCfg()
        {
            RefreshInterval=1;
            ModuleName="模块名称";
            SignalName="信号名称";
            // At 50 ms per value, each delivery holds 1000 / 50 = 20 values. Values outside 1 to
            // 1000 are refused when read from a file.
            IntervalTime = 50;
        }
        public string ModuleName { get; set; }

        public string SignalName { get; set; }
        /// <summary>
        /// 扫描周期
        /// </summary>
        public long IntervalTime { get; set; }
        /// <summary>
        /// 刷新周期
        /// </summary>
        public double RefreshInterval { get; set; }
        /// <summary>
        /// 信号CFG
        /// </summary>
        public SignalCfg SignalCfg { get; set; }
        /// <summary>
        /// 通道ID
        /// </summary>
        public int ChannelID { get; set; }
    }
}
