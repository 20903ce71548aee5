/*
 * Each time this component is enabled, it picks which of five camera objects is live. The first
 * flag found true, checked from player1CamOn to player5CamOn, has its camera activated and the
 * other four deactivated, so a changed flag takes effect only on the next enable.
 */
using UnityEngine;

public class PlayerCam : MonoBehaviour
{
    public GameObject player1Cam;
    public GameObject player2Cam;
    public GameObject player3Cam;
    public GameObject player4Cam;
    public GameObject player5Cam;

    public bool player1CamOn = false;
    public bool player2CamOn = false;
    public bool player3CamOn = false;
    public bool player4CamOn = false;
    public bool player5CamOn = false;

    public void OnEnable()
    {
        // The checks run in order, so when several flags are true the lowest-numbered one wins;
        // for example, player2CamOn and player4CamOn both true shows player2Cam. With every flag
        // false, no camera is touched and each keeps its current state.
        if (player1CamOn == true)
        {
            player1Cam.SetActive(true);
            player2Cam.SetActive(false);
            player3Cam.SetActive(false);
            player4Cam.SetActive(false);
            player5Cam.SetActive(false);
        }
        else if (player2CamOn == true)
        {
            player1Cam.SetActive(false);
            player2Cam.SetActive(true);
            player3Cam.SetActive(false);
            player4Cam.SetActive(false);
            player5Cam.SetActive(false);
        }
        else if (player3CamOn == true)
        {
            player1Cam.SetActive(false);
            player2Cam.SetActive(false);
            player3Cam.SetActive(true);
            player4Cam.SetActive(false);
            player5Cam.SetActive(false);
        }
        else if (player4CamOn == true)
        {
            player1Cam.SetActive(false);
            player2Cam.SetActive(false);
            player3Cam.SetActive(false);
            player4Cam.SetActive(true);
            player5Cam.SetActive(false);
        }
        else if (player5CamOn == true)
        {
            player1Cam.SetActive(false);
            player2Cam.SetActive(false);
            player3Cam.SetActive(false);
            player4Cam.SetActive(false);
            player5Cam.SetActive(true);
        }
    }
}
