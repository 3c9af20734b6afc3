/*
 * Unity component holding a reference to the Text that shows an age.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Scripts.Ui.Screens.PolicyAndService
{
    public class AgeNumberView : MonoBehaviour
    {
        public Text ageValue;
    }
}
