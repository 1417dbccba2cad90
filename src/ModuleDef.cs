using UniLib.Common;

namespace UniLib.DataDef
{
    /// <summary>
    /// The events a module raises.
    /// </summary>
    public class ModuleDef
    {
        public delegate void DataChangedFunc(IModule module, string key);
        public delegate void ModuleStateFunc(IModule module, ModuleState state);
    }
}
