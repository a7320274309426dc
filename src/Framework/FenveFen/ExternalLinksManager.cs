using System.Collections.Generic;

namespace FenveFen
{
    /// <summary>
    /// Keeps the open external links; opening one closes the other non-static ones.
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
            // Closing a view may delete its link, so walk over a copy.
            List<IExternalLink> others = new List<IExternalLink>(m_Links);
            for (int i = 0; i < others.Count; i++)
            {
                if (others[i] != link && !others[i].IsStatic)
                {
                    m_Links.Remove(others[i]);
                    ((IExternalLinkView)others[i]).Show(false);
                }
            }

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
