/*
 * Animates an NGUI button's scale with a per-frame spring and a sine squish, and turns a
 * press-then-release into a ButtonClicked broadcast of the button's name to the GameControl
 * object. The state field drives this: -1 is hidden and still, 0 normal, 1 hovered or selected, 2
 * pressed, and 3 only sends the click. With showDelay set, each enable hides the button and grows
 * it in after the delay. Gamepad input moves selection through the selectOn links, and touch
 * control skips hover and selection.
 */
using UnityEngine;

public class eUIButton : MonoBehaviour
{
	private GameObject target;

	public float showDelay = 1f;

	public bool startsSelected;

	public eUIButton selectOnUp = null;	
	public eUIButton selectOnDown = null;	
	public eUIButton selectOnLeft = null;	
	public eUIButton selectOnRight = null;

	private int state = 0;

	private UISprite buttonSprite;
	private Color buttonColor;

	private ElvoniaTools elvoniaTools;

	private float targetScale = 1;
	private float currentScale = 1;
	private float springVelocity = 0f;

	public bool squishy = true;

	/// <summary>
	/// A random phase so buttons do not squish in step.
	/// </summary>
	private float randomOffset;
	
	private float myDelta;
	
	void Awake ()
	{
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;		
		// Clicks go to a GameObject found by the name GameControl; if none exists, Send does
		// nothing.
		target = GameObject.Find("GameControl");
		buttonSprite = gameObject.GetComponent<UISprite>();
		if(buttonSprite) {
			buttonColor = buttonSprite.color;
		}
		randomOffset = Random.Range(0f,100f);
	}

	void OnEnable () {
		
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;

		// Scale 0 with state -1 freezes Update until ShownDelayCR calls Show, which starts the
		// spring toward 1.
		if(showDelay != 0) {
			springVelocity = 0;
			state = -1;
			currentScale = 0;
			targetScale = 0;
			transform.localScale = Vector3.zero;
			StartCoroutine(ShownDelayCR());
		} else {
		
			if(startsSelected) {
				StartCoroutine(SelectButtonDelayCR());
			} else {
				state = 0;
				targetScale = 1;
				OnHover(false);
			}		
		}
	}
	
	System.Collections.IEnumerator ShownDelayCR() {
		// Real time is used, so the delay runs even when Time.timeScale is 0.
		float done = Time.realtimeSinceStartup + showDelay;
		while(Time.realtimeSinceStartup < done) {
			yield return null;
		}
		Show();
	}
	
	void Show() {
		state = 0;
		targetScale = 1;		
		if(startsSelected) {
			StartCoroutine(SelectButtonDelayCR());
		}
	}

	System.Collections.IEnumerator SelectButtonDelayCR() {
		// A quarter second later, the button takes the selection when startsSelected is set.
		float done = Time.realtimeSinceStartup + 0.25f;
		while(Time.realtimeSinceStartup < done) {
			yield return null;
		}
		SelectButton();
	}
	
	void SelectButton() {
		// Touch control never holds a selected button, so the button just returns to normal.
		if(eInput.controlType == "touch") {
			OnHover(false);
			return;
		}		
		UICamera.selectedObject = gameObject;
		OnHover(true);
	}	

	void OnEnableBUTTONKEYS ()
	{
		if (startsSelected)
		{
			// Takes the selection only if nothing active holds it; otherwise it just tells this
			// button it is hovered.
			if (UICamera.selectedObject == null || !NGUITools.GetActive(UICamera.selectedObject)) {
				UICamera.selectedObject = gameObject;
			} else {
				UICamera.Notify(gameObject, "OnHover", true);
			}
		}
	}

	void OnSelect (bool isOver)
	{
		if(eInput.controlType == "touch") {
			return;
		}		
		if (enabled)
		{
			if (isOver) ChangeState(1);
			else ChangeState(0);
		}
	}

	void OnHover (bool isOver)
	{
		if(eInput.controlType == "touch") {
			return;
		}		
		if (enabled)
		{
			if (isOver) ChangeState(1);
			else ChangeState(0);
		}
	}

	void OnPress (bool isPressed)
	{
		// Presses are ignored while ElvoniaTools.buttonReady is false.
		if (enabled && elvoniaTools.buttonReady)
		{
			if (isPressed)
			{
				ChangeState(2);
				// Loads the clip from Resources under a folder named by gameName.
				elvoniaTools.PlaySound((AudioClip)Resources.Load(elvoniaTools.gameName +"/button"));
			}
			else
			{
				// Release sends the click through state 3, then returns to normal straight away.
				ChangeState(3);
				ChangeState(0);
			}
		}
	}

	private void Update ()
	{
		if(state == -1) {		
			return;
		}
		float fDelta = 0.25f;
		float fSpeed = 0.8f;
		// This is a damped spring stepped per frame. From 0 toward 1 the scale runs 0.2, 0.52,
		// 0.872, then 1.179, overshooting before it settles. It counts frames, not seconds.
		springVelocity = (springVelocity + (targetScale-currentScale) * fDelta) * fSpeed;
		if(squishy) {
			// A sine of amplitude 0.04 at 5 radians per second; x gains the delta and y loses it,
			// so the button widens as it flattens.
			myDelta = Mathf.Sin((Time.realtimeSinceStartup+randomOffset)*5)*0.04f;
		}
		currentScale += springVelocity;
		
		// Screenshot mode shows buttons at rest size with no squish.
		if(elvoniaTools.screenshot) {
			currentScale = 1;
			myDelta = 0;
		}
		
		transform.localScale = new Vector3(currentScale+myDelta, currentScale-myDelta, currentScale);			
		// Only the selected button reads navigation input.
		if(UICamera.selectedObject == gameObject) {
			CheckButtonChange();
		}
	}

	void CheckButtonChange() {
		if(!elvoniaTools.buttonReady) {
			return;
		}
		if(eInput.controlType == "touch") {
			return;
		}
		// Stick thresholds are ±0.9, and left and right are checked before up and down, so one
		// move happens per call. Each move calls ButtonTimer(0.5f); a missing link leaves the
		// selection and timer unchanged.
		if(eInput.leftJoyX < -0.9 || eInput.leftPadLeft) {
			if(selectOnLeft != null) {
				UICamera.selectedObject = selectOnLeft.gameObject;
				elvoniaTools.ButtonTimer(0.5f);
			}
		} else if(eInput.leftJoyX > 0.9 || eInput.leftPadRight) {
			if(selectOnRight != null) {
				UICamera.selectedObject = selectOnRight.gameObject;
				elvoniaTools.ButtonTimer(0.5f);
			}
		} else if(eInput.leftJoyY > 0.9 || eInput.leftPadUp) {
			if(selectOnUp != null) {
				UICamera.selectedObject = selectOnUp.gameObject;
				elvoniaTools.ButtonTimer(0.5f);
			}
		} else if(eInput.leftJoyY < -0.9 || eInput.leftPadDown) {
			if(selectOnDown != null) {
				UICamera.selectedObject = selectOnDown.gameObject;
				elvoniaTools.ButtonTimer(0.5f);
			}
		} else if(eInput.rightPadDown) {
			// The right pad's down button acts as a release on the selected button, which sends
			// its click.
			OnPress(false);
			elvoniaTools.ButtonTimer(0.5f);	
		}
	}

	void ChangeState(int newState) {
		state = newState;
		// Clearing velocity makes each change start the spring afresh.
		springVelocity = 0;
		switch (state)
		{
		case 0:
			targetScale = 1;
			if(buttonSprite) {
				buttonSprite.color = buttonColor;
			}
			break;
		case 1:
			targetScale = 1.2f;
			// Hover and press restart from scale 1, so they spring to 1.2 or 0.9 from rest rather
			// than from wherever the spring was.
			currentScale = 1;			
			if(buttonSprite) {
				// Subtracting lowers RGB by 0.5 and raises alpha by 0.25 from the stored colour.
				buttonSprite.color = buttonColor - new Color(0.5f,0.5f,0.5f,-0.25f);
			}
			break;
		case 2:
			targetScale = 0.9f;
			currentScale = 1;
			if(buttonSprite) {
				buttonSprite.color = buttonColor - new Color(0.5f,0.5f,0.5f,-0.25f);
			}
			break;
		case 3:
			Send();
			break;
		}
	}

	void Send()
	{
		if (target != null) {
			// The transform's name is what the receiving switch matches, such as Start or Tap.
			target.BroadcastMessage("ButtonClicked", transform.name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
