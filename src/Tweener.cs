/*
 * Wraps GoKitLite tweens in static helpers that take an easing as an integer index into Easings.
 * The move and scale helpers return the tween's id, which can later be passed to stopTween.
 */
using System;
using UnityEngine;

using Prime31;
using Prime31.GoKitLite;

// Tweener
[Serializable]
public class Tweener {
	[NonSerialized]
	public static int EaseNone= 0;
	
	/// <summary>
	/// The order must match the index constants, from EaseNone as 0 through BounceEaseInOut as 10.
	/// An index outside 0 to 10 throws.
	/// </summary>
	[NonSerialized]
	public static Func<float, float, float>[] Easings= new Func<float, float, float>[]{ 
		GoKitLiteEasing.Linear.EaseNone,
		GoKitLiteEasing.Cubic.EaseIn, GoKitLiteEasing.Cubic.EaseOut, GoKitLiteEasing.Cubic.EaseInOut,
		GoKitLiteEasing.Elastic.EaseIn, GoKitLiteEasing.Elastic.EaseOut, GoKitLiteEasing.Elastic.EaseInOut, GoKitLiteEasing.Elastic.Punch,
		GoKitLiteEasing.Bounce.EaseIn, GoKitLiteEasing.Bounce.EaseOut, GoKitLiteEasing.Bounce.EaseInOut
	};
	
	[NonSerialized]
	public static int EaseIn= 1;
	[NonSerialized]
	public static int EaseOut= 2;
	[NonSerialized]
	public static int EaseInOut= 3;
	
	[NonSerialized]
	public static int ElasticEaseIn= 4;
	[NonSerialized]
	public static int ElasticEaseOut= 5;
	[NonSerialized]
	public static int ElasticEaseInOut= 6;
	[NonSerialized]
	public static int ElasticPunch= 7;
	
	[NonSerialized]
	public static int BounceEaseIn= 8;
	[NonSerialized]
	public static int BounceEaseOut= 9;
	[NonSerialized]
	public static int BounceEaseInOut= 10;
	
	// move object to certain position
	public static int positionTo (Transform transform, float time, Vector3 position, float delay, int easing, bool isRelativeTween){
		// Without isRelativeTween, position is the absolute target.
		var tween= GoKitLite.instance.positionTo(transform, time, position, delay, Easings[easing], isRelativeTween);
		return tween.getId();
	}
	
	public static int positionTo (Transform transform, float time, Vector3 position, int easing){ return positionTo(transform, time, position, 0f, easing, false); }
	public static int positionTo (Transform transform, float time, Vector3 position){ return positionTo(transform, time, position, 0f, EaseNone, false); }
	
	// scales object
	public static int scaleTo (Transform transform, float time, float scale, float delay, int easing){
		// The same value is used for x and y, while z is tweened to 0.
		var tween= GoKitLite.instance.scaleTo(transform, time, new Vector3(scale, scale, 0), delay, Easings[easing], false);
		return tween.getId();
	}
	
	public static int scaleTo (Transform transform, float time, float scale, int easing){ return scaleTo(transform, time, scale, 0, easing); }
	public static int scaleTo (Transform transform, float time, float scale){ return scaleTo(transform, time, scale, EaseNone); }
	
	// Stop a specific tween
	public static void stopTween (object id){
		// The id is unboxed, so anything other than a boxed int throws InvalidCastException.
		GoKitLite.instance.stopTween((int)id, false);
	}
	
	// does a tap animation
	public static void tapAnimation (Transform transform){
		var scale= 0.9f;
		// The transform shrinks to 0.9 over 0.1 seconds, then the completion handler scales it
		// back to 1 over another 0.1 seconds. No id is returned, so this animation cannot be
		// stopped through stopTween.
		var tween= GoKitLite.instance.scaleTo(transform, 0.1f, new Vector3(scale, scale, 0), 0, Easings[EaseNone], false);
		tween.setCompletionHandler(obj => GoKitLite.instance.scaleTo(transform, 0.1f, new Vector3(1, 1, 0), 0, Easings[EaseNone], false));
	}
}
