using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FenveFen
{
    /// <summary>
    /// Loads the scenes and reports the loading progress. Kept alive across scenes.
    /// </summary>
    public class SceneLoader : MonoBehaviour
    {
        #region Types
        public enum TransitionMethod
        {
            Default
        }

        public delegate void ProgressCallback(float progress);
        #endregion

        #region Events
        /// <summary>
        /// Raised each frame while a scene loads, and with 1 when it has loaded.
        /// </summary>
        public static event ProgressCallback OnLoadProgressChange;
        #endregion

        #region Globals
        public static SceneLoader Instance { get; private set; }

        public Scenes first_scene = Scenes.MainMenu;

        [SerializeField] private GameObject m_LoadingView;
        #endregion

        #region Monobehaviour
        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the scene, the loading view shown while it loads.
        /// </summary>
        public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Default, float delay = -1, LoadSceneMode mode = LoadSceneMode.Single)
        {
            StartCoroutine(LoadScene(scene.ToString(), mode));
        }

        private IEnumerator LoadScene(string sceneName, LoadSceneMode mode)
        {
            m_LoadingView.SetActive(true);
            AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName, mode);
            while (!operation.isDone)
            {
                RaiseProgress(operation.progress);
                yield return null;
            }

            RaiseProgress(1f);
            m_LoadingView.SetActive(false);
        }

        private static void RaiseProgress(float progress)
        {
            if (OnLoadProgressChange != null)
            {
                OnLoadProgressChange(progress);
            }
        }
        #endregion
    }
}
