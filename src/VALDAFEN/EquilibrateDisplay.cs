/*
 * Two text labels reached through the singleton Instance. Showing one side hides the other first,
 * so calls through these methods leave at most one label visible, and Hide turns both off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VALDAFEN
{
    public class EquilibrateDisplay : UnitySingleton<EquilibrateDisplay>
    {
        [SerializeField]
        Text leftDisplay;
        [SerializeField]
        Text rightDisplay;

        public void DisplayLeft(string left)
        {
            HideRight();
            leftDisplay.text = left;
            leftDisplay.gameObject.SetActive(true);
        }
        public void DisplayRight(string right)
        {
            HideLeft();
            rightDisplay.text = right;
            rightDisplay.gameObject.SetActive(true);
        }
        public void Hide()
        {
            HideLeft();
            HideRight();
        }

        void HideLeft()
        {
            leftDisplay.gameObject.SetActive(false);
        }
        void HideRight()
        {
            rightDisplay.gameObject.SetActive(false);
        }
    }
}
