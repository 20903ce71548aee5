/*
 * Scores balls passing the hoop trigger, tells them apart by their clone names, and sets
 * NewBall.tempBasketBall to pick the next ball. A scored ball is renamed Dead Ball so that it
 * cannot score twice.
 */
using System;
using UnityEngine;

public class ThroughHoop : MonoBehaviour
{
    public ParticleEmitter foamParticle;
    public ParticleEmitter fireParticle;
    public GameObject basketBall;
    public GameObject flameBall;
    [NonSerialized]
    public static int  hitCount = 0;
    public bool running = false;
    /// <summary>
    /// This is the number of seconds after the first regular hit before EndTimer resets hitCount,
    /// so five hits must land within 12 s to earn a flame ball.
    /// </summary>
    public int endBonusTime = 12;
	
    public AudioClip net;
    public AudioClip clapping;
    public void Awake()
    {
        NewBall.tempBasketBall = basketBall;
    }

    public void Update()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Flameball(Clone)")
        {
            fireParticle.emit = true;
            hitCount = 0;
            Score.score += 5;
        }
        else if (other.gameObject.name == "Basketball(Clone)")
        {
            foamParticle.emit = true;
            if (running == false) StartTimer();
            hitCount += 1;
            Score.score++;
        }
        else
        {
            // A dead ball or any other object scores nothing, plays nothing and leaves the next ball as it is.
            return;
        }

        other.gameObject.name = "Dead Ball";
        this.audio.volume =1;	
        this.audio.PlayOneShot(net);
        this.audio.PlayOneShot(clapping);
        Invoke("removeGoalIndicator", 0.5f);
		
        // After the fifth regular hit in a window, the next ball is a flame ball. A scored flame
        // ball resets hitCount to 0, and 0 % 5 is 0, so the ball after it is a flame ball too.
        if (hitCount % 5 == 0) 
            NewBall.tempBasketBall = flameBall;
        else
            NewBall.tempBasketBall = basketBall;

    }
	
    public void StartTimer() {
			
        running = true;
        Invoke("EndTimer",endBonusTime);
    }
	
    public void EndTimer() {
        hitCount = 0;
        running = false;
    }
	
    public void removeGoalIndicator() {
        foamParticle.emit = false;
        fireParticle.emit = false;
    }
}
