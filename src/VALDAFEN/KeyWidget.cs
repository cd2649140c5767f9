/*
 * One row of the rebinding screen. Clicking its button starts listening, and the next key pressed
 * is written to the InputManager under this row's action name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace VALDAFEN
{

    public class KeyWidget : MonoBehaviour
    {
        Button button;
        Text keyDisplay;
        Text keyName;
        bool boundSelected;
        public void SetWidget(KeyCode keyCode, string keyName)
        {
            button = GetComponentInChildren<Button>();
            button.onClick.AddListener(OnButtonClicked);
            keyDisplay = button.GetComponentInChildren<Text>();
            keyDisplay.text = keyCode.ToString();

            // This label's text is later used as the action name for GetKeyCode and SetKeyCode, so
            // it has to stay the exact key name.
            this.keyName = GetComponentInChildren<Text>();
            this.keyName.text = keyName;

            UpdateDisplay();
        }

        void Update()
        {
            if (!boundSelected)
                return;


            // While listening, every KeyCode value is checked each frame. The first one found
            // pressed in that frame is bound, and the rest are ignored.
            foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(kcode))
                {
                    UnitySingleton<InputManager>.Instance.SetKeyCode(keyName.text, kcode);
                    UpdateDisplay();
                    boundSelected = false;
                    return;
                }
            }

        }
        void OnButtonClicked()
        {
            boundSelected = true;
            // Placeholder shown until a key is pressed.
            keyDisplay.text = "--";
        }
        void UpdateDisplay()
        {
            keyDisplay.text = UnitySingleton<InputManager>.Instance.GetKeyCode(keyName.text).ToString();
        }

        
    }
}
