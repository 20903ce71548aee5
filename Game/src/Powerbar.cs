/*
 * Turns a swipe or a held player button into a shot. While charging, a power value climbs each
 * frame and is mapped into NewBall.speedFactor, and the angle of a mostly sideways swipe is mapped
 * into NewBall.swipeFactore. The touch and button checks set the increasing, thePower and swipe
 * fields, and the Speed Factor section reads them in the same Update. OnGUI draws the power as a
 * bar in a 1280 by 800 layout. Nothing updates once Score.isGameOver is set.
 */
using UnityEngine;

public class Powerbar : MonoBehaviour {

    public float fullPower = 194f;
    float thePower;
    public bool increasing;
    float barSpeed = 25f;

    public Texture barColor ;


    private float fingerStartTime = 0.0f;
    private Vector2 fingerStartPos = Vector2.zero;

    bool showPowerBar;
    bool isSwipe;
    /// <summary>
    /// These are the swipe gates, in screen pixels and seconds: the finger must travel more than 30
    /// within half a second of touching down before power starts to build.
    /// </summary>
    float minSwipeDist = 30.0f;
    float maxSwipeTime = 0.5f;
    float native_width;
    float native_height;

    private float gestureTime;
    private float gestureDist;
    public GUISkin customSkin;
    string swipe;

    float swipeType;
    string swipeDirection = string.Empty;
    float magintude;
    float swipeAngle;


    private Vector2 _startPos;
    private Vector2 _endPos;
    Vector2 direction;
    string message = string.Empty;

    public void Start()
    {
        native_width = 1280;
        native_height = 800;
        // Overrides the field default of 25. At 130 per second, a device charge reaches 140 after
        // about 1.08 s, while the editor's 50 takes 2.8 s.
        if(Application.isEditor)
         barSpeed =50;
        else
         barSpeed = 130;
    }

    // Update is called once per frame
    public void Update() {

        if (Score.isGameOver)
            return;

        // In the editor the mouse stands in for touch, but it only sets the swipe fields and never
        // starts charging. direction is recomputed every frame from the stored press and release
        // points, so a horizontal result persists until a new click changes it.
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0)) { // mouse's left button pressed
                _startPos = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0)) { // mouse released 
                _endPos = Input.mousePosition;
                swipeAngle = Vector3.Angle(_endPos - _startPos, Vector3.up); // angle between startPos and endPos 
                swipeAngle = Mathf.Clamp(swipeAngle, 0, 75);
            }
            direction = _endPos - _startPos;
            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
            {
                swipeDirection = "Horizontal";
                swipeType = Mathf.Sign(direction.x);
            }

        }

            // Touch input is read only while NewBall.isInputLocked is false. Button input below is read
            // regardless.
            if (NewBall.isInputLocked == false)
            {
                #region Key board は入力
                if (Input.touchCount > 0)
                {
                    TouchPhase touchPhase;
                    foreach(Touch touch in Input.touches){
                        touchPhase = touch.phase;
                        switch(touchPhase){
                         // A new touch resets both NewBall factors and clears swipeDirection, so
                         // the previous swipe's curve stops applying until this touch ends.
                         case TouchPhase.Began:
                            isSwipe = true;
                            showPowerBar = true;
                            fingerStartTime = Time.time;
                            fingerStartPos = touch.position;
                            NewBall.speedFactor = 0;
                            swipeDirection = string.Empty;         
                            NewBall.swipeFactore = 0;
                        break;

                        case TouchPhase.Moved:
                            gestureTime = Time.time - fingerStartTime;
                            gestureDist = (touch.position - fingerStartPos).magnitude;
                            // Charging starts only once the drag passes 30 pixels within 0.5 s, so
                            // a slow drag never sets increasing. Once set, it stays on until the
                            // touch ends.
                            if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                            {
                                increasing = true;
                            }
                        break;

                        case TouchPhase.Ended:      
                         if (increasing)
                            {
                               direction = touch.position-fingerStartPos;
                               magintude = direction.magnitude;
                               // The angle is measured from straight up and clamped to 0..75. For
                               // mostly sideways swipes it is measured again from straight down: a
                               // swipe of (100, -60) gives about 59, while (100, 60) gives about
                               // 121 and is clamped to 75.
                               swipeAngle = Vector3.Angle(touch.position-fingerStartPos,Vector3.up); // angle between startPos and endPos
                               swipeAngle = Mathf.Clamp(swipeAngle, 0, 75);
                                
                               if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                               {
                                     swipeDirection = "Horizontal";
                                     swipeType = Mathf.Sign (direction.x);
                                    
                                     swipeAngle = Vector3.Angle(touch.position-fingerStartPos, Vector3.down); // angle between startPos and endPos
                                     swipeAngle = Mathf.Clamp(swipeAngle, 0, 75);
                                }
                            
                            }
                            // Ending the touch stops charging and zeroes the power but leaves
                            // showPowerBar set, so an empty bar stays drawn.
                            increasing = false;
                            thePower = 0;
                            isSwipe = false;
                        break;

                    }
                }
            }

            // Buttons are read even while NewBall.isInputLocked is true. Holding any of the five
            // buttons charges, and releasing any of them hides the bar and zeroes the power.
            if(Input.GetButtonDown("Player1")||Input.GetButtonDown("Player2")||Input.GetButtonDown("Player3")||Input.GetButtonDown("Player4")||Input.GetButtonDown("Player5"))
            {
                increasing = true;
                showPowerBar = true;
            }
            if(Input.GetButtonUp("Player1")||Input.GetButtonUp("Player2")||Input.GetButtonUp("Player3")||Input.GetButtonUp("Player4")||Input.GetButtonUp("Player5"))
            {
                increasing = false;
                showPowerBar = false;
                thePower =0;
            }
            #endregion


            #region Speed Factor
            // This runs every frame while swipeDirection is Horizontal, since only a touch start
            // clears it. Rightward swipes (swipeType +1) give negative factors and leftward swipes
            // give positive ones. Angles of 20 or less, exactly 30, or from 60 to 70 leave the
            // previous swipeFactore unchanged. A swipe clamped to 75 falls in the above-70 band,
            // giving -1.20 to the right.
            if (swipeDirection.Equals("Horizontal"))
            {
                if (swipeType > 0)
                {
                    if (swipeAngle>20 && swipeAngle<30)   
                        NewBall.swipeFactore = -0.30f;
                    else if (swipeAngle>30 && swipeAngle<60)    
                        NewBall.swipeFactore = -0.80f;
                    else if (swipeAngle>70)    
                        NewBall.swipeFactore = -1.20f;
                }
               else
               {
                    if (swipeAngle>20 && swipeAngle<30)   
                        NewBall.swipeFactore = 0.30f;
                    else if (swipeAngle>30 && swipeAngle<60)    
                        NewBall.swipeFactore =0.80f;
                    else if (swipeAngle>70)    
                        NewBall.swipeFactore =1.20f;
                }
            }


            if (increasing == true)
            {
                thePower += (Time.deltaTime * barSpeed);
                thePower = Mathf.Clamp (thePower, 0, fullPower);
                     
                // The bands have gaps: values from 60 to 70, or exactly 120 or 140, leave
                // speedFactor at its last value. For example, at 130 per second about 0.5 s of
                // charge gives 65, which keeps the -0.9 set earlier.
                if (thePower < 60)
                    NewBall.speedFactor = -0.900f;
                else if (thePower>70 && thePower<120)   
                    NewBall.speedFactor = 0f;
                else if (thePower>120 && thePower<140)    
                    NewBall.speedFactor = 0.750f;
                else if (thePower>140)    
                    NewBall.speedFactor = 1.500f;
            }
            #endregion
         }
     }

    public void OnGUI()
    {
        GUI.skin = customSkin;
        float resW = Screen.width / native_width;
        float resH = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS( new Vector3(0, 0, 0), Quaternion.identity, new  Vector3 (resW, resH, 1));
        if (showPowerBar == true)
        {
            // The box spans y 430 to 630. The fill's bottom edge sits at 627 and it grows upward
            // by thePower, so at the full power of 194 its top reaches 433, just inside the box.
            GUI.Box(new Rect(30, native_height-(170+200), 30, 200),string.Empty);
            GUI.DrawTexture(new Rect(32, native_height - (144 + 29) - thePower, 26, thePower), barColor);   
        }
    }
    public string getMsg(string val)
    {

        // Appends to the stored text and returns the whole accumulation; calling with a and then b
        // returns a and then ab.
        message += val;
        return message;
    }
}
