/*
 * A lazily created single instance holds a list of external links. AddLink ignores a link already
 * present, judged by the list's equality check, and DeleteLink removes a matching link.
 */
using System.Collections.Generic;

namespace FenveFen
{
    /// <summary>
    /// Keeps the open external links.
    /// </summary>
    public class ExternalLinksManager
    {
        #region Globals
        private static ExternalLinksManager m_Instance;

        public static ExternalLinksManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new ExternalLinksManager();
                }
                return m_Instance;
            }
        }

        private readonly List<IExternalLink> m_Links = new List<IExternalLink>();
        #endregion

        #region Methods
        public void AddLink(IExternalLink link)
        {
            // The Contains check keeps each link at most once, so a single DeleteLink fully
            // removes it.
            if (!m_Links.Contains(link))
            {
                m_Links.Add(link);
            }
        }

        public void DeleteLink(IExternalLink link)
        {
            m_Links.Remove(link);
        }
        #endregion
    }
}
