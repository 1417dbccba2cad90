namespace UniLib.Common
{
    /// <summary>
    /// The host's system control, handed to a module by the host.
    /// </summary>
    public interface ISysCtrl
    {
    }
}
