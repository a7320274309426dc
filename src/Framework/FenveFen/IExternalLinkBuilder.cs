namespace FenveFen
{
    /// <summary>
    /// Registers the view with ExternalLinksManager when it opens and removes it when it closes.
    /// </summary>
    public interface IExternalLinkBuilder
    {
        void CreateLink();
        void DestroyLink();
    }
}
