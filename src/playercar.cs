/*
 * Drives the player car's collision and health display. Each frame it enables the front or back
 * collider only while speed exceeds 25, by travel direction. It maps health onto a slider, and the
 * first time the slider drops low it pauses the game and shows the add-health panel. damaged()
 * recolours every child mesh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class playercar : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it holds the most recently awakened car.
    /// </summary>
    public static playercar instances;
    public Collider front;
    public Collider back;

    private int cardirection;
    public MeshRenderer[] allparts;
    public Material[] damagecolor;

    public GameObject fire;

    public Slider playerSilder;

    public GameObject addPlayerhealth;

    public bool isadd;

    public float playerhealth = 100;

    void Awake() {

        addPlayerhealth.SetActive(false);
        instances = this;

    }

    void Start ()
    {
        allparts = GetComponentsInChildren<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        cardirection = gameObject.GetComponent<RCC_CarControllerV3>().direction;

            if (gameObject.GetComponent<RCC_CarControllerV3>().speed > 25)
            {
                if (cardirection == 1)
                {
                    front.enabled = true;
                }
                else if (cardirection == -1)
                {
                    back.enabled = true;
                }
                else
                {
                    front.enabled = false; back.enabled = false;
                }
            }
            else
            {
                front.enabled = false; back.enabled = false;
            }

        // Health 60 maps to 1; the 0.3 check below therefore fires at health 18 or less.
        playerSilder.value = playerhealth/60;

        if (playerSilder.value <= 0.3f && isadd == false) {

            addPlayerhealth.SetActive(true);
            // isadd keeps the pause and panel from repeating every frame.
            isadd = true;
            Time.timeScale = 0;
        }
    }


    public void damaged()
    {

        for (int i = 0; i < allparts.Length; i++) {

             // Replaces each renderer's whole material array with damagecolor.
             allparts[i].materials = damagecolor;
        }
    }

    IEnumerator showAddPanel() {
        Time.timeScale = 0;
        yield return null;
    }
}
