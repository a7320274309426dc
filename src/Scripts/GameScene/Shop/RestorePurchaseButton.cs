/*
 * Button handler whose clicks call Action; Start deactivates the object the first time it runs.
 */
using UnityEngine;

namespace FenveFen
{
    public class RestorePurchaseButton : ButtonClickHandler
    {
        void Start()
        {
            gameObject.SetActive(false);
        }

        void Action()
        {
        }

        protected override void OnButtonClick()
        {
            Action();
        }
    }
}
