using System.Collections.Generic;
using UniLib.DataDef;

namespace UniLib.Common
{
    /// <summary>
    /// A module the host loads: it calls Init and Run, then talks to it through these members.
    /// </summary>
    public interface IModule
    {
        ISysCtrl? SysCtrl { get; set; }
        IModule? Parent { get; set; }
        string SN { get; set; }
        event ModuleDef.DataChangedFunc DataChanged;
        event ModuleDef.ModuleStateFunc StateChanged;
        List<IModule> GetChildren();
        DataStruct GetData(string key);
        List<ErrorCfg> GetErrorCfgs();
        List<MtdItem> GetMtdItems();
        string GetName();
        ModuleState GetState();
        string GetVersion();
        bool Init(string sysCfg, string usrCfg);
        void Run();
        bool SetDataRange(string key, double Min, double Max);
        void SetModules(List<IModule> modules);
        bool SetMtdValue(MtdValue value);
        void SetRunState(RUNState state);
    }
}
