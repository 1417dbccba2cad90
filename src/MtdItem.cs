namespace UniLib.DataDef
{
    /// <summary>
    /// An action a module offers.
    /// </summary>
    public class MtdItem
    {
    }
}
