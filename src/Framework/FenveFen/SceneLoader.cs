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
        /// Loads the scene (after delay real seconds when delay is above 0).
        /// </summary>
        public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Default, float delay = -1, LoadSceneMode mode = LoadSceneMode.Single)
        {
            StartCoroutine(LoadScene(scene.ToString(), delay, mode));
        }

        private IEnumerator LoadScene(string sceneName, float delay, LoadSceneMode mode)
        {
            if (delay > 0)
            {
                yield return StartCoroutine(Utils.WaitForRealSeconds(delay));
            }

            AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName, mode);
            while (!operation.isDone)
            {
                RaiseProgress(operation.progress);
                yield return null;
            }

            RaiseProgress(1f);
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
