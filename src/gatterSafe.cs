/*
 * Places the child transforms named Left and Right at x = -fWidth/2 and x = +fWidth/2 in world
 * space, keeping their y and z. They end up symmetric about x = 0 with fWidth between them; for
 * example, fWidth 2 puts them at -1 and 1.
 */
using UnityEngine;

public class gatterSafe : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetGatterSafePos(float fWidth)
    {
        // GetComponentsInChildren also returns this object's own Transform, so a root named Left
        // or Right would be moved too.
        Transform[] transforms = GetComponentsInChildren<Transform>();
        foreach(Transform child in transforms)
        {
            if (child.name == "Left")
            {
                child.position  = new Vector3(-fWidth * 0.5f, 
                    child.position.y, child.position.z);
            }
            if(child.name == "Right")
            {
                child.position  = new Vector3(fWidth * 0.5f,
                    child.position.y, child.position.z);
            }
        }
    }
}
