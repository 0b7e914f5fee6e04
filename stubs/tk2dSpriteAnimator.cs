// Stand-in for the tk2d sprite toolkit's animator, a renderer that is not rebuilt here: it keeps
// the clip that plays, draws nothing, and completes a played clip on its next Update.
using UnityEngine;

public class tk2dSpriteAnimationClip {
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public tk2dSpriteAnimationClip CurrentClip;
	public bool Playing { get; private set; }

	public void Play (string name) {
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		Playing = true;
	}

	public void Stop () { Playing = false; }

	void Update () {
		if (!Playing) return;
		Playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, CurrentClip);
	}
}
