/*
 * Scores goals for one goal area. When an active puck with no parent enters the trigger, it is
 * deactivated and destroyed, and the score rises by 1 for the "Puck" tag or 3 for "FlamingPuck".
 * Each goal also fires the sparkles, vibrates, plays the goal sound, redraws the digits and lights
 * a glow that fades each frame. The controller reads the score with GetScore, zeroes it with Reset
 * and shows or hides the pad and digits with ScorePadEnabled.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
    public Renderer[] scoreBoard;
    public Renderer scoreGlow;
    public Renderer scorePad;
    public AudioClip goalSound;
    
    public ParticleEmitter[] sparcles;

    private int score = 0;

	void Update()
	{
	    // The glow decays exponentially and snaps to 0 below 0.1. For example, at 60 fps t is
	    // 0.025, so each frame keeps about 97.5% of the alpha.
	    float alpha = Mathf.Lerp(scoreGlow.material.color.a, 0.0f, Time.deltaTime * 1.5f);
	    SharedFunctions.SetAlpha(scoreGlow, alpha > 0.1f ? alpha : 0.0f);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Puck" || other.tag == "FlamingPuck")
		{
			// Deactivating first makes activeSelf false, so a second trigger contact before the
			// deferred Destroy does not score again; pucks with a parent are ignored.
			if (other.gameObject.activeSelf && other.transform.parent == null)
			{
				other.gameObject.SetActive(false);
				
				if (other.tag == "Puck")
				{
					score += 1;
				}

				if (other.tag == "FlamingPuck")
				{
					score += 3;
				}

		        foreach (ParticleEmitter particle in sparcles)
		        {
			        particle.Emit();
		        }
				
				SharedFunctions.Vibrate();
				SharedFunctions.PlayOneShot(GetComponent<AudioSource>(), goalSound, 1.0f);
				SharedFunctions.SplitDigit(score, scoreBoard, true, false);
				SharedFunctions.SetAlpha(scoreGlow, 1.0f);
				
				Object.Destroy(other.gameObject);
			}
		}
	}

	public void Reset()
	{
		score = 0;
		SharedFunctions.SetAlpha(scoreGlow, 0.0f);
		SharedFunctions.SplitDigit(score, scoreBoard, true, false);
	}
	
	public int GetScore()
	{
		return score;
	}
	
	public void ScorePadEnabled(bool iValue)
	{
		scoreGlow.gameObject.SetActive(iValue);
		scorePad.gameObject.SetActive(iValue);

		foreach (Renderer digit in scoreBoard)
		{
			digit.gameObject.SetActive(iValue);
		}
	}
}
