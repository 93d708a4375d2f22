/*
 * Manages menu panels that are child objects, looked up by name. Awake collects the non-overlay
 * children and starts with only "Black" visible, then shows "Splash". Showing a menu waits for it
 * to finish hiding, hides the current one and plays tween groups 0 and 1 forward. Hiding plays
 * group 0 backward and deactivates the menu after one second. QuitMenu and ReturnMenu, broadcast
 * by the manager on pause, save and restore the current menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu : MonoBehaviour {
	
	private ElvoniaTools elvoniaTools;
	[HideInInspector]
	public List<Transform> menus;
    private string currentMenu = string.Empty;
    private string returnMenu = string.Empty;
	
	void Awake () {
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
		// With no manager present, the "Splash" scene is loaded instead of building the menus.
		if (elvoniaTools==null) {
        	Application.LoadLevel("Splash");
		} else {
			DontDestroyOnLoad(this);
			// Children tagged Overlay stay active and are not added to menus, so MenuTransform
			// cannot find them.
			foreach (Transform child in transform) {
				if (child.tag!="Overlay") {
					menus.Add(child);
					// The "Black" panel starts visible to cover the screen until ShowFirstMenu
					// hides it.
					if (child.name=="Black") child.gameObject.SetActive(true);
					else child.gameObject.SetActive(false);
				} else {
					child.gameObject.SetActive(true);
				}
			}
			StartCoroutine("ShowFirstMenu");
		}
    }
	
	IEnumerator ShowFirstMenu () {
		Transform fadeMenu = MenuTransform("Black");
		if (fadeMenu) {
			float done = Time.realtimeSinceStartup + 0.1f;
			while (Time.realtimeSinceStartup<done) yield return 0;
			fadeMenu.gameObject.SetActive(false);
		
			// If there is no "Black" child, this coroutine never shows "Splash".
			ShowMenu("Splash");
		}
	}
    
	public void FadeInOut () {
		StartCoroutine(FadeInOutCR());
    }

	public void ShowPromo () {
		// The promo menu is shown only when PromoControl reports "loaded", and PromoDone is then
		// called.
		if (PromoControl.status=="loaded") {
			ShowMenu("Promo");
			PromoControl.PromoDone();
		}
	}
	
	IEnumerator FadeInOutCR () {
		Transform fadeMenu = MenuTransform("Fade");
		if (fadeMenu) {
			SetActiveRecursivelyLegacy(fadeMenu.gameObject,true);
			ActivateTween(fadeMenu,0,true);
			float done = Time.realtimeSinceStartup + 0.6f;
			while (Time.realtimeSinceStartup<done) yield return 0;
			ActivateTween(fadeMenu,0,false);
			done = Time.realtimeSinceStartup + 0.3f;
			while (Time.realtimeSinceStartup<done) yield return 0;
			ResetTween(fadeMenu,1);
			fadeMenu.gameObject.SetActive(false);
		}
	}
	
	public void ShowMenuFade (string thisMenu) {
		StartCoroutine(ShowMenuFadeCR(thisMenu));
	}

	IEnumerator ShowMenuFadeCR (string thisMenu) {
		Transform tMenu = MenuTransform(thisMenu);
		if (tMenu==null) thisMenu = "none";
		else while (tMenu.gameObject.activeSelf) yield return 0;
        // Hides the current menu only when it differs from the target, so re-showing the same menu
        // does not hide it.
        if (currentMenu!=thisMenu) Hide(currentMenu);
		Transform fadeMenu = MenuTransform("Fade");
		if (fadeMenu) {
			SetActiveRecursivelyLegacy(fadeMenu.gameObject,true);
			ActivateTween(fadeMenu,0,true);
			float done = Time.realtimeSinceStartup + 1;
			while (Time.realtimeSinceStartup<done) yield return 0;
			ActivateTween(fadeMenu,0,false);
			done = Time.realtimeSinceStartup + 0.5f;
			while (Time.realtimeSinceStartup<done) yield return 0;
			fadeMenu.gameObject.SetActive(false);
		}
		if (tMenu) {
            SetActiveRecursivelyLegacy(tMenu.gameObject,true);
    		ActivateTween(tMenu,0,true);
    		ActivateTween(tMenu,1,true);
		}
		currentMenu = thisMenu;
	}
	
	public void ShowMenu (string thisMenu) {
		// A request for "Start" is redirected to "Promo" once, when a promo is loaded.
		if (thisMenu=="Start" && PromoControl.status=="loaded") {
			thisMenu = "Promo";
			PromoControl.PromoDone();
		}
		StartCoroutine(ShowMenuCR(thisMenu));
    }

    void QuitMenu () {
        // The menu is remembered only when neither the current menu nor the saved one is "Quit",
        // so pausing twice cannot make "Quit" the return target.
        if (currentMenu!="Quit" && returnMenu!="Quit") {
            returnMenu = currentMenu;
            ShowMenu("Quit");
        }
    }

    void ReturnMenu () {
        ShowMenu(returnMenu);
    }
	
	IEnumerator ShowMenuCR (string thisMenu) {
		Transform tMenu = MenuTransform(thisMenu);
		// A name that matches no menu is recorded as "none", so the next show does nothing when it
		// tries to hide it.
		if (tMenu==null) thisMenu = "none";
		else while (tMenu.gameObject.activeSelf) yield return 0;
        if (currentMenu!=thisMenu) Hide(currentMenu);
		if (tMenu) {
            SetActiveRecursivelyLegacy(tMenu.gameObject,true);
    		ActivateTween(tMenu,0,true);
    		ActivateTween(tMenu,1,true);
		}
		currentMenu = thisMenu;
	}
	
	public void Hide (string thisMenu) {
		StartCoroutine(HideCR(thisMenu));
	}
	
	IEnumerator HideCR (string thisMenu) {
		Transform tMenu = MenuTransform(thisMenu);
		if (tMenu) {
			ActivateTween(tMenu,0,false);
			// The 1 s wait gives the reverse tween time to play before the panel is deactivated.
			float done = Time.realtimeSinceStartup + 1;
			while (Time.realtimeSinceStartup<done) yield return 0;
		    tMenu.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the first menu with a matching name, or null when none matches.
	/// </summary>
	public Transform MenuTransform (string thisMenu) {
		Transform theTransform = null;
		foreach (Transform t in menus) {
			if (t.name==thisMenu) {
				theTransform = t;
				break;
			}
		}
		return theTransform;
	}
	
	private void ResetTween (Transform t, int tweenID) {
		UITweener[] components = t.GetComponentsInChildren<UITweener>();
		foreach (UITweener component in components) {
			// Only tweeners whose tweenGroup equals tweenID are affected, and this also applies to
			// ActivateTween below.
			if (component.tweenGroup==tweenID) component.Reset();
		}
	}

	private void ActivateTween (Transform t, int tweenID, bool forward) {
		UITweener[] components = t.GetComponentsInChildren<UITweener>();
		foreach (UITweener component in components) {
			if (component.tweenGroup==tweenID) component.Play(forward);
		}
	}
	
	/// <summary>
	/// Sets the active flag on the object and on every child at every depth.
	/// </summary>
	public static void SetActiveRecursivelyLegacy(GameObject go, bool active) {
   	    go.SetActive(active);
   	    foreach (Transform child in go.transform) {
   	        SetActiveRecursivelyLegacy(child.gameObject, active);
		}
	}
	
}
