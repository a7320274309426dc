namespace FenveFen
{
    /// <summary>
    /// Shows or closes the view.
    /// </summary>
    public interface IExternalLinkView
    {
        void Show(bool param);
    }
}
