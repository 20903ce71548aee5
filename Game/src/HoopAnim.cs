/// <summary>
/// Plays the rim clip through the object's audio source whenever something collides with the hoop.
/// </summary>
[System.Serializable]
public class HoopAnim : UnityEngine.MonoBehaviour {
	public bool goOtherDirection;
	public float speed;
	public UnityEngine.AudioClip rim;
	public HoopAnim() {
		speed = 2;
	}
	public virtual void Start() {
	}
	public virtual void Update() {
	}
	public virtual void OnCollisionEnter() {
		// Volume is reset before every hit, so each rim sound plays at full level.
		this.audio.volume = 1;
		this.audio.PlayOneShot(rim);
	}
	public virtual void Main() {
	}
}
