/*
 * Moves a spawned alien down the screen, bouncing between the side edges, and removes it when it
 * falls off the bottom or is hit by a cannonball. It reads the pause flag and the explode setting
 * from the GeneralObject's generalScript. On removal it lowers that script's alien count and, if
 * exploding, spawns the explosion prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class alienScript : MonoBehaviour {

    public Transform explosion;

    public float xSpeed, ySpeed;

    public Text explodeText;

    private bool exploder;
    
    private float time, ySize;

    // Use this for initialization
    void Start () {

        time = 0f;
        ySize = Camera.main.orthographicSize;

        exploder = false;

        // A speed between -1 and 1 is pushed up by 3 (e.g. -0.5 becomes 2.5), so the horizontal
        // speed is never smaller than 1 in size.
        xSpeed = Random.Range(-3.0f, 3.0f);

        if (xSpeed == 0 || xSpeed<1 && xSpeed>-1)
        {
            xSpeed += 3.0f;
        }

        ySpeed = Random.Range(0.1f, 1.0f);

    }

    void Update () {

        // The explode setting is copied every half second, but time only grows while playing, so
        // paused aliens keep their last setting.
        if(time > 0.5f)
        {
            time = 0f;
            if (GameObject.Find("GeneralObject").GetComponent<generalScript>().explodes)
            {
                exploder = true;
            }
            else
            {
                exploder = false;
            }
        }

        if (!GameObject.Find("GeneralObject").GetComponent<generalScript>().isPlaying)
        {
            return;
        }

        time += Time.deltaTime;
        if (transform.position.y < -ySize)
        {
          
            destroyAlien();
        }

        if (transform.position.x < -Camera.main.orthographicSize * Camera.main.aspect)
        {
            xSpeed *= -1.0f;
        }

        if (transform.position.x > Camera.main.orthographicSize * Camera.main.aspect)
        {
            xSpeed *= -1.0f;
        }

        transform.Translate(xSpeed * Time.deltaTime, -ySpeed * Time.deltaTime, 0);

    }
    void OnTriggerEnter(Collider other)
    {

        if (other.tag.Equals("cannonball"))
        {
            destroyAlien();
            Destroy(other.gameObject);

            GameObject.Find("Cannon").GetComponent<cannonScript>().decCurrentNum();

        }

    }

    public void destroyAlien()
    {
        Destroy(gameObject);

        GameObject.Find("GeneralObject").GetComponent<generalScript>().currAlienNum--;
        if (exploder)
        {
            Instantiate(explosion, transform.position, transform.rotation);
        }
    }

    public void changeExploder(bool state)
    {
        exploder = state;
    }
}
