using UnityEngine;
using UnityEngine.UI;

public class cannonScript : MonoBehaviour
{

    private float xSize, ySize;

    public Transform cannonBall;

    public int limit;

    private int currentNum;

    public Text laserText;

    private float time;

    // Use this for initialization
    void Start()
    {
        // Starting at zero blocks firing until the first refresh, after two seconds of play.
        limit = 0;
        xSize = Camera.main.orthographicSize * Camera.main.aspect;
        ySize = Camera.main.orthographicSize;
        // The cannon sits half a unit above the bottom edge of the view.
        transform.position = new Vector3(0, -ySize+0.5f, 0);

    }

    // Update is called once per frame
    void Update()
    {

        // The limit is re-read from the text every two seconds of play; a text that is not a
        // whole number keeps the last limit.
        if(time> 2)
        {
            time = 0;
            int val;
            if (int.TryParse(laserText.text, out val))
            {
                limit = val;
            }
        }

        if (!GameObject.Find("GeneralObject").GetComponent<generalScript>().isPlaying)
        {
            return;
        }

        time += Time.deltaTime;
        

        // currentNum counts balls in flight. It drops when a ball hits an alien or leaves the top
        // of the view.
        if (currentNum < limit && Input.GetKeyDown("space"))
        {
            currentNum++;
            Instantiate(cannonBall, transform.position, transform.rotation);
        }

        float speed = 5.0f;
        float translation = Input.GetAxis("Horizontal") * speed * Time.deltaTime;
        transform.Translate(translation, 0, 0);

        // Undoing the move at either edge keeps the cannon within the view width.
        if (transform.position.x < -xSize)
        {
            transform.Translate(-translation, 0, 0);
        }

        if (transform.position.x > xSize)
        {
            transform.Translate(-translation, 0, 0);
        }
    }

    public void decCurrentNum()
    {
        currentNum--;
    }
    
    public void setLimit(int val)
    {
        limit = val;
    }
}
