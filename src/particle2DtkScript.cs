/*
 * Destroys its own object once the tk2d sprite animator on the same object reports that a clip has
 * finished.
 */
using UnityEngine;

public class particle2DtkScript : MonoBehaviour {

	tk2dSpriteAnimator anim;

	void Start () {
		anim = GetComponent<tk2dSpriteAnimator>();
		anim.AnimationCompleted = HitCompleteDelegate;
	}

	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
