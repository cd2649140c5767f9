/*
 * Sets up the main menu at Start: play loads the scene named by gameSceneName, quit closes the
 * application, and the cursor is made visible and confined to the window. The credits and option
 * buttons, background and title are only held as references here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace VALDAFEN
{
    public class MainMenu : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        string gameSceneName;

        [Space]
        [Header("Data")]
        [SerializeField]
        Image background;
        [SerializeField]
        Text title;
        [SerializeField]
        Button playButton;
        [SerializeField]
        Button creditsButton;
        [SerializeField]
        Button optionButton;
        [SerializeField]
        Button quitButton;

        void Start()
        {
            playButton.onClick.AddListener(() =>
            {
                SceneManager.LoadScene(gameSceneName);
            });
            quitButton.onClick.AddListener(() =>
            {
                // Application.Quit has no effect inside the Unity editor.
                Application.Quit();
            });

            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.Confined;
        }
    }
}
