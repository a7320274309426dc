namespace FenveFen
{
    /// <summary>
    /// Shows or closes the view; ExternalLinksManager calls Show(false) to close it.
    /// </summary>
    public interface IExternalLinkView
    {
        void Show(bool param);
    }
}
