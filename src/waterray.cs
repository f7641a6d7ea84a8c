/*
 * Puts out fires with a water stream. Each frame it casts a 10-unit ray along the object's local
 * up axis, starting from a position shifted by frontoffSets. While TimeController.waterAnim is
 * true, hitting a collider tagged fire1 to fire5 starts a coroutine that switches that fire's
 * parts off in stages. Static fN flags mark a fire as out, and fFront, f2Front and f3Front gate
 * the stages of fires 1 to 3. Once fires 1 to 3 are out, mc ends the level with success.
 */
using UnityEngine;
using System.Collections;

public class waterray : MonoBehaviour
{
    RaycastHit hit;
    Ray ray;
    /// <summary>
    /// These statics can be read by other scripts; Start resets them because statics survive scene
    /// reloads.
    /// </summary>
    public static bool f1 = false;

    public GameObject waterP;
    public GameObject gameC;
    public GameObject[] fire1A;
    public GameObject[] fire2A;
    public GameObject[] fire3A;
    public GameObject[] fire4A;
    public GameObject[] fire5A;


    public static bool f2;
    public static bool f3;
    public static bool f4;
    public static bool f5;
    public Vector3 frontoffSets;

   public static bool fFront;
   public static bool f2Front;
   public static bool f3Front;
  

    
    // Use this for initialization
    void Start()
    {

        f1 = false;
        f2 = false;
        f3 = false;
        f4 = false;
        f5 = false;

        fFront = false;
        f2Front = false;
        f3Front = false;
    }

    // Update is called once per frame
    void Update()
    {

        // Only fires 1 to 3 count toward success; f4 and f5 play no part here.
        if (f1 == true && f2 == true && f3 == true)
        {
            StartCoroutine("mc");
        }

        // TransformDirection turns local up into world space. The debug line is drawn one unit
        // long, while the cast reaches 10 units.
        Vector3 fwd = transform.TransformDirection(Vector3.up);
        Debug.DrawRay(transform.position + frontoffSets, fwd, Color.red);
        if (Physics.Raycast(transform.position + frontoffSets, fwd, out hit, 10.0f) && TimeController.waterAnim)
        {
            // The front flags are recomputed on every hit, so hitting fire2 sets fFront false.
            // When nothing is hit, or waterAnim is false, the flags keep their last values.
            if (hit.collider.tag == "fire1")
            {
                fFront = true;
                // Starting by name launches a new coroutine on every frame the ray stays on the
                // fire, so several run at once. Switching off an object that is already inactive
                // changes nothing.
                StartCoroutine("fire1ex");
              
            }
            else fFront = false;
            if (hit.collider.tag == "fire2")
            {
                f2Front = true;
                StartCoroutine("fire2ex");
                  
            }
            else f2Front = false;
            

            if (hit.collider.tag == "fire3")
            {
                f3Front = true;
                
                StartCoroutine("fire3ex");
            }
            else f3Front = false;
            if (hit.collider.tag == "fire4")
            {
                StartCoroutine("fire4ex");
            }
            if (hit.collider.tag == "fire5")
            {
                StartCoroutine("fire5ex");
            }

        }

    }

    IEnumerator mc()
    {
        
        // These waits use scaled time: 0.5 s before the water turns off, then 2 s more before the
        // dialog and pause.
        yield return new WaitForSeconds(0.5f);
        waterP.SetActive(false);
        yield return new WaitForSeconds(2f);
       GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
        Time.timeScale = 0f;
        gameC.SetActive(false);

    }

    /// <summary>
    /// Part 0 goes out at 2 s, part 1 at 4 s (which also sets f1), and parts 2 and 3 at 5 s. Each
    /// stage only runs if fFront is true at that moment. fire1A needs 4 entries, and fire2A and
    /// fire3A need 3.
    /// </summary>
    IEnumerator fire1ex()
    {
        yield return new WaitForSeconds(2f);
        if (fFront == true)
        {
            fire1A[0].SetActive(false);
        }

        yield return new WaitForSeconds(2f);
        if (fFront == true)
        {
            fire1A[1].SetActive(false);
            f1 = true;
        }


        yield return new WaitForSeconds(1f);
        if (fFront == true)
        {
            fire1A[2].SetActive(false);
            fire1A[3].SetActive(false);
        }


    }

    IEnumerator fire2ex()
    {
        yield return new WaitForSeconds(2f);
        if (f2Front == true)
        {
            fire2A[0].SetActive(false);
        }

        yield return new WaitForSeconds(2f);
        if (f2Front == true)
        {
            fire2A[1].SetActive(false);
            f2 = true;
        }

        yield return new WaitForSeconds(1f);
        if (f2Front == true)
        {
            fire2A[2].SetActive(false);
        }


    }

    IEnumerator fire3ex()
    {
        yield return new WaitForSeconds(2f);
        if (f3Front == true)
        {
            fire3A[0].SetActive(false);
        }


        yield return new WaitForSeconds(2f);
        if (f3Front == true)
        {
            fire3A[1].SetActive(false);
            f3 = true;
        }

        yield return new WaitForSeconds(1f);
        if (f3Front == true)
        {
            fire3A[2].SetActive(false);
        }


    }

    /// <summary>
    /// Unlike fires 1 to 3, the stages of fires 4 and 5 check no front flag, so they always finish
    /// once started.
    /// </summary>
    IEnumerator fire4ex()
    {
        yield return new WaitForSeconds(2f);
        fire4A[0].SetActive(false);

        yield return new WaitForSeconds(2f);
        fire4A[1].SetActive(false);
        f4 = true;


        yield return new WaitForSeconds(1f);
        fire4A[2].SetActive(false);

    }
    IEnumerator fire5ex()
    {
        yield return new WaitForSeconds(2f);
        fire5A[0].SetActive(false);

        yield return new WaitForSeconds(2f);
        fire5A[1].SetActive(false);
        f5 = true;


        yield return new WaitForSeconds(1f);
        fire5A[2].SetActive(false);

    }
}
