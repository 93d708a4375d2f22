/*
 * Turns button names received as ButtonClicked into menu changes and game-state calls on the
 * shared ElvoniaTools, passing them by BroadcastMessage to this object and its children. A title
 * screen is scheduled three seconds after Start, and ShowTitle cancels any pending copy so it runs
 * once. Starting a round sends the scroll speed to the children. Restarting shows the start menu,
 * then resets the state to title a second later.
 */
using UnityEngine;

public class SmellyDog : MonoBehaviour
{
	private ElvoniaTools elvoniaTools;
	public float scrollSpeed = 4;
	
	// Use this for initialization
	void Start (){
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;		
		Invoke("ShowTitle",3f);		
	}	
	
	void Update (){	
	}
		
	void ButtonClicked(string thisButton) {
		switch(thisButton) {			
			case "Splash":  
				gameObject.BroadcastMessage("ShowMenuFade",thisButton,SendMessageOptions.DontRequireReceiver);
				// If a title is already pending, both calls are queued, but the first ShowTitle to
				// run cancels the rest.
				Invoke("ShowTitle",3f);
				break;
			case "Title":
				ShowTitle();
				break;
			case "Start":
				gameObject.BroadcastMessage("ShowMenuFade","Start",SendMessageOptions.DontRequireReceiver);
				break;
			case "Restart":
				gameObject.BroadcastMessage("ShowMenuFade","Start",SendMessageOptions.DontRequireReceiver);
				Invoke("ResetGame",1f);
				break;
			case "Tap":
				StartGame();
				break;
			case "MoreGames":
				MoreGames();
				break;
		}
	}

	void ShowTitle() {
		CancelInvoke("ShowTitle");
		gameObject.BroadcastMessage("ShowMenuFade","Title",SendMessageOptions.DontRequireReceiver);
	}
	
	void MoreGames() {
		elvoniaTools.MoreGames();
	}
	
	void ResetGame() {
		elvoniaTools.state = "title";
		gameObject.BroadcastMessage("ElvoniaReset",SendMessageOptions.DontRequireReceiver);
	}
	
	void StartGame() {
		// Ignores taps during a round so the game is not started twice.
		if(elvoniaTools.state == "playing") {
			return;
		}
		elvoniaTools.StartGame();
		gameObject.BroadcastMessage("ShowMenu","Game",SendMessageOptions.DontRequireReceiver);
		// Scroll2D and Spawner children receive this speed; DontRequireReceiver keeps children
		// without the method from raising errors.
		gameObject.BroadcastMessage("SetScrollSpeed",scrollSpeed,SendMessageOptions.DontRequireReceiver);
	}
	
	void GameOver() {
		// ElvoniaTools.GameOver has already ended the round, once, and set the state.
		gameObject.BroadcastMessage("ShowMenu","GameOver",SendMessageOptions.DontRequireReceiver);
	}
}
