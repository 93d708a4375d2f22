/*
 * Routes ButtonClicked names to menu broadcasts, sharing and link buttons, and game-state calls on
 * the shared ElvoniaTools, then ignores further clicks for half a second. Scroll speed is sent to
 * this object's children at Start, on each round start and on reset, and zero is sent at game
 * over. Game over shakes the camera and shows its menu two seconds later. Restart shows the start
 * menu, resets after 0.1 seconds, then asks ElvoniaTools for an interstitial.
 */
using UnityEngine;

public class ZombieJetpack : MonoBehaviour
{
	private ElvoniaTools elvoniaTools;

	public float scrollSpeed = 4;
	private bool buttonReady = true;

	// Use this for initialization
	void Start ()
	{
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;		
		Invoke ("ShowTitle", 4f);
		// Children start scrolling before any round; Scroll2D ones with onlyDuringGame still wait
		// while the state is title.
		gameObject.BroadcastMessage("SetScrollSpeed",scrollSpeed,SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	void ButtonClicked (string thisButton)
	{
		// Any name, even an unrecognised one, arms the half-second lockout below.
		if (!buttonReady) {
			return;
		}
		switch (thisButton) {
		case "Splash":
			gameObject.BroadcastMessage("ShowMenu",thisButton,SendMessageOptions.DontRequireReceiver);
			Invoke ("ShowTitle", 3f);
			break;
		case "Title":
			ShowTitle ();
			break;
		case "Start":
			gameObject.BroadcastMessage("ShowMenu","Start",SendMessageOptions.DontRequireReceiver);
			break;
		case "Restart":			
			gameObject.BroadcastMessage("ShowMenu","Start",SendMessageOptions.DontRequireReceiver);
			Invoke ("ResetGame", 0.1f);	
			break;
		case "Tap":
			StartGame ();
			break;
		case "MoreGames":
			elvoniaTools.MoreGames ();
			break;
		case "ShowScores":
				elvoniaTools.SocialShow();				
				break;
		case "Twitter":
			print ("Twitter");
			// The message is URL-escaped before it is appended to the status parameter.
			string twit = WWW.EscapeURL ("I just scored " + elvoniaTools.score + " in Zombie Jetpack, see if you can beat me! http://www.games.example/moreapps #zombiejetpack");
			print (twit);
			Application.OpenURL ("http://twitter.com/home?status=" + twit);
			break;
		case "Facebook":
			print ("Facebook");
			Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fgames.example/moreapps");
			break;
		case "Apple":			
			elvoniaTools.VistURL("http://games.example/ios/zj");
			break;
		case "Google":			
			elvoniaTools.VistURL("http://games.example/android/zj");
			break;	
		case "PromoGet":
			elvoniaTools.PromoGet();
			gameObject.BroadcastMessage("ShowMenu","Start",SendMessageOptions.DontRequireReceiver);
			break;
		case "Exit":
			elvoniaTools.Exit();
			break;
		case "Resume":
			elvoniaTools.PauseGame(false);
			break;
		}
		// Set after the switch, so the lockout follows every click that got past the check.
		buttonReady = false;
		Invoke ("ButtonReady", 0.5f);
	}
	
	private void ButtonReady() {
		// Cancelling clears any other pending ButtonReady, so one call ends the lockout.
		CancelInvoke ("ButtonReady");
		buttonReady = true;
	}

	void ShowTitle ()
	{
		CancelInvoke ("ShowTitle");
		gameObject.BroadcastMessage ("ShowMenu", "Title", SendMessageOptions.DontRequireReceiver);
	}

	void ResetGame ()
	{
		elvoniaTools.state = "title";
		gameObject.BroadcastMessage ("ElvoniaReset", SendMessageOptions.DontRequireReceiver);
		// Restores the speed that GameOver set to zero.
		gameObject.BroadcastMessage("SetScrollSpeed",scrollSpeed,SendMessageOptions.DontRequireReceiver);
		elvoniaTools.InterstitialShow();
	}

	void StartGame ()
	{
		if (elvoniaTools.state == "playing") {
			return;
		}
		elvoniaTools.StartGame();
		gameObject.BroadcastMessage ("ShowMenu", "Game", SendMessageOptions.DontRequireReceiver);
		gameObject.BroadcastMessage ("SetScrollSpeed", scrollSpeed, SendMessageOptions.DontRequireReceiver);
	}

	void GameOver ()
	{	
		elvoniaTools.ShakeCamera(1);	
		Invoke("GameOverMenu",2);
		// Stops the scroll; Scroll2D objects with keepMovingAtGameEnd ignore this when the state
		// is already gameOver.
		gameObject.BroadcastMessage("SetScrollSpeed",0,SendMessageOptions.DontRequireReceiver);
	}
	
	void GameOverMenu() {
		gameObject.BroadcastMessage("ShowMenu","GameOver",SendMessageOptions.DontRequireReceiver);
	}
}
