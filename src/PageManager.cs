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

			// A default or empty user name opens page 4; any other name opens page 1.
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
			// While a slide runs, both the outgoing and the incoming page move left by their own
			// xSpeed each frame. The slide ends when the incoming page reaches x 0, where it is
			// clamped.
			if (curentPageNum != setPageNum)
			{
				var plClr = Pages[curentPageNum];
				var pos = plClr.trPage.localPosition;
				
				var newpos = pos.x - plClr.xSpeed;
				plClr.trPage.localPosition = new Vector3(newpos, pos.y, pos.z);
				
				var plInd = Pages[setPageNum];
				var posInd = plInd.trPage.localPosition;
				
				var newposInd = posInd.x - plInd.xSpeed;
				if (posInd.x <= 0)
				{
					newposInd = 0;
					curentPageNum = setPageNum;
				}

				plInd.trPage.localPosition = new Vector3(newposInd, posInd.y, posInd.z);
			}
		}

		public void SetPage(int iSetPageNum)
		{
			var newInd = Pages[iSetPageNum];
			// Places the incoming page off screen to the right (screen width plus its offset) so
			// Update can slide it in.
			newInd.trPage.localPosition = new Vector3(Screen.width + newInd.xFromCamera, newInd.trPage.localPosition.y, 1f);
			newInd.objPage.SetActive(true);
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
				// Looks up the Transform on first access, then reuses it.
				if (mtrPage == null)
				{
					mtrPage = objPage.GetComponent<Transform>();			
				}
				return mtrPage;
			}
		}


}
