namespace UniLib.DataDef
{
    /// <summary>
    /// A module's state; a module runs only in RUN.
    /// </summary>
    public enum ModuleState
    {
        RUN
    }

    /// <summary>
    /// The run state the host sets on a module.
    /// </summary>
    public enum RUNState
    {
    }

    /// <summary>
    /// A signal's settings, kept in the module's settings file.
    /// </summary>
    public class SignalCfg
    {
    }

    /// <summary>
    /// A state value of a module.
    /// </summary>
    public class DataStruct
    {
    }

    /// <summary>
    /// An error a module can report.
    /// </summary>
    public class ErrorCfg
    {
    }

    /// <summary>
    /// An action a module offers.
    /// </summary>
    public class MtdItem
    {
    }

    /// <summary>
    /// A value handed to a module's action.
    /// </summary>
    public class MtdValue
    {
    }
}
