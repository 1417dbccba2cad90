namespace UniLib.DataDef
{
    /// <summary>
    /// A module's state; a module runs only in RUN.
    /// </summary>
    public enum ModuleState
    {
        RUN
    }
}
