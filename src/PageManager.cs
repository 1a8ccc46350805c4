/*
 * Slides menu pages in from the right. SetPage parks the target page one screen width plus its
 * xFromCamera to the right and activates it. Update then shifts the current and the target page
 * left by their own xSpeed each frame until the target passes zero, where it is snapped to zero
 * and becomes the current page. Start opens page 4 for a default or empty user name, and page 1
 * otherwise.
 */
using UnityEngine;

[System.Serializable]
public class PageManager : MonoBehaviour 
{
		[SerializeField]Page [] Pages;
		public int curentPageNum = 0;
		public Animator animPage;
		int setPageNum = 0;

		void Start()
		{

			if (GlobalGameSettings.MainState.msUserName == "Player" ||
			    GlobalGameSettings.MainState.msUserName == string.Empty)
			{
				SetPage (4);			
			} else 
			{
				SetPage (1);
			}
		}

		void Update()
		{
			if (curentPageNum != setPageNum)
			{
				var oldPage = Pages[curentPageNum];
				var pos = oldPage.trPage.localPosition;
				
				var newpos = pos.x - oldPage.xSpeed;
				oldPage.trPage.localPosition = new Vector3(newpos, pos.y, pos.z);
				
				var newPage = Pages[setPageNum];
				var posInd = newPage.trPage.localPosition;
				
				var newposInd = posInd.x - newPage.xSpeed;
				// The test uses the position from before this frame's step, so the page can
				// overshoot once: at x 0.5 with speed 1 it moves to -0.5, and the next frame snaps
				// it to 0.
				if (posInd.x <= 0)
				{
					newposInd = 0;
					curentPageNum = setPageNum;
				}

				newPage.trPage.localPosition = new Vector3(newposInd, posInd.y, posInd.z);
			}
		}

		public void SetPage(int iSetPageNum)
		{
			var newPage = Pages[iSetPageNum];
			newPage.trPage.localPosition = new Vector3(Screen.width + newPage.xFromCamera, newPage.trPage.localPosition.y, 1f);
			newPage.objPage.SetActive(true);
			setPageNum = iSetPageNum;
		}

		public void ShowAnimPage ()
		{
			animPage.SetTrigger ("showPage");
		}

		// The Play button: loads the game scene, build index 2.
		public void ToGame ()
		{
			Application.LoadLevel(2);
		}
}

[System.Serializable]
public class Page
{
		public GameObject objPage;
		public float xFromCamera;
		public float xSpeed;

		Transform mtrPage;
		public Transform trPage
		{
			get
			{
				if (mtrPage == null)
				{
					mtrPage = objPage.GetComponent<Transform>();			
				}
				return mtrPage;
			}
		}


}
