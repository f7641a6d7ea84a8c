/*
 * Shows the success or failed object when another script calls the matching method.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour {

    public GameObject success;
    public GameObject failed;

    public void Dia_Success()
    {
        success.SetActive(true);
    }

    public void Dia_Failed()
    {
        failed.SetActive(true);
    }
}
