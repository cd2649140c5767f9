/*
 * Positions a key prompt under a world object on screen. The overloads narrow from an action name,
 * to its bound KeyCode, to the key's text. The last overload projects the object's position with
 * Character.Instance.Camera before setting the labels. Hide only blanks both texts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VALDAFEN
{
    public class KeyDisplay : UnitySingleton<KeyDisplay>
    {
        [SerializeField]
        Text key;
        [SerializeField]
        Text action;

        [SerializeField]
        float yOffset;

        private void Start()
        {
            Hide();
        }
        public void Display(string keyName, GameObject gameObject)
        {
            // The action name serves both as the key lookup and as the displayed action label.
            Display(UnitySingleton<InputManager>.Instance.GetKeyCode(keyName), keyName, gameObject);
        }
        public void Display(KeyCode keyCode, string actionName, GameObject gameObject)
        {
            Display(keyCode.ToString(), actionName, gameObject);
        }
        public void Display(string keyName, string actionName, GameObject gameObject, float extraYOffset = 0)
        {
            var position = gameObject.transform.position;
            var screenPos = Character.Instance.Camera.WorldToScreenPoint(position);
            // Screen y grows upward, so subtracting yOffset plus extraYOffset puts the prompt
            // below the object's projected point.
            screenPos.y -= yOffset + extraYOffset;
            key.text = keyName;
            action.text = actionName;
            transform.position = screenPos;
            // The parameter hides the component's own gameObject, so this activates the object
            // passed in, not the prompt.
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            key.text = string.Empty;
            action.text = string.Empty;
        }
    }
}
