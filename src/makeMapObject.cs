/*
 * Registers its object and image with MiniMapController when it starts, and removes the object
 * when destroyed; an object named Nest is never removed. active records which of the two steps ran
 * last.
 */
using UnityEngine;
using UnityEngine.UI;

public class makeMapObject : MonoBehaviour {

    public Image image;
    public bool active = true;

    // Use this for initialization
    void Start () {
        makeobject();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void makeobject()
    {
        MiniMapController.RegisterMapObject(this.gameObject, image);
        active = true;

    }

    public void OnDestroy()
    {
        active = false;
        if(name != "Nest")
        MiniMapController.RemoveMapObject(this.gameObject);
    }

}
