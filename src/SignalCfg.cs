namespace UniLib.DataDef
{
    /// <summary>
    /// A signal's settings, kept in the module's settings file.
    /// </summary>
    public class SignalCfg
    {
    }
}
