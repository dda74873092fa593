/*
 * Moves a shared AnimationSequence toward a frame chosen by a normalized time. It sets the
 * sequence's playback direction and per-frame interval, then advances it by this frame's time.
 */
using UnityEngine;

public class AnimationTransition {
	
	public enum TRANSITION_FLAGS {
		NONE = 0,
		T_FORWARD = 1,
		T_BACKWARD = 2
	}
	
	public AnimationSequence g_commonWallAniSeq = new AnimationSequence();
	public double m_myCurrentTime;
	public TRANSITION_FLAGS m_myTransitionFlag;
	
	public void TransitionForward(GameObject _obj, double _t, double _transitionTime)
	{
		// The index is truncated toward zero: with 10 frames and _t of 0.5, 0.5 * 9 = 4.5 gives
		// index 4.
		int incomingCurrIndex =  (int)(_t * (g_commonWallAniSeq.GetNumAnimationFrames() - 1));
		
		if(incomingCurrIndex == g_commonWallAniSeq.GetCurrAnimationIndex()) {
			return;	
		}
		
		if(incomingCurrIndex >= g_commonWallAniSeq.GetCurrAnimationIndex()) {
			g_commonWallAniSeq.SetAnimatingForward(true);
		}
		else {
			g_commonWallAniSeq.SetAnimatingForward(false);	
		}
		
		g_commonWallAniSeq.SetAnimationInterval(_transitionTime / g_commonWallAniSeq.GetNumAnimationFrames());
		g_commonWallAniSeq.Update(Time.deltaTime);
	}
}
