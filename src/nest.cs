/*
 * A trigger zone around the nest. When the player enters, it shows the eat button and hides the
 * drop button; when the player leaves, it hides eat and shows drop again only while the
 * controller's isgrab is set.
 */
using UnityEngine;

public class nest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnTriggerEnter(Collider hit)
    {

        if(hit.tag == "Player")
        {
            hit.GetComponent<ThidPersonExampleController>().eatbtn.SetActive(true);
            hit.GetComponent<ThidPersonExampleController>().dropbtn.SetActive(false);

        }

    }


    void OnTriggerExit(Collider hit)
    {

        if (hit.tag == "Player")
        {
            hit.GetComponent<ThidPersonExampleController>().eatbtn.SetActive(false);
            if (hit.GetComponent<ThidPersonExampleController>().isgrab)
            hit.GetComponent<ThidPersonExampleController>().dropbtn.SetActive(true);


        }

    }
}
