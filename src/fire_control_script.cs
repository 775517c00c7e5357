/*
 * Turns pointer presses on the fire button into a held flag and passes that flag every frame to
 * the WeaponSetupScript on the player's gun. Start hooks PointerDown and PointerUp onto this
 * object's EventTrigger, then waits three seconds before fetching the gun from the active player
 * vehicle's HR_PlayerHandler; until then Update sends nothing. Sending on every frame matters,
 * because each mini gun clears its fire request after a single frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class fire_control_script : MonoBehaviour
{
    public GameObject fire_button;
    public EventTrigger event_obj;
    public GameObject player_car;
    public GameObject gun_object;

    public WeaponSetupScript weapon_obj;

    /// <summary>
    /// True from PointerDown until the following PointerUp.
    /// </summary>
    public bool down;

    // Start is called before the first frame update
    void Start()
    {
        player_car = GameObject.FindGameObjectWithTag("Player");

        #region  Event trigger for Fire button

        // This object needs its own EventTrigger; the new entries are appended after any existing
        // ones.
        EventTrigger trigger = GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        // Pointer events reach EventTrigger callbacks as PointerEventData, so the cast holds for
        // both entries.
        entry.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry);


        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.PointerUp;
        entry1.callback.AddListener((data) => { OnPointerUpDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry1);



        #endregion
        StartCoroutine(intializeData());
    }

    IEnumerator intializeData()
    {
        yield return new WaitForSeconds(3);

        // Needs RCC_SceneManager's active vehicle to carry an HR_PlayerHandler at that moment, or
        // this throws and gun_object stays unset.
        gun_object = RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<HR_PlayerHandler>()._playerGun;

    }

    #region  Fire Button event functions
    public void OnPointerDownDelegate(PointerEventData eventdata)
    {
        down = true;
    }

    public void OnPointerUpDelegate(PointerEventData eventdata)
    {
        down = false;
    }
    #endregion
    // Update is called once per frame
    void Update()
    {
        // Both branches send the current flag, so the guns get true on every frame the button is
        // held and false on every frame after release.
        if (down == true)
        {
            if (gun_object)
            {
                // The gun object must have a WeaponSetupScript, or this call throws.
                gun_object.GetComponent<WeaponSetupScript>().FireButtonState(down);
            }
        }
        else
        {
            if (gun_object)
            {
                gun_object.GetComponent<WeaponSetupScript>().FireButtonState(down);
            }
        }

    }




}
