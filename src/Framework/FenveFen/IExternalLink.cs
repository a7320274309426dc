namespace FenveFen
{
    /// <summary>
    /// An open view that leads out of the game (settings with links and the like).
    /// </summary>
    public interface IExternalLink
    {
        bool IsStatic { get; }
    }
}
