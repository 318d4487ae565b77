/*
 * Runs a full-screen loading overlay that blocks input, fades in and out through the TweenAlpha on
 * this object, and schedules scene loads. SetLoading shows and hides it. Each call cancels every
 * coroutine on this component, then starts only the ones it needs (DelayShow, DelayHide,
 * ShowRetry), so a later SetLoading call also cancels a pending DelayLoading. Background-less
 * shows are counted in loadingLayer, and a hide takes effect only once that count is back to zero.
 * If a show is not hidden within waitDuration, ShowRetry either offers a reload button or hides
 * the overlay with a message.
 */
using System.Collections;
using System.Collections.Generic;
using FullSerializer;
using UnityEngine.SceneManagement;
using Zi;
using UnityEngine;

public class LoadingView : MonoBehaviour {
	public GameObject bgParent;
	public GameObject tipParent;
	public GameObject plane;
	public GameObject[] merges;
	public GameObject[] mergesEffect;
	public ParticleSystem[] mergesPS;
	public GameObject BG;
	public GameObject boxParent;
	public GameObject backdrop;
	public GameObject reloadPanel;
	public GameObject reloadButton;
	/// <summary>
	/// Count of open background-less shows. Each such show adds one and each such hide subtracts
	/// one, never going below zero, and ShowRetry resets it to zero.
	/// </summary>
	int loadingLayer;
	
	/// <summary>
	/// Overwritten in Start with the TweenAlpha duration. It is used whole before a scene load and
	/// in halves to stage the show and hide steps.
	/// </summary>
	[HideInInspector]
	public float delayTime = 0.4f;
	
	public float waitDuration = 15f;
	public float minShowDuration = 3f;
	/// <summary>
	/// Time.time of the last fresh show; the hide branch measures the minimum display time from it.
	/// </summary>
	float lastShowTime;
	
	/// <summary>
	/// True from the moment a show activates bgParent until the last step of DelayHide, so it stays
	/// true during the fade-out.
	/// </summary>
	public bool isLoading {
		get { return bgParent.activeSelf; }
	}

	public int mergeIndex = -1;

	void Start () {
		float screenAspect = (float) Screen.height / Screen.width;
		FitWidthToScreenAspect fitWidth = boxParent.GetComponent<FitWidthToScreenAspect>();
		// Only a screen taller than the fit aspect plus its delta shrinks the particles. For
		// example, fitScreenAspect 1.78 on a 2.17 screen gives a scale of about 0.82, provided
		// delta is under 0.39.
		if(screenAspect > fitWidth.fitScreenAspect + fitWidth.delta) {
			float scale = fitWidth.fitScreenAspect / screenAspect;
			foreach(ParticleSystem ps in mergesPS) {
				if(ps != null)
					ps.startSize *= scale;
			}
		}

		reloadButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnReload)); 
		// Ties every staging delay to the fade length, so changing the tween's duration changes
		// each wait in this class.
		delayTime = GetComponent<TweenAlpha>().duration;
	}
	
	public void SetLoading(bool value, bool hasBG = true, bool isLogin = false) {
		// layer for without bg
		if(!hasBG)	
			loadingLayer = Mathf.Max(0, loadingLayer + (value ? 1 : -1));

		// A hide is ignored while background-less requests are still open, and leaves the
		// pending retry and load running.
		if(!value && loadingLayer != 0) return;

		// Cancels any pending show, hide, retry or delayed level load, so the latest show or hide
		// request wins.
		StopAllCoroutines();

		reloadPanel.SetActive(false);

		// A show while already visible keeps the overlay as it is, but takes input again and
		// restarts the timeout.
		if(value && isLoading) {
			App.EnableInput(false);
			if(!isLogin)
				StartCoroutine(ShowRetry(waitDuration, hasBG));
			return;
		}

		if(value) {
			App.EnableInput(false);
			lastShowTime = Time.time;
			
			if(BG.GetComponent<UISprite>() != null)
				BG.GetComponent<UISprite>().enabled = hasBG;
			
			if(BG.GetComponent<UITexture>() != null)
				BG.GetComponent<UITexture>().enabled = hasBG;
			
			tipParent.SetActive(hasBG);

			// Starts from transparent so the fade-in plays from zero even if a hide was cut off
			// mid-fade.
			GetComponent<UIPanel>().alpha = 0f;
			bgParent.SetActive(true);
			
			GetComponent<TweenAlpha>().PlayForward();
			StartCoroutine(DelayShow(hasBG));

			if(!isLogin)
				StartCoroutine(ShowRetry(waitDuration, hasBG));
		}
		else {
			// A background-less overlay has half the minimum display time.
			float minDuration = hasBG ? minShowDuration : minShowDuration / 2f;
			// A hide that comes early waits out the minimum. For example, with minShowDuration 3,
			// a hide at 1.2 s after showing waits another 1.8 s.
			if(!isLogin && Time.time > lastShowTime && Time.time < lastShowTime + minDuration) {
				StartCoroutine(DelayHide(lastShowTime + minDuration - Time.time));
			}
			else {
				// Taken for login hides, for a hide in the same frame as the show (Time.time equal
				// to lastShowTime) and for a hide past the minimum time.
				StartCoroutine(DelayHide(0f));
			}
		}
	}

	private void OnApplicationPause(bool ispause)
	{
		if (!ispause) {
			Store store;
			// On resume, SetRestoreEnergy is called only if a "userdb" store is registered and is
			// a UserdbStore; otherwise nothing happens.
			if(App.stores.TryGetStore("userdb", out store)) {
				UserdbStore userdbStore = store as UserdbStore;
				userdbStore?.SetRestoreEnergy ();
			}
		}
		
	}
	/// <summary>
	/// The overlay is shown before the delayed load starts, because SetLoading's StopAllCoroutines
	/// would otherwise cancel it. With setLoading false, the load runs without touching the
	/// overlay.
	/// </summary>
	public void Loading(string loadingName = "Main", fsData props = null, bool setLoading = true) {
		if(setLoading)
			SetLoading(setLoading);

		StartCoroutine(DelayLoading(loadingName, props));
	}

	IEnumerator DelayLoading(string loadingName, fsData props) {
		yield return new WaitForSeconds(delayTime);
		ActivityActionsCreator.LoadLevel(loadingName, props);
	}

	IEnumerator ShowRetry(float delay, bool hasBG) {
		yield return new WaitForSeconds(delay);

		// A timeout drops all open background-less requests, so their later hides are no longer
		// held back.
		loadingLayer = 0;
		
		if(hasBG) {
			reloadPanel.SetActive(true);
            tipParent.SetActive(false);
            App.EnableInput(true);
		}
		else {
			// hide loading after show message
			App.ShowFlapWords("加载失败了，请重新连接!");
			// With loadingLayer already zero, this hide goes through. Its StopAllCoroutines also
			// ends this coroutine, which has no steps left.
			SetLoading(false, false);
		}
	}

	IEnumerator DelayShow(bool hasBG) {
		if(hasBG) {		
			// bg after plane.
			if(mergeIndex != -1)
				merges[mergeIndex].SetActive(false);
			if(merges.Length == 1) {
				mergeIndex = 0;
				merges[mergeIndex].SetActive(true);
			}
			else if(merges.Length > 1) {
				// With two or more entries, it redraws until the pick differs from the last one,
				// so the same picture never shows twice in a row. The first pick, made while
				// mergeIndex is -1, may be any entry.
				int nextIndex = mergeIndex;
				while(nextIndex == mergeIndex)
					nextIndex = Random.Range(0, merges.Length);
				mergeIndex = nextIndex;
				merges[mergeIndex].SetActive(true);
			}
			
			if(mergeIndex != -1 && mergesEffect[mergeIndex] != null) 
				mergesEffect[mergeIndex].SetActive(false);
		}

		yield return new WaitForSeconds(delayTime / 2);
		
		if(hasBG) {
			// effect after bg
			if(mergeIndex != -1 && mergesEffect[mergeIndex] != null)
				mergesEffect[mergeIndex].SetActive(true);
		}
		else
			plane.SetActive(true);
	}
	
	IEnumerator DelayHide(float delay) {
		// The fade never starts in the same frame as the hide request.
		yield return new WaitForEndOfFrame();

		if(delay > 0)
			yield return new WaitForSeconds(delay);
		
		GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds(delayTime / 2);
		if(mergeIndex != -1 && mergesEffect[mergeIndex] != null)
			mergesEffect[mergeIndex].SetActive(false);
		plane.SetActive(false);
		// Input returns halfway through the fade-out, before bgParent is deactivated.
		App.EnableInput(true);
		yield return new WaitForSeconds(delayTime / 2);
		bgParent.SetActive(false);
	}

	public void OnReload() {
		// In the Login scene the overlay is hidden and the Login scene is reloaded without showing
		// it again. Elsewhere, Loading shows the overlay and loads the default "Main" scene.
		if(SceneManager.GetActiveScene().name == "Login") {
			SetLoading(false, true);
			Loading("Login", null, false);
		}
		else
			Loading();
	}

}
