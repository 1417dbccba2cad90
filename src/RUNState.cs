namespace UniLib.DataDef
{
    /// <summary>
    /// The run state the host sets on a module.
    /// </summary>
    public enum RUNState
    {
    }
}
