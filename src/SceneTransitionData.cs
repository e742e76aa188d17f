using UnityEngine;

namespace DungeonLevels
{
    /// <summary>
    /// Carries the choices made in the main menu into the game. The first instance survives scene
    /// loads; a later one removes only this component.
    /// </summary>
    public class SceneTransitionData : MonoBehaviour
    {
        public static SceneTransitionData Instance { get; private set; }

        public bool UseTwoHandedControls;

        private void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(this);
            }
            else
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }
    }
}
