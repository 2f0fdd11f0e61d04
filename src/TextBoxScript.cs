/*
 * Mirrors one UI text into another each frame, showing "0" while the source text is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBoxScript : MonoBehaviour {
    public Text yourText,changedText;

    void Start () {
		
	}
	
	void Update () {
        if(yourText.text.Equals(string.Empty))
        {
            changedText.text = "0";
        }
        else
        {
            changedText.text = yourText.text;
        }
    }
}
