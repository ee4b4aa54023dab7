using UnityEngine;

public class mapcamera : MonoBehaviour {
    public Transform player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Follows the player horizontally at a fixed height, 10 units above maxheight.
        transform.position = new Vector3(player.position.x, player.GetComponent<ThidPersonExampleController>().maxheight + 10, player.position.z);


	
	}
}
