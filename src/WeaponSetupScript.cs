/*
 * Relays the fire button state to every mini gun in miniGuns and keeps four direction keys as
 * pressed or released flags.
 */
using UnityEngine;

public class WeaponSetupScript : MonoBehaviour
{
    public MiniGunScript[] miniGuns;

    bool up = false, down = false, left = false, right = false;


    // Start is called before the first frame update
    void Start()
    {
        up = false;
        down = false;
        left = false;
        right = false;
    }

    public void FireButtonState(bool pressed)
    {

        // Each gun only stores the flag and clears it in its own LateUpdate, so this has to be
        // called every frame to keep the guns firing.
        for (int i = 0; i < miniGuns.Length; i++)
        {
            miniGuns[i].fireButton_State(pressed);
        }


    }

    // Update is called once per frame
    void Update()
    {
    }




    /// <summary>
    /// The key handlers come in down and up pairs, each pair setting and then clearing one of the
    /// four flags.
    /// </summary>
    public void UpKeyDown()
    {
        up = true;
    }

    public void DownKeyDown()
    {
        down = true;
    }

    public void LeftKeyDown()
    {
        left = true;
    }

    public void RightKeyDown()
    {
        right = true;
    }

    public void UpKeyUp()
    {
        up = false;
    }

    public void DownKeyUp()
    {
        down = false;
    }

    public void LeftKeyUp()
    {
        left = false;
    }
    public void RightKeyUp()
    {
        right = false;
    }

}
