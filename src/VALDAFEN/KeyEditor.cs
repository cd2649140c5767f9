/*
 * Builds the key rebinding screen. At Start it instantiates one KeyWidget per action name from the
 * InputManager asset under the grid layout, and fills each widget with that action's current key.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VALDAFEN
{
    public class KeyEditor : MonoBehaviour
    {
        [SerializeField]
        KeyWidget keyWidgetPrefab;

        [SerializeField]
        GridLayoutGroup layout;

        void Start()
        {
            var keyNames = UnitySingleton<InputManager>.Instance.GetKeyNames();
            foreach(var key in keyNames)
            {
                var widget = Instantiate(keyWidgetPrefab, layout.transform);
                widget.SetWidget(UnitySingleton<InputManager>.Instance.GetKeyCode(key), key);
            }
        }
    }
}
