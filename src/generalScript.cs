/*
 * Holds the pause flag and the explode setting that other scripts read, hides the three option
 * canvases at start, and spawns aliens over time. Each frame it mirrors the toggle into labels.
 * Then, only while playing, it advances the timers and spawns one random alien prefab at the top
 * edge every three seconds until the live count reaches alienTotal. Aliens lower currAlienNum
 * themselves when removed, which lets spawning resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class generalScript : MonoBehaviour {

    public Transform alien;
    public Transform alien2;
    public Transform alien3;

    public int alienTotal = 5;

    public bool isPlaying = true;

    private float xSize, ySize;

    public int currAlienNum;

    public int score;

    private float canvasTime, time,enemytime,othertime;

    GameObject intCanvas,boolCanvas,scriptCanvas;

    private float explodeTime;

    public Toggle explodeText;

    private float dynamicTime;

    public Text dynamicText;

    public bool explodes;
    // Use this for initialization
    void Start () {

        explodeTime = 0;

        currAlienNum = 0;

        explodes = false;

        xSize = Camera.main.orthographicSize * Camera.main.aspect;
        ySize = Camera.main.orthographicSize;

        intCanvas = GameObject.Find("IntCanvas");
        boolCanvas = GameObject.Find("BoolCanvas");
        scriptCanvas = GameObject.Find("ScriptCanvas");


        intCanvas.GetComponent<Canvas>().enabled = false;
        boolCanvas.GetComponent<Canvas>().enabled = false;
        scriptCanvas.GetComponent<Canvas>().enabled = false;

	}
	
	// Update is called once per frame
	void Update () {

        // explodes follows the toggle only every half second of play, since explodeTime only
        // advances while playing.
        if (explodeTime > 0.5f)
        {
            explodeTime = 0;
            explodes = explodeText.isOn;
        }

        if (explodeText.isOn)
        {
            explodeText.GetComponentInChildren<Text>().text = "True";
        }
        else
        {
            explodeText.GetComponentInChildren<Text>().text = "False";
        }
        // This label cycle runs even while paused: it shows "Explode" until 2 seconds, then the
        // toggle's True/False text, and past 3 seconds it resets.
        if (scriptCanvas.GetComponent<Canvas>().enabled)
        {
            dynamicTime = dynamicTime + Time.deltaTime;

            if (dynamicTime > 2.0f)
            {
                dynamicText.text = explodeText.GetComponentInChildren<Text>().text;
            }
            
            if(dynamicTime > 3.0f)
            {
                dynamicTime = 0;
                dynamicText.text = "Explode";
            }
        }

        if (!isPlaying)
        {
            return;
        }

        

        time += Time.deltaTime;
        explodeTime += Time.deltaTime;
        if (currAlienNum < alienTotal && time > 3.0f)
        {
            time = 0;
            currAlienNum += 1;

            Transform rand;

            float randX = Random.Range(-xSize, xSize);
            // The integer range excludes 3, so r is 0, 1 or 2 and each prefab is equally likely.
            int r = Random.Range(0, 3);
            if(r == 0)
            {
                rand = alien;
            }
            else if(r == 1)
            {
                rand = alien2;
            }
            else
            {
                rand = alien3;
            }
            Instantiate(rand, new Vector3(randX, ySize, 0), transform.rotation);
            
        }
        

	}

    private void OnGUI()
    {
    }

    public void makePause()
    {
        isPlaying = !isPlaying;
    }
    
}
