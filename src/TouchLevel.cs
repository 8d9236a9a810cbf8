/*
 * Makes a level marker react to taps. It listens to EasyTouch touch events while enabled. A tap on
 * this object, unless GameData is locked, pulses its scale to 2, plays a click sound and tries to
 * open the level named by the object.
 */
using UnityEngine;
using DG.Tweening;

public class TouchLevel : MonoBehaviour {

	private TextMesh textMesh;
	private Color startColor;
	private Vector3 startScale;
    
    private void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable()
	{
		UnsubscribeEvent() ;
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent() ;
	}
	
	private void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	void Start () {
		startScale = transform.localScale;
	}

	private void On_TouchStart(Gesture gesture)
	{
		if (GameData.getInstance ().isLock) {
			return;
		}
		if (gesture.pickedObject == this.gameObject) 
		{	
			Sequence mySequence  = DOTween.Sequence();  
			mySequence.Append(gameObject.transform.DOScale(new Vector3(2,2,2),0.3f));
			// The marker shrinks back to its scale at Start, also when tapped again mid-tween.
			mySequence.Append(gameObject.transform.DOScale(startScale,0.3f)); 
			mySequence.Play();
			loadGame(gesture);
			GameManager.getInstance().playSfx("click");
		
		}
	}
	
	void On_TouchDown(Gesture gesture)
    {
		if (gesture.pickedObject == this.gameObject) 
		{	
		}
	}
	
	void On_TouchUp(Gesture gesture)
    {
		if (gesture.pickedObject == this.gameObject) 
		{	
		}
	}

	void loadGame(Gesture gesture){
		// A name such as roadmark_3 splits on the underscore to select level 3, and a non-numeric
		// second part makes int.Parse throw. UICAM is told to fade in to Game only if levelPassed
		// has reached that level.
		string[] tname = gesture.pickedObject.name.Split ("_" [0]);
		print (tname);
		if (tname [0] == "roadmark") {
			GameData.getInstance ().cLevel = int.Parse (tname [1]);

			if(GameData.getInstance().levelPassed>=GameData.getInstance().cLevel){
				GameObject.Find ("UICAM").SendMessage ("fadeIn", "Game");
			}
		} 
	}
}
