namespace UniLib.DataDef
{
    /// <summary>
    /// A value handed to a module's action.
    /// </summary>
    public class MtdValue
    {
    }
}
