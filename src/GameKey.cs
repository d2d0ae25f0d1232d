using UnityEngine;

public class GameKey : MonoBehaviour {

	/// <summary>
	/// Searched for again on each access, so it finds whichever button is in the current scene, or
	/// null.
	/// </summary>
	public MoreGameButton hideOne
	{
		get
		{
			return FindObjectOfType<MoreGameButton>();	
		}
	}



	void Start () {
		
		// Kept across scene loads so the back key works on every scene.
		DontDestroyOnLoad(gameObject);
	}



	public virtual void Update()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// Hides the more-games button while the exit dialog is open and shows it again
				// when it closes.
				// Taken before the button is hidden: the search skips inactive objects.
				MoreGameButton shown = hideOne;
				BackWindow back =	Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow",WindowAnimationType.ScaleFromCenter,
					()=>{

						if (hideOne)
						{
							hideOne.gameObject.SetActive(false);	
						}


					},null,()=>{

						if (shown)
						{
							shown.gameObject.SetActive(true);
						}

					}, true);
				back.SetBgAndClick(BackType.ExitGame, "");

			}
		}
	}
}
