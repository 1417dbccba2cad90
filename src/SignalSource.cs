using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UniLib.Common;
using UniLib.DataDef;
using UniLib.Logger;

namespace UniLib.Modules
{
    public class SignalSource : IModule,ISignalSource
    {
        public double baseline=0;
        public string SignalName { get { return SignalProcessorCfg.SignalName; } }
        public long IntervalTime { get { return SignalProcessorCfg.IntervalTime; } }
        public long BeginTime { get { return beginTime; } }
        public List<double> Datas { get { return dataList; } }

        // Define the event 
        public event SignalDataFunc? SignalReceived;

        SignalCfg GetSignalCfg() 
        {
            return SignalProcessorCfg.SignalCfg;
        }

        List<double> dataList = new List<double>(); 
        ConcurrentQueue<double> concurrentQueue=new ConcurrentQueue<double>();

        #region IModule 成员
        /// <summary>
        /// IModule配置信息
        /// </summary>
        public ISysCtrl? SysCtrl { get; set; }

        /// <summary>
        /// IModule配置信息
        /// </summary>
        public IModule? Parent { get; set; }
        /// <summary>
        /// IModule配置信息
        /// </summary>
        public string SN { get; set; }

        /// <summary>
        /// IModule配置信息
        /// </summary>
        public event ModuleDef.DataChangedFunc DataChanged;
        /// <summary>
        /// IModule配置信息
        /// </summary>
        public event ModuleDef.ModuleStateFunc StateChanged;

        /// <summary>
        /// 获取子模块
        /// </summary>
        public List<IModule> GetChildren()
        {
            return null;
        }

        /// <summary>
        /// 获取状态参数
        /// </summary>
        public DataStruct GetData(string key)
        {
            return null;
        }

        /// <summary>
        /// 获取模块支持的错误项
        /// </summary>
        /// <returns></returns>
        public List<ErrorCfg> GetErrorCfgs()
        {
            return new List<ErrorCfg>();
        }

        /// <summary>
        /// 获取模块支持的动作项
        /// </summary>
        public List<MtdItem> GetMtdItems()
        {
            return new List<MtdItem>();
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        public string GetName()
        {
            return SignalProcessorCfg.ModuleName;
        }

        /// <summary>
        /// 获取运行状态
        /// 只有RUN，才运行
        /// </summary>
        public ModuleState GetState()
        {
            return ModuleState.RUN;
        }

        /// <summary>
        /// 获取模块的版本
        /// </summary>
        public string GetVersion()
        {
             return "V20240105";
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public bool Init(string sysCfg, string usrCfg)
        {
            try
            {
                if (File.Exists(sysCfg))
                {
                    // An existing file is read and its values used as-is; an IntervalTime outside 1 to
                    // 1000 is refused, as the refresh loop cannot work with it.
                    SignalProcessorCfg = mConfig.XmlRead<SignalProcessorCfg>(sysCfg, false);
                    if (SignalProcessorCfg.IntervalTime < 1 || SignalProcessorCfg.IntervalTime > 1000)
                    {
                        throw new InvalidDataException("IntervalTime must lie between 1 and 1000");
                    }
                    return true;
                }
                else
                {
                    SignalProcessorCfg = new SignalProcessorCfg();
                    // A missing file is created with the defaults so later runs find one to edit.
                    mConfig.XmlWrite(sysCfg, SignalProcessorCfg, null);
                    return true;
                }
             }
            catch (System.Exception ex)
            {
                Log.Error(ex);
            }
            return false;
        }
        /// <summary>
        /// 开始执行
        /// </summary>
        public void Run()
        {
            // Fire-and-forget loop that never ends; a fault that ends it is logged. Calling Run twice
            // starts two consumers on the same queue and list.
            Task.Run(RefreshSignal).ContinueWith(t => Log.Error(t.Exception!), TaskContinuationOptions.OnlyOnFaulted);
        }

        private long beginTime { get; set; } = 0;
        private async Task RefreshSignal()
        {
            // Sleep between drains of the queue; values arriving in between are processed together
            // on the next pass.
            var delayTime=TimeSpan.FromSeconds(SignalProcessorCfg.RefreshInterval);
            // Values kept per delivery, one second's worth: 1000 / 50 ms gives 20. Init keeps
            // IntervalTime within 1 to 1000, so this is at least 1.
            int subLen = (int)(1000/SignalProcessorCfg.IntervalTime);
            int cnt = 0;
            while(true)
            {
                while (concurrentQueue.TryDequeue(out var value))
                {
                    // The time advances one scan period per dequeued value, so it counts values
                    // consumed rather than wall-clock time.
                    beginTime+=SignalProcessorCfg.IntervalTime;
                    dataList.Add(value);
                   
                    // Every subLen values the list is trimmed, with or without a listener, so it
                    // stays bounded.
                    if (++cnt >= subLen)
                    {
                        cnt=0;
                        // Trims the list to the newest subLen values before notifying. A listener
                        // that throws is logged and does not end the loop.
                        dataList.RemoveRange(0,dataList.Count - subLen);
                        try
                        {
                            SignalReceived?.Invoke(this);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex);
                        }
                        
                    }
                }
                await Task.Delay(delayTime);
            }
        }
        /// <summary>
        /// 设定数据范围
        /// </summary>
        public bool SetDataRange(string key, double Min, double Max)
        {
            return false;
        }

        /// <summary>
        /// 赋于执行模块我的下级的所有执行模块，当前，所有内部模块都用外部模块的执行块
        /// </summary>
        /// <param name="modules">模块集</param>
        public void SetModules(List<IModule> modules)
        {

        }

        /// <summary>
        /// 设置执行值
        /// </summary>
        public bool SetMtdValue(MtdValue value)
        {
            return false;
        }

        /// <summary>
        /// 设置运行状态
        /// </summary>
        public void SetRunState(RUNState state)
        {
        }

        #endregion
        double SignalValue { get; set; } = 0;

        /// <summary>
        /// 模块配置
        /// </summary>
        public SignalProcessorCfg SignalProcessorCfg { get;  set; }

        /// <summary>
        /// set baseline
        /// </summary>
        public void SetBaseLine(bool value) 
        {
            if(!value)
            {
                baseline = 0;
            }
            else
            {
               if(Datas.Count >0)
               {
                    // Uses the last raw value passed to AddValue, not a queued or averaged one,
                    // and only after at least one value has been delivered to the list.
                    baseline = SignalValue; 
               }
            }
        }
        

        public void AddValue(double value)
        {
            SignalValue = value;
            // Keeps the queue near 1000 entries by dropping the oldest value when full; the check
            // and dequeue are separate steps, so concurrent callers can briefly exceed it.
            if(concurrentQueue.Count> 1000)
            {
               concurrentQueue.TryDequeue(out _);
            }
            // The baseline in effect at enqueue time is subtracted, so changing it does not alter
            // values already queued.
            concurrentQueue.Enqueue(value-baseline);
        }


    }
}
