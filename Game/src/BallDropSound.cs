/*
 * Plays an impact sound whose volume scales with collision speed, and plays a whistle once after
 * the shared Score reports game over. In the ArcadeMode scene it also judges each shot: if the
 * score has not changed 0.3 seconds after the ball's first collision following a shot, the shot
 * counts as a miss and Score.ballsLeft drops.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BallDropSound : MonoBehaviour
{
	/// <summary>
	/// NewBall sets this when a shot is released. The collision handler clears it once that shot
	/// has been judged, so later bounces of the same ball are not counted again.
	/// </summary>
	[NonSerialized]
	public static bool isNewBallShoot = false;

	public AudioClip dropSound;

	public AudioClip whistleSound;

	public bool isWhistled;

	private int lastScore;

	private int missedBalls;

	private int totalBalls;

	public BallDropSound()
	{
		totalBalls = 5;
	}

	public virtual void Start()
	{
		isWhistled = false;
		missedBalls = 0;
		lastScore = 0;
		Score.ballsLeft = totalBalls;
	}

	public virtual void Update()
	{
		if (Score.isGameOver && !isWhistled)
		{
			audio.volume = 1f;
			audio.PlayOneShot(whistleSound);
			isWhistled = true;
		}
	}

	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		// A relative speed of 5 gives volume 0.5, and a speed of 10 gives full volume.
		float mag = collision.relativeVelocity.magnitude / 10;
		audio.volume = mag;
		audio.PlayOneShot(dropSound);
		Debug.Log(Score.score + "==" + lastScore);
		if (Application.loadedLevelName.Equals("ArcadeMode"))
		{
			// The wait gives the score time to change when the ball goes through the hoop just
			// before or around this bounce.
			yield return new WaitForSeconds(0.3f);
			if (Score.score == lastScore && isNewBallShoot)
			{
				isNewBallShoot = false;
				missedBalls++;
				// With 5 balls and 2 misses, 3 are left.
				Score.ballsLeft = totalBalls - missedBalls;
				lastScore = Score.score;
			}
			else
			{
				lastScore = Score.score;
				isNewBallShoot = false;
			}
		}
	}
}
