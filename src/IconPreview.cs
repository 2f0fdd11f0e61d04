using UnityEngine;
using UnityEngine.UI;

public class IconPreview : MonoBehaviour
{
	public Sprite[] icons;
	GameObject icon;
	/// <summary>
	/// Awake builds one child Image per sprite, named icon0, icon1 and so on, in array order.
	/// </summary>
	void Awake()
	{
		for (int i = 0; i < icons.Length; i++)
		{
			/*create a temporary object*/
			icon = new GameObject ("icon" + i);
			/*Make it child to the refrenced gameobject*/
			icon.transform.SetParent (this.gameObject.transform);
			/*Add components <RectTransform> and <UI> image*/
			icon.AddComponent <RectTransform> (); 
			// The RectTransform is added first so the Image sits on a UI transform.
			icon.AddComponent <Image> ();
			/*Assign the icons Array element to each instatitated Game object*/
			icon.GetComponent <Image> ().sprite = icons [i];

		}
	}
	void Update ()
	{
		
	}

}
