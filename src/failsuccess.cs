/*
 * Flashes a damage-tagged object that this body hits between the damagecolor materials and its
 * own, with the fail sound on, then silences the sound and shows the failed dialog. Entering a
 * success trigger sets the shared checker flag, which blocks any later flashing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class failsuccess : MonoBehaviour
{
    public Material[] damagecolor;
    public Material[] temp;
    public GameObject hitobject;
    int i = 1;
    public GameObject failsound;
    // Start is called before the first frame update
    void Start()
    {
        failsound = GameObject.FindWithTag("failsound");
    }

    private void OnCollisionEnter(Collision col)
    {
        Debug.Log("collision is " + col.gameObject.name);
        // i is 1 until the first flash, so a touch while flashing neither saves the flash materials nor starts a second chain.
        if (col.gameObject.tag == "damage" && i == 1)
        {

            Debug.Log("Player is dead!!!!!!!!!");
            Debug.Log("damage " + damagecolor);
            hitobject = col.gameObject;
            // Saved before the swap so Blink2 can restore the object's own materials.
            temp = hitobject.GetComponent<MeshRenderer>().materials;
            if (checker == false)
            {
                Blink1();
            }
        }

    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "success")
        {
            Debug.Log("success");
            checker = true;
            ObjectiveHandler.instance.EnemyKilled();
           
            
        }
    }
    void Blink1()
    {
        failsound.GetComponent<AudioSource>().enabled = true;
        hitobject.GetComponent<MeshRenderer>().materials = damagecolor;
        // Across calls i runs from 2 to 9: eight damage flashes and seven restores, 0.3 s apart,
        // then failer.
        i++;
        if (i <=8)
        {
            Invoke("Blink2", 0.3f);
        }
        else
        {
            Invoke("failer", 0);
        }

    }
    void Blink2()
    {
        hitobject.GetComponent<MeshRenderer>().materials = temp;
        Invoke("Blink1", 0.3f);
    }
    void failer()
    {
        failsound.GetComponent<AudioSource>().enabled = false;
        GameDialogs.instance.Dia_Failed();
    }
    /// <summary>
    /// Because it is static, one success stops damage flashes for every instance; this file only
    /// ever sets it to true.
    /// </summary>
    public static bool checker = false;
}
