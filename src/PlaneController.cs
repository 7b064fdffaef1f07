using UnityEngine;

public class PlaneController : MonoBehaviour {

    [SerializeField] private Rigidbody rigidBody;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Force is added every frame while W is held, so the push grows with frame rate rather
        // than with time.
        if (Input.GetKey(KeyCode.W))
        {
            rigidBody.AddForce(Vector3.forward * 100);
        }
    }
}
