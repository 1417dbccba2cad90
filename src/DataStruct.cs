namespace UniLib.DataDef
{
    /// <summary>
    /// A state value of a module.
    /// </summary>
    public class DataStruct
    {
    }
}
