/*
 * Tutorial popup shown only on certain stages. Awake hides it, then activates it with one guide
 * object per stage (stage 2 shows guide 0, 6 shows 1, 9 shows 2, 16 shows 3) and all other guides
 * hidden. On any other stage it stays hidden. The submit button fires onComplete and then hides
 * the popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class GuidePopup : MonoBehaviour
    {
        public System.Action onComplete;

        [SerializeField]
        private GameObject[] guides;
        [SerializeField]
        private Button submitButton;
    
        private int index;

        private void Awake()
        {
            // Hides the popup first, so it appears only when ShowGuide matches the current stage.
            gameObject.SetActive(false);

            ShowGuide(index);

            submitButton.onClick.AddListener(() =>
            {

                // onComplete is invoked without a null check, so it must be assigned before the
                // button is pressed.
                onComplete.Invoke();
                gameObject.SetActive(false);
            });
        }

        private void ShowGuide(int index)
        {
            if (2 == Model.Level.GetCurrentStageLevel())
            {
                gameObject.SetActive(true);
                index = 0;
                // Activates only the guide whose position equals the chosen index and deactivates
                // the rest.
                for (int i = 0; i < guides.Length; i++)
                {
                    guides[i].SetActive(i == index);
                }
            }
            else if (6 == Model.Level.GetCurrentStageLevel())
            {
                gameObject.SetActive(true);
                index = 1;
                for (int i = 0; i < guides.Length; i++)
                {
                    guides[i].SetActive(i == index);
                }
            }
            else if (9 == Model.Level.GetCurrentStageLevel())
            {
                gameObject.SetActive(true);
                index = 2;
                for (int i = 0; i < guides.Length; i++)
                {
                    guides[i].SetActive(i == index);
                }
            }
            else if (16 == Model.Level.GetCurrentStageLevel())
            {
                gameObject.SetActive(true);
                index = 3;
                for (int i = 0; i < guides.Length; i++)
                {
                    guides[i].SetActive(i == index);
                }
            }
        }

    }
}
