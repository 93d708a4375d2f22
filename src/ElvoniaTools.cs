/*
 * Acts as the long-lived game manager that other components find with FindObjectOfType. It keeps
 * the state string they poll, the score, and a best score saved in PlayerPrefs, and it survives
 * scene loads. Start loads the scene named gameName and sets up ads and social login. StartGame
 * and GameOver move the state and broadcast to the object named GameControl, while PauseGame swaps
 * between "paused" and the previous state. It also drives banner and interstitial ads, button
 * cooldowns, one-shot sounds and camera shake.
 */
using UnityEngine;
using System.Collections;

public class ElvoniaTools : MonoBehaviour {

	public string gameName;
	public bool screenshot;
	[HideInInspector]
	public int score;
	private GameObject scoreLabel;
	[HideInInspector]
	public int bestScore;
	[HideInInspector]
	public string social;
	[HideInInspector]
	public bool buttonReady = true;
	/// <summary>
	/// The state values assigned here are "title", "playing", "paused" and "gameOver", and other
	/// scripts compare against these exact strings.
	/// </summary>
	public string state = "title";
		
	private string lastState = "title";
	private bool iAdConnected;
	private bool adPositionBottom;
	private bool adsOn = true;
	[HideInInspector]
	public bool showLinks = true;
	[HideInInspector]
	public string devicemodel = "default";
	/// <summary>
	/// adDelta is the minimum number of seconds between interstitials, and adTime is the
	/// realtimeSinceStartup before which none is shown.
	/// </summary>
	private float adDelta = 120;
	private float adTime;
	/// <summary>
	/// pauseTimer holds the realtime of the last pause toggle and is used by Update to debounce the
	/// pause keys.
	/// </summary>
	private float pauseTimer;
	private float cameraShake;
	private Transform mainCamera;
	private Vector3 mainCameraOrigPos;

	void Awake () {
        // Keeping this object alive lets score and state persist when Start loads the game scene.
        DontDestroyOnLoad(this);
		useGUILayout = false;
		bestScore = PlayerPrefs.GetInt("bestScore",0);
		CheckSpecialBuild();
    }
	
	// Use this for initialization
	void Start () {
		Application.LoadLevel(gameName);
		Application.targetFrameRate = 60;
		AdsInit();
		SocialInit();
		gameObject.BroadcastMessage("StartPromo",gameName,SendMessageOptions.DontRequireReceiver);
    }

    // Update is called once per frame
    void Update () {
		// Uses realtime so the one-second debounce still runs while timeScale is 0; for example,
		// after a toggle at 10.0 s the keys are ignored until 11.0 s.
		if (Time.realtimeSinceStartup - pauseTimer < 1) return;
		
		// Pause
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause) || 
			Input.GetKeyDown(KeyCode.Return) || eInput.rightPadRight) {
			pauseTimer = Time.realtimeSinceStartup;
			if (state=="paused") PauseGame(false);
			else PauseGame(true);
		}
    }
	
	public void PauseGame (bool pause) {
		// These two guards make repeated pause or resume calls do nothing, so lastState is never
		// overwritten with "paused".
		if (state=="paused" && pause) return;
		if (state!="paused" && !pause) return;
		GameObject gameControl = GameObject.Find("GameControl");
		if (pause) {
			lastState = state;
			state = "paused";
			// A timeScale of 0 freezes scaled time, which is why the waits in this class count
			// realtimeSinceStartup instead.
			Time.timeScale = 0;
			if (gameControl) gameControl.BroadcastMessage("QuitMenu",SendMessageOptions.DontRequireReceiver);
		} else {
			state = lastState;
			Time.timeScale = 1;
			if (gameControl) gameControl.BroadcastMessage("ReturnMenu",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void Exit () {
		StartCoroutine("ExitCR");
	}
	
	IEnumerator ExitCR () {
		Time.timeScale = 0;
		// Waits 0.1 s of real time, because timeScale is 0 at this point.
		float done = Time.realtimeSinceStartup + 0.1f;
		while (Time.realtimeSinceStartup<done) yield return 0;
		Application.Quit();
	}
	
	void CheckSpecialBuild () {
		// The model is lowercased so the substring checks ignore case; the first match wins, and a
		// model with no match keeps its full lowercased name.
		devicemodel = SystemInfo.deviceModel.ToLower();
		// LG TV
		if (devicemodel.IndexOf("lg google tv")!=-1) {
			devicemodel = "lgtv";
			adsOn = false;
		
		// Arcade cabinet
		} else if (devicemodel.IndexOf("hkc p774a")!=-1) {
			devicemodel = "clicknkids";
			adsOn = false;
			showLinks = false;
			
		// Kindle
		} else if (devicemodel.IndexOf("amazon")!=-1) {
			devicemodel = "amazon";
			adsOn = true;
			
		} else if (devicemodel.IndexOf("nexus 7")!=-1) {
			devicemodel = "nexus7";
			showLinks = true;
		
		// GameStick
		} else if (devicemodel.IndexOf("gamestick")!=-1) {
			devicemodel = "gamestick";
			adsOn = false;
		
		// Ouya
		} else if (devicemodel.IndexOf("ouya")!=-1) {
			devicemodel = "ouya";
			adsOn = false;
		
		} else if (devicemodel.IndexOf("ios")!=-1) {
			devicemodel = "ios";
			
		}
		
		print("Device model: "+devicemodel);
	}
	
	void iAdViewDidChange (bool iAdShowing) {
		print("iAdShowing: "+iAdShowing);
		// While this flag is true, AdMobShow creates no AdMob banner.
		iAdConnected = iAdShowing;
	}

	// Init AdModule with AdMob publisher ID (ca-app-pub-xxxxxxxxx/zzzzzzzzz) for this platform
	public void AdsInit() {
		if (!adsOn) return;
		AdMob.init("ADMOB_PUBLISHER_ID_1","ADMOB_PUBLISHER_ID_2");
		AdMob.setTestDevices(new string[]{"TEST_DEVICE_ID_1","TEST_DEVICE_ID_2"});
		
		Chartboost.init("CHARTBOOST_APP_ID_1", "CHARTBOOST_APP_SIGNATURE_1", "CHARTBOOST_APP_ID_2", "CHARTBOOST_APP_SIGNATURE_2", true);
		Chartboost.cacheInterstitial("default");
		// The first interstitial is not allowed until adDelta seconds after init, which is 120 s
		// by default.
		adTime = Time.realtimeSinceStartup+adDelta;
		UnityEngine.Advertisements.Advertisement.Initialize("UNITY_ADS_GAME_ID_1", "UNITY_ADS_GAME_ID_2");
	}
	
	public void InterstitialShow() {
		if (!adsOn) return;
		print("Chartboost: Show interstital ad called");
		
		// Unity Ad
		if (UnityEngine.Advertisements.Advertisement.availableCount>0) {
			print("Chartboost: Unity ad is available: "+UnityEngine.Advertisements.Advertisement.availableCount);
			if (Time.realtimeSinceStartup>adTime) {
				UnityEngine.Advertisements.Advertisement.Show();
				adTime = Time.realtimeSinceStartup+adDelta;
			} else {
				print("Chartboost: Unity ad is ready, but "+(adTime-Time.realtimeSinceStartup)+" secs to go");
			}
		}
		
		// Chartboost
		if (Chartboost.hasCachedInterstitial("default")) {
			if (Time.realtimeSinceStartup<adTime) {
				print("Chartboost interstital ready, but "+(adTime-Time.realtimeSinceStartup)+" secs to go");
			
			} else {
				Chartboost.showInterstitial("default");
				adTime = Time.realtimeSinceStartup+adDelta;
			}
		} else {
			print("Chartboost interstital not ready");
			// If no Chartboost interstitial is cached, it requests one so a later call may show
			// it.
			Chartboost.cacheInterstitial("default");  
		}
	}

	// Create a banner with the given ID using specified size and position
	public void BannerAdShow(bool bottom) {
		if (!adsOn) return;
		adPositionBottom = bottom;
		AdMobShow();
	}
	
	void AdMobShow() {
		// Cancels a pending GameOverHideAds, but not a running camera shake.
		CancelInvoke("GameOverHideAds");
		if (!adsOn) return;
		// The banner is created only when iAdViewDidChange has not reported a showing ad.
		if (!iAdConnected) {
			if (adPositionBottom) AdMob.createBanner(AdMobBanner.Banner, AdMobLocation.BottomCenter);
			else AdMob.createBanner(AdMobBanner.Banner, AdMobLocation.TopCenter);
		}
	}
	
	// Hide all banners
	public void BannerAdHide() {
		if (!adsOn) return;
		AdMob.destroyBanner();
	}
	
	void RefreshDisplay () {
	}
	
	void SocialInit () {
		Social.localUser.Authenticate(SocialProcessAuthentication);
	}
	
	void SocialProcessAuthentication (bool success) {
		if(success) {
            Debug.Log("Authenticated, checking achievements");
			social = "gameCenter";
            RefreshDisplay();
        } else {
            Debug.Log("Failed to authenticate");
			social = "none";
            RefreshDisplay();
        }
	}
	
	void SocialSave () {
		// Only a new high score is stored, and it is reported to the leaderboard only after a
		// successful authentication.
		if (score>bestScore) {
			bestScore = score;
			PlayerPrefs.SetInt("bestScore",bestScore);
			if (social=="gameCenter") Social.ReportScore(bestScore,gameName,SocialProcessScore);
		}
	}
	
	void SocialProcessScore (bool result) {
		print("GameCenter result: "+result);
	}
	
	public void SocialShow () {
		if (social=="gameCenter") Social.ShowLeaderboardUI();
	}
	
	public void AddScore (int howMuch, AudioClip scoreSound) {
		// Scores are ignored after game over; a howMuch of 0 only refreshes the label and plays no
		// sound.
		if (state=="gameOver") return;
		score += howMuch;
		if (howMuch>0) PlaySound(scoreSound);
		// The label is looked up again whenever the cached reference is null or destroyed, for
		// example after a scene change.
		if (scoreLabel==null) scoreLabel = GameObject.Find("GameScore");
		if (scoreLabel) scoreLabel.BroadcastMessage("UpdateLabel",string.Empty+score,SendMessageOptions.DontRequireReceiver);
    }
	
	public void StartGame () {
		state = "playing";
		score = 0;
		// Calling AddScore with 0 pushes the reset score of 0 to the label.
		AddScore(0,null);
		BannerAdHide();
		GameObject gameControl = GameObject.Find("GameControl");
		if (gameControl) gameControl.BroadcastMessage("ElvoniaStart",SendMessageOptions.DontRequireReceiver);
    }
	
	public void GameOver () {
		// Only a game in progress can end, so a second GameOver call does nothing.
		if (state!="playing") return;
		state = "gameOver";
		SocialSave();
		// Shows a top banner 1.5 s later, unless AdMobShow runs first and cancels this invoke.
		Invoke("GameOverHideAds",1.5f);
		GameObject gameControl = GameObject.Find("GameControl");
		if (gameControl) gameControl.BroadcastMessage("GameOver",SendMessageOptions.DontRequireReceiver);
	}
	
	void GameOverHideAds() {
		CancelInvoke("GameOverHideAds");
		BannerAdShow(false);
	}

	public void VistURL (string whichURL) {
		if (!showLinks) return;
		Application.OpenURL(whichURL);
	}

	public void MoreGames () {
		if (!showLinks) return;
		Application.OpenURL("http://elvonia.example/moreapps");
	}

	public void PromoGet () {
		Application.OpenURL(PromoControl.offerURL);
	}
	
	public void ButtonTimer (float delayTime) {
		StartCoroutine(ButtonTimerCR(delayTime));
	}
	
	IEnumerator ButtonTimerCR(float delayTime) {
		// buttonReady stays false for delayTime seconds of real time, so the cooldown also runs
		// while the game is paused.
		buttonReady = false;
		float done = Time.realtimeSinceStartup + delayTime;
		while (Time.realtimeSinceStartup<done) yield return 0;
		buttonReady = true;
	}
	
	public void PlaySound(AudioClip myClip) {
		audio.PlayOneShot(myClip);
	}
	
	public void ShakeCamera(float howMuch) {
		CancelInvoke("UpdateCameraShake");
		// The camera's resting position is captured only when no shake is running, so a new shake
		// during one does not take a displaced position as its origin.
		if (cameraShake<=0 || mainCamera==null) {
			mainCamera = Camera.main.transform;
			mainCameraOrigPos = mainCamera.position;
		}
		cameraShake = howMuch;
		InvokeRepeating("UpdateCameraShake",0,0.01f);
	}
	
	void UpdateCameraShake() {
		// The amplitude drops by 0.005 every 0.01 s, which is 0.5 per second; a shake of 0.1 lasts
		// about 0.2 s.
		cameraShake -= 0.005f;
		if (cameraShake<=0) {
			cameraShake = 0;
			CancelInvoke("UpdateCameraShake");
		}
		// On the last tick the amplitude is 0, which puts the camera back at its original
		// position.
		mainCamera.position = mainCameraOrigPos+new Vector3(Random.Range(-cameraShake,cameraShake),Random.Range(-cameraShake,cameraShake),Random.Range(-cameraShake,cameraShake));
	}
	
}
