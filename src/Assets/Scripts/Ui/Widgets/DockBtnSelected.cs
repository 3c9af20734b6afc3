/*
 * Shows or hides a tutorial hand on a dock button. SetActive instantiates the hand prefab into the
 * holder the first time the hand is shown. After that it only toggles the holder, reusing the same
 * hand.
 */
using UnityEngine;

namespace Assets.Scripts.Ui.Widgets
{
	public class DockBtnSelected : MonoBehaviour
	{
		public GameObject TutorialHandHolder;

		private const string HandTutorialPrefab = "UI/Views/Tutorial/HandTutorial";
		private GameObject _tutorialHand;

		public void Start()
		{
		}

		private void LoadTutorialHand()
		{
			var prefab = Resources.Load<GameObject>( HandTutorialPrefab );
			_tutorialHand = Instantiate( prefab );
			_tutorialHand.transform.SetParent( TutorialHandHolder.transform, false );
		}
		
		public void SetActive(bool showHand)
		{
			if (showHand && _tutorialHand == null)
			{
				LoadTutorialHand();
			}
			
			TutorialHandHolder.SetActive(showHand);
		}
	}
}
