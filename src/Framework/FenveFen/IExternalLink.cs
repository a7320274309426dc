namespace FenveFen
{
    /// <summary>
    /// An open view that leads out of the game (settings with links and the like).
    /// A static one stays open when another opens.
    /// </summary>
    public interface IExternalLink
    {
        bool IsStatic { get; }
    }
}
