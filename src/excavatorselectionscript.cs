/*
 * A two-vehicle picker for a menu scene. Each frame, the value of exnumber decides which models,
 * bars, price text and buy button are shown. Clicks are handled by casting a ray from the main
 * camera and matching the name of the collider that was hit. A click can change exnumber, load the
 * next scene, close the cash dialog or buy the second vehicle. Cash and ownership persist in
 * PlayerPrefs, and the static selection flag is later read by shift.Start to tint a material.
 */
using UnityEngine;

public class excavatorselectionscript : MonoBehaviour {
    Ray ray;
    RaycastHit hit;
    /// <summary>
    /// Index of the vehicle on screen, kept between 1 and 2 by the click handling; 1 costs nothing
    /// and 2 costs 5000.
    /// </summary>
    int exnumber;
    public TextMesh price;
    public TextMesh cash;
    public GameObject red;
    public GameObject yellow;
    public GameObject buy;
    public GameObject cashdialog;
    public GameObject Okbutton;
    public GameObject yelowbusbar;
    public GameObject whitebusbar;

    private AndroidJavaClass exitClass = null;
    private AndroidJavaObject exitClassObject = null;

    public GameObject t;
    public Material mat1;
    public Material mat2;
    public Material[] materials;
    private bool isChanged=false;

    /// <summary>
    /// Static, so it outlives a scene load and shift can read it. A "left" click sets it true and a
    /// "right" click sets it false.
    /// </summary>
    public static bool selection = false;

	// Use this for initialization
	void Start () {
        // The static keeps its value across scene loads, so it is reset here; otherwise the last
        // visit's choice would carry over.
        selection = false;
        exnumber = 1;

        //special block for displaying exit game 
        if (Application.platform == RuntimePlatform.Android)
        {

            // Runs on Android only: gets a Java singleton and asks it to build the native exit
            // dialog. On other platforms both fields stay null.
            exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
            exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
            exitClassObject.Call("CreateExitDialog");

        }
        Debug.Log(PlayerPrefs.GetInt("Cash"));
        // PlayerPrefs.GetInt returns 0 for a key that was never written, so on a first run this
        // reads "0$".
        cash.text = PlayerPrefs.GetInt("Cash") + "$";
        
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            // On Android, Escape is the back button; it loads the scene one build index lower.
            Application.LoadLevel(Application.loadedLevel - 1);
        }

        //enter key pressed
        if (Input.GetKeyDown(KeyCode.Return))
        {

            // Return swaps entry 44 of the inspector-filled materials array between mat1 and mat2,
            // with isChanged choosing which one.
            if (isChanged)
            {
                materials[44] = mat1;
                isChanged = !isChanged;
            }
            else
            {
                materials[44] = mat2;
            }
        }


        // Written every frame, and always as 1, whichever vehicle is on screen.
        PlayerPrefs.SetInt("choice", 1);
        Debug.Log("update");
        
        if (exnumber == 1)
        {
            buy.SetActive(false);
            yellow.SetActive(true);
            yelowbusbar.SetActive(true);
            whitebusbar.SetActive(false);
            red.SetActive(false);
            price.text = "0$";
        }

        else if (exnumber == 2)
        {
            yellow.SetActive(false);
            yelowbusbar.SetActive(false);
            red.SetActive(true);
            whitebusbar.SetActive(true);
            price.text = "5000$";
            // The buy button is only switched on while redtruckstatus is 0, meaning not yet owned.
            // This branch never hides it.
            if (PlayerPrefs.GetInt("redtruckstatus") == 0)
            {
                buy.SetActive(true);
            }
        }

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A click on empty space hits nothing and is ignored. One hit has one name, so at most
            // one of the checks below matches.
            if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
            {
            
           
              Debug.Log(hit.collider.name);

                if (hit.collider.name == "left")
                {
                    selection = true;
                    Debug.Log("left click" + selection);
                    // Steps forward, capped at 2; selection still becomes true when the index is
                    // already 2.
                    if (exnumber < 2)
                    {
                        exnumber++;
                    }
                }

                if (hit.collider.name == "right")
                {
                    cashdialog.SetActive(false);
                    // Also hides the not-enough-cash dialog. The index steps back but never goes
                    // below 1.
                    selection = false;
                    if (exnumber > 1)
                    {
                        Debug.Log("right click" + selection);
                        exnumber--;
                    }

                }
                if (hit.collider.name == "select")
                {
                    Application.LoadLevel(Application.loadedLevel + 1);

                }
                if (hit.collider.name == "okbutton")
                {
                    Debug.Log("clickitok");
                    cashdialog.SetActive(false);
                }
                if (hit.collider.name == "buy")
                {
                    // Only vehicle 2 can be bought, and only once. With Cash 7000, redtruckstatus
                    // becomes 1, Cash becomes 2000 and the label reads "2000$". With Cash 3000,
                    // only the cash dialog opens and nothing is saved.
                    if (exnumber > 1)
                    {
                        if (exnumber == 2)
                        {
                            if (PlayerPrefs.GetInt("redtruckstatus") == 0)
                            {
                                if (PlayerPrefs.GetInt("Cash") >= 5000)
                                {
                                    PlayerPrefs.SetInt("redtruckstatus", 1);
                                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 5000);
                                    cash.text = PlayerPrefs.GetInt("Cash") + "$";

                                }
                                else
                                {
                                    //red dialog
                                    cashdialog.SetActive(true);
                                }

                            }
                        }

                    }
                }
            }
     
        
	}
}
