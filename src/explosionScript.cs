using UnityEngine;

public class explosionScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // The explosion removes itself one second after it appears.
        Destroy(gameObject, 1);
    }
	
	// Update is called once per frame
	void Update () {
        
    }
}
