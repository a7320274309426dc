using System.Collections.Generic;

namespace FenveFen
{
    /// <summary>
    /// Values handed from one scene to the next.
    /// </summary>
    public static class BufferManager
    {
        #region Types
        public enum Vars
        {
            CabinetFromMenu
        }
        #endregion

        #region Globals
        private static readonly Dictionary<Vars, object> m_Vars = new Dictionary<Vars, object>();
        #endregion

        #region Methods
        public static void SetVar(Vars var, object value)
        {
            m_Vars[var] = value;
        }

        /// <summary>
        /// The value set last; a var never set reads as false.
        /// </summary>
        public static object GetVar(Vars var)
        {
            object value;
            if (m_Vars.TryGetValue(var, out value))
            {
                return value;
            }
            return false;
        }
        #endregion
    }
}
