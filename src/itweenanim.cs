/*
 * Starts a single iTween move or rotation on this object, chosen by tweenanims.
 */
using UnityEngine;

public class itweenanim : MonoBehaviour {

	public enum chooseItweenanim{moveBy,rotateBy};
	public chooseItweenanim tweenanims;
	
	public float points;
	public float delayspeed;
	public string axis;
	public iTween.EaseType easeType;
	public iTween.LoopType looptype;
	
	
	// Use this for initialization
	void Start () {
		
		tweenanim();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void tweenanim()
	{
		
		switch(tweenanims)
		{
		
			case chooseItweenanim.moveBy:
			// The axis string is the hash key for points, so axis "x" with points 5 moves the
			// object 5 along x. delayspeed is passed under the Time key.
			iTween.MoveBy(gameObject, iTween.Hash(axis,points,"easeType",easeType ,"loopType", looptype ,"delay", -1,"Time",delayspeed) );	
			break;
			
			case chooseItweenanim.rotateBy:
			iTween.RotateBy(gameObject, iTween.Hash(axis,points,"easeType",easeType ,"loopType", looptype ,"delay", -1,"Time",delayspeed) );	
			break;
		}
		
	}
}
