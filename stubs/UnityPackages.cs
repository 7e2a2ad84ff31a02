// Stand-ins for Unity's packages, not the packages themselves: UI, EventSystems, SceneManagement,
// the Input System and TextMesh Pro, with only the members that src/, play/ and tests/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        private void Awake() => current = this;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are built in code by the builders that the start registers by build index; an
    /// index with none loads an empty scene.
    /// </summary>
    public static class SceneManager
    {
        public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            public bool performed;
            public object value;
            public T ReadValue<T>() => (T)value;
        }
    }

    /// <summary>
    /// actionEvents is the inspector's Events list: each action's handlers.
    /// </summary>
    public class PlayerInput : Component
    {
        public Dictionary<string, Action<InputAction.CallbackContext>> actionEvents = new Dictionary<string, Action<InputAction.CallbackContext>>();
    }

    public class PlayerInputManager : Component
    {
        public GameObject playerPrefab;
        private bool joiningDisabled;

        public PlayerInput JoinPlayer()
        {
            if (joiningDisabled)
            {
                return null;
            }
            var joined = Instantiate(playerPrefab, playerPrefab.transform.position, playerPrefab.transform.rotation).GetComponent<PlayerInput>();
            gameObject.SendMessage("OnPlayerJoined", joined);
            return joined;
        }

        public void DisableJoining() => joiningDisabled = true;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
        public void SetText(string sourceText) => text = sourceText;
    }
}
