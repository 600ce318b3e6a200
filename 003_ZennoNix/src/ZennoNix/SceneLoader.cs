/*
 * Stores static parameters for the next scene, then loads that scene by name; once the bug report
 * screen is requested, every later load request is ignored.
 */
using UnityEngine;
using Minigame;

namespace ZennoNix
{
    /// <summary>
    /// Handles transitions between scenes: minigame, management etc.
    /// </summary>
    public class SceneLoader
    {
        public class ManagementSceneParams
        {
        }

        /// <summary>
        /// Set before the load so that the management scene can read it after loading.
        /// </summary>
        public static ManagementSceneParams Params { get; private set; }
        private static MiniGameParams m_gameParams;

        /// <summary>
        /// Set only by ShowBugReportScreen and never reset, so it blocks all four load methods for
        /// the rest of the run.
        /// </summary>
        private static bool m_preventFutureSceneLoading = false;

        public static void LoadManagementScene(ManagementSceneParams loadParams)
        {
            if(m_preventFutureSceneLoading) return;
            Params = loadParams;
            Application.LoadLevel("managementBootstrap");
        }


        public static MiniGameParams GameParams
        {
            get { return m_gameParams; }
        }

        public static void LaunchMiniGame(MiniGameParams gameParams)
        {
            if (m_preventFutureSceneLoading) return;

            m_gameParams = gameParams;
            Application.LoadLevel("minigameBootstrap");
        }

        public static void LoadLoginLevel()
        {
            if (m_preventFutureSceneLoading) return;

            Application.LoadLevel("login");
        }

        public static void ShowBugReportScreen()
        {
            if (m_preventFutureSceneLoading) return;

            // Set before loading so that a second call, or any other load request, is dropped.
            m_preventFutureSceneLoading = true;
            Application.LoadLevel("bugReport");
        }
    }
}
