/*
 * Runs shooting. It chooses which of five shooters is active, spawns a ball at that shooter's
 * launch point, reads swipes or per-player buttons, and launches the ball. Launch velocity is the
 * shooter's base vector plus the static speedFactor and swipeFactore, in this object's local
 * space. Each shot locks input, schedules the ball's destruction, sets
 * BallDropSound.isNewBallShoot and advances shootBall. In the ArcadeMode and PlayMode scenes,
 * UpdatePlayerPos picks the next shooter at random. On device it runs when the next swipe
 * qualifies; in the editor it runs right after each shot. The static tempBasketBall prefab must be
 * set before UpdatePlayerPos runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class NewBall : MonoBehaviour
{
	/// <summary>
	/// The prefab that every new ball is instantiated from. It is static and is not assigned in
	/// this class.
	/// </summary>
	[NonSerialized]
	public static GameObject tempBasketBall;

	public GameObject tempFollowBall;

	public GameObject followBall;

	public GameObject turnIndicator;

	/// <summary>
	/// Spawn points indexed by shooter number minus one, so they need five entries in ArcadeMode
	/// and PlayMode.
	/// </summary>
	public Transform[] launchPos;

	/// <summary>
	/// Turn-indicator x positions, filled in Start. ShootBall1 uses [1], ShootBall2 uses [2], and
	/// the other shooters use [0].
	/// </summary>
	public float[] indicatorPos;

	public GameObject ball1;

	public GameObject ball2;

	public GameObject ball3;

	public GameObject ball4;

	public GameObject ball5;

	/// <summary>
	/// These gate button shooting per player. Each is cleared when that player shoots, and
	/// UpdatePlayerPos sets them all back to true.
	/// </summary>
	public bool canControl1;

	public bool canControl2;

	public bool canControl3;

	public bool canControl4;

	public bool canControl5;

	/// <summary>
	/// Seconds from launch until the ball object is destroyed.
	/// </summary>
	public float destroyTime;

	public GameObject player1;

	public GameObject player2;

	public GameObject player3;

	public GameObject player4;

	public GameObject player5;

	public Transform b1Parent;

	public Transform b2Parent;

	public Transform b3Parent;

	public Transform b4Parent;

	public Transform b5Parent;

	public float yVel;

	public float zVel;

	/// <summary>
	/// Added to the y component and subtracted from the z component of every launch. It is static
	/// and is not changed here.
	/// </summary>
	[NonSerialized]
	public static float speedFactor;

	/// <summary>
	/// Added to the x component of a launch and reset to 0 after each shot.
	/// </summary>
	[NonSerialized]
	public static float swipeFactore;

	public GameObject gameCamera;

	/// <summary>
	/// The shooter (1 to 5) that fires next. It stays 0 if UpdatePlayerPos returns early, and then
	/// touch shots fire nothing.
	/// </summary>
	private int shootBall;

	private float fingerStartTime;

	private Vector2 fingerStartPos;

	/// <summary>
	/// False until the first touch shot, so the first swipe uses the ball spawned in Start instead
	/// of respawning.
	/// </summary>
	private bool isBallShootedFirst;

	/// <summary>
	/// Set when a qualifying swipe starts the aim animation. The touch's end then fires the shot
	/// and clears it.
	/// </summary>
	private bool isPlayerAimed;

	private bool isSwipe;

	/// <summary>
	/// A swipe must move more than 50 pixels within 0.5 seconds of touch-down.
	/// </summary>
	private float minSwipeDist;

	private float maxSwipeTime;

	/// <summary>
	/// 80-pixel squares in the bottom corners, in top-left GUI coordinates. A swipe whose current
	/// point is inside one does not respawn the shooter.
	/// </summary>
	private Rect leftRect;

	private Rect rightRect;

	/// <summary>
	/// Locks input for 1.2 seconds after each shot, until UnlockInput clears it.
	/// </summary>
	[NonSerialized]
	public static bool isInputLocked;

	public NewBall()
	{
		indicatorPos = new float[3];
		canControl1 = true;
		canControl2 = true;
		canControl3 = true;
		canControl4 = true;
		canControl5 = true;
		destroyTime = 4.5f;
		fingerStartPos = Vector2.zero;
		minSwipeDist = 50f;
		maxSwipeTime = 0.5f;
	}

	public virtual void Start()
	{
		AdsManager.SharedObject().HideBanner();
		isInputLocked = false;
		indicatorPos[0] = 1.60017f;
		indicatorPos[1] = -0.03944671f;
		indicatorPos[2] = -1.55632f;
		// On a screen 1080 pixels tall, both rects start at y 984.
		leftRect = new Rect(16f, Screen.height - 96f, 80f, 80f);
		rightRect = new Rect(Screen.width - 96f, Screen.height - 96f, 80f, 80f);
		isBallShootedFirst = false;
		UpdatePlayerPos();
	}

	public virtual void Update()
	{
		// Input is ignored while the game is over or paused.
		if (Score.isGameOver || Score.isGamePaused)
		{
			return;
		}
		if (!isInputLocked)
		{
			if (Input.touchCount > 0)
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					switch (touches[i].phase)
					{
					case TouchPhase.Began:
						isSwipe = true;
						fingerStartTime = Time.time;
						fingerStartPos = touches[i].position;
						break;
					case TouchPhase.Moved:
					{
						float swipeTime = Time.time - fingerStartTime;
						float swipeDist = (touches[i].position - fingerStartPos).magnitude;
						// Moving 80 pixels in 0.3 seconds qualifies; the same move in 0.6 seconds
						// does not. The isPlayerAimed check stops repeat aims during one swipe.
						if (isSwipe && swipeTime < maxSwipeTime && swipeDist > minSwipeDist && !isPlayerAimed)
						{
							// Touch y is measured from the bottom, so it is flipped to match the
							// top-origin Rects.
							if (isBallShootedFirst && !leftRect.Contains(new Vector2(touches[i].position.x, Screen.height - touches[i].position.y)) && !rightRect.Contains(new Vector2(touches[i].position.x, Screen.height - touches[i].position.y)))
							{
								// From the second shot on, a qualifying swipe spawns a fresh
								// random shooter and ball before aiming.
								UpdatePlayerPos();
							}
							if (shootBall == 1)
							{
								player1.animation.PlayQueued("aim");
							}
							else if (shootBall == 2)
							{
								player2.animation.PlayQueued("aim");
							}
							else if (shootBall == 3)
							{
								player3.animation.PlayQueued("aim");
							}
							else if (shootBall == 4)
							{
								player4.animation.PlayQueued("aim");
							}
							else if (shootBall == 5)
							{
								player5.animation.PlayQueued("aim");
							}
							isPlayerAimed = true;
						}
						break;
					}
					case TouchPhase.Ended:
						if (isPlayerAimed)
						{
							// Set before shooting so BallDropSound treats the next collision as
							// this shot's result.
							BallDropSound.isNewBallShoot = true;
							if (shootBall == 1)
							{
								ShootBall1();
							}
							else if (shootBall == 2)
							{
								ShootBall2();
							}
							else if (shootBall == 3)
							{
								ShootBall3();
							}
							else if (shootBall == 4)
							{
								ShootBall4();
							}
							else if (shootBall == 5)
							{
								ShootBall5();
							}
							if (!isBallShootedFirst)
							{
								isBallShootedFirst = true;
							}
							isPlayerAimed = false;
						}
						break;
					}
				}
			}
			// The Player1 to Player5 buttons work apart from swipes: pressing plays the aim
			// animation and releasing fires. canControl stops a second shot from the same player
			// until UpdatePlayerPos resets it.
			if (Input.GetButtonDown("Player1") && canControl1)
			{
				player1.animation.PlayQueued("aim");
			}
			else if (Input.GetButtonUp("Player1") && canControl1)
			{
				ShootBall1();
				BallDropSound.isNewBallShoot = true;
			}
			if (Input.GetButtonDown("Player2") && canControl2)
			{
				player2.animation.PlayQueued("aim");
			}
			else if (Input.GetButtonUp("Player2") && canControl2)
			{
				ShootBall2();
				BallDropSound.isNewBallShoot = true;
			}
			if (Input.GetButtonDown("Player3") && canControl3)
			{
				player3.animation.PlayQueued("aim");
			}
			else if (Input.GetButtonUp("Player3") && canControl3)
			{
				ShootBall3();
				BallDropSound.isNewBallShoot = true;
			}
			if (Input.GetButtonDown("Player4") && canControl4)
			{
				player4.animation.PlayQueued("aim");
			}
			else if (Input.GetButtonUp("Player4") && canControl4)
			{
				ShootBall4();
				BallDropSound.isNewBallShoot = true;
			}
			if (Input.GetButtonDown("Player5") && canControl5)
			{
				player5.animation.PlayQueued("aim");
			}
			else if (Input.GetButtonUp("Player5") && canControl5)
			{
				ShootBall5();
				BallDropSound.isNewBallShoot = true;
			}
		}
	}

	public virtual void UnlockInput()
	{
		isInputLocked = false;
	}

	public virtual void ShootBall1()
	{
		isInputLocked = true;
		Invoke("UnlockInput", 1.2f);
		player1.animation.PlayQueued("shoot");
		// Detaching from the holder parent lets the ball move on its own once gravity and velocity
		// are applied.
		ball1.rigidbody.transform.parent = null;
		ball1.rigidbody.useGravity = true;
		// For example, with yVel 8, zVel -6, speedFactor 2 and no swipe, the local velocity is
		// (-2, 10, -8) before it is turned into world space.
		ball1.rigidbody.velocity = transform.TransformDirection(-2f + swipeFactore, yVel + speedFactor, zVel - speedFactor);
		StartCoroutine(DestroyBall(ball1));
		canControl1 = false;
		// Turn order: 1 goes to 2, 2 goes to 3, and 3, 4 and 5 all go back to 1.
		shootBall = 2;
		player1.animation.PlayQueued("idle");
		swipeFactore = 0f;
		// Only in the editor does this respawn at once and move the turn indicator. On device, the
		// next qualifying swipe does the respawn.
		if (Application.isEditor)
		{
			UpdatePlayerPos();
			UpdateTurnIfVsMode(indicatorPos[1]);
		}
	}

	public virtual void ShootBall2()
	{
		isInputLocked = true;
		Invoke("UnlockInput", 1.2f);
		ball2.rigidbody.transform.parent = null;
		player2.animation.PlayQueued("shoot");
		ball2.rigidbody.useGravity = true;
		ball2.rigidbody.velocity = transform.TransformDirection(0f + swipeFactore, yVel + speedFactor, zVel - speedFactor);
		StartCoroutine(DestroyBall(ball2));
		canControl2 = false;
		shootBall = 3;
		player2.animation.PlayQueued("idle");
		swipeFactore = 0f;
		if (Application.isEditor)
		{
			UpdatePlayerPos();
			UpdateTurnIfVsMode(indicatorPos[2]);
		}
	}

	public virtual void ShootBall3()
	{
		isInputLocked = true;
		Invoke("UnlockInput", 1.2f);
		ball3.rigidbody.transform.parent = null;
		player3.animation.PlayQueued("shoot");
		ball3.rigidbody.useGravity = true;
		ball3.rigidbody.velocity = transform.TransformDirection(2.1f + swipeFactore, yVel + speedFactor, zVel - speedFactor);
		StartCoroutine(DestroyBall(ball3));
		canControl3 = false;
		shootBall = 1;
		player3.animation.PlayQueued("idle");
		swipeFactore = 0f;
		if (Application.isEditor)
		{
			UpdatePlayerPos();
			UpdateTurnIfVsMode(indicatorPos[0]);
		}
	}

	public virtual void ShootBall4()
	{
		isInputLocked = true;
		Invoke("UnlockInput", 1.2f);
		ball4.rigidbody.transform.parent = null;
		player4.animation.PlayQueued("shoot");
		ball4.rigidbody.useGravity = true;
		// Shooters 4 and 5 add fixed offsets to the y and z components as well as using their own
		// base x.
		ball4.rigidbody.velocity = transform.TransformDirection(2.28f + swipeFactore, yVel + speedFactor - 0.8f, zVel - speedFactor + 1f);
		StartCoroutine(DestroyBall(ball4));
		canControl4 = false;
		shootBall = 1;
		player4.animation.PlayQueued("idle");
		swipeFactore = 0f;
		if (Application.isEditor)
		{
			UpdatePlayerPos();
			UpdateTurnIfVsMode(indicatorPos[0]);
		}
	}

	public virtual void ShootBall5()
	{
		isInputLocked = true;
		Invoke("UnlockInput", 1.2f);
		ball5.rigidbody.transform.parent = null;
		player5.animation.PlayQueued("shoot");
		ball5.rigidbody.useGravity = true;
		ball5.rigidbody.velocity = transform.TransformDirection(-6.1f + swipeFactore, yVel + speedFactor - 1.43f, zVel - speedFactor - 1.8f);
		StartCoroutine(DestroyBall(ball5));
		canControl5 = false;
		shootBall = 1;
		player5.animation.PlayQueued("idle");
		swipeFactore = 0f;
		if (Application.isEditor)
		{
			UpdatePlayerPos();
			UpdateTurnIfVsMode(indicatorPos[0]);
		}
	}

	/// <summary>
	/// Waits destroyTime (4.5 s by default) and then destroys the ball, even if it is still moving.
	/// One coroutine starts per shot, so several can be pending at once.
	/// </summary>
	public virtual IEnumerator DestroyBall(GameObject ball)
	{
		yield return new WaitForSeconds(destroyTime);
		UnityEngine.Object.Destroy(ball.gameObject);
	}

	/// <summary>
	/// Moves only the indicator's x position, and only in the three VsMode scenes.
	/// </summary>
	public virtual void UpdateTurnIfVsMode(float indicatorPos)
	{
		if (isVsMode())
		{
			Vector3 position = turnIndicator.transform.position;
			position.x = indicatorPos;
			turnIndicator.transform.position = position;
		}
	}

	public virtual void UpdatePlayerPos()
	{
		// Outside ArcadeMode and PlayMode, no shooter is chosen and no ball is spawned.
		if (!isArcadeOrPlayMode())
		{
			return;
		}
		// The integer Random.Range excludes its upper bound, so this returns 1 to 5.
		shootBall = UnityEngine.Random.Range(1, 6);
		// Every player is re-enabled, so the shooter chosen next can fire by button.
		canControl1 = canControl2 = canControl3 = canControl4 = canControl5 = true;
		Debug.Log("Arcade Mode  ::  " + shootBall);
		if (shootBall == 1)
		{
			player1.SetActive(true);
			player1.animation.PlayQueued("idle");
			player2.SetActive(false);
			player3.SetActive(false);
			player4.SetActive(false);
			player5.SetActive(false);
			// The new ball replaces the ball1 reference and stays parented to b1Parent until it is
			// shot.
			ball1 = (GameObject)UnityEngine.Object.Instantiate(tempBasketBall, launchPos[0].position, launchPos[0].rotation);
			ball1.rigidbody.transform.parent = b1Parent;
		}
		else if (shootBall == 2)
		{
			player1.SetActive(false);
			player2.SetActive(true);
			player2.animation.PlayQueued("idle");
			player3.SetActive(false);
			player4.SetActive(false);
			player5.SetActive(false);
			ball2 = (GameObject)UnityEngine.Object.Instantiate(tempBasketBall, launchPos[1].position, launchPos[1].rotation);
			ball2.rigidbody.transform.parent = b2Parent;
		}
		else if (shootBall == 3)
		{
			player1.SetActive(false);
			player2.SetActive(false);
			player3.SetActive(true);
			player3.animation.PlayQueued("idle");
			player4.SetActive(false);
			player5.SetActive(false);
			ball3 = (GameObject)UnityEngine.Object.Instantiate(tempBasketBall, launchPos[2].position, launchPos[2].rotation);
			ball3.rigidbody.transform.parent = b3Parent;
		}
		else if (shootBall == 4)
		{
			player1.SetActive(false);
			player2.SetActive(false);
			player3.SetActive(false);
			player4.SetActive(true);
			player4.animation.PlayQueued("idle");
			player5.SetActive(false);
			ball4 = (GameObject)UnityEngine.Object.Instantiate(tempBasketBall, launchPos[3].position, launchPos[3].rotation);
			ball4.rigidbody.transform.parent = b4Parent;
		}
		else if (shootBall == 5)
		{
			player1.SetActive(false);
			player2.SetActive(false);
			player3.SetActive(false);
			player4.SetActive(false);
			player5.SetActive(true);
			player5.animation.PlayQueued("idle");
			ball5 = (GameObject)UnityEngine.Object.Instantiate(tempBasketBall, launchPos[4].position, launchPos[4].rotation);
			ball5.rigidbody.transform.parent = b5Parent;
		}
	}

	/// <summary>
	/// True only in the two scenes where shooters are chosen at random.
	/// </summary>
	public virtual bool isArcadeOrPlayMode()
	{
		return Application.loadedLevelName.Equals("ArcadeMode") || Application.loadedLevelName.Equals("PlayMode");
	}

	/// <summary>
	/// True in the three VsMode scenes, where the turn indicator is used.
	/// </summary>
	public virtual bool isVsMode()
	{
		return Application.loadedLevelName.Equals("VsModeL1") || Application.loadedLevelName.Equals("VsModeL2") || Application.loadedLevelName.Equals("VsModeL3");
	}
}
