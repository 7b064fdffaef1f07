/*
 * Shows the special-move object by activating its GameObject on Play, and hides it on Stop and at
 * start-up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathBlowPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
    }

    public void Play()
    {
        gameObject.SetActive(true);
        Debug.Log("必殺技発動");
    }

    public void Stop()
    {
        gameObject.SetActive(false);
    }
}
