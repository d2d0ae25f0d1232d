/*
 * Launch screen: pulses anim up to 1.2 scale and back forever and reports the studio screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;


public class LauchManager : MonoBehaviour {
	public Transform anim;

	// Use this for initialization
	void Start () {
		anim.DOScale(1.2f, 1f).SetLoops(-1, LoopType.Yoyo);

		EventHelper.sendScreenEvent(EventHelper.ScreenName_Studio);
		// Once the network check calls back, it waits five seconds and loads HomePage; the
		// callback's argument is ignored.
		PluginManager.Instance.AddNetworkCheckCallBack((obj) => {

			StartCoroutine(Load());	
		});

	}

	IEnumerator Load()
	{
		yield return new WaitForSeconds(5);
		SceneManager.LoadScene("HomePage");
	}

	

}
