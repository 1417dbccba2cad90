namespace UniLib.DataDef
{
    /// <summary>
    /// An error a module can report.
    /// </summary>
    public class ErrorCfg
    {
    }
}
