/*
 * Moves a cannonball up its own axis at 5 units per second while playing; once past the top edge
 * it is destroyed and frees one of the cannon's shots.
 */
using UnityEngine;

public class cannonBallScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (!GameObject.Find("GeneralObject").GetComponent<generalScript>().isPlaying)
        {
            return;
        }

        float speed = 5.0f;
        float translation = speed * Time.deltaTime;

        transform.Translate(0, translation, 0, Space.Self);
        if (transform.position.y > Camera.main.orthographicSize)
        {

            GameObject.Find("Cannon").GetComponent<cannonScript>().decCurrentNum();
            Destroy(gameObject);
        }
    }
}
