using UnityEngine;
using System.Collections;

public class distanceCheck : MonoBehaviour {

// Use this for initialization
void Start () {
        StartCoroutine(controlledCheck());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Clears levelonce every second. WaitForSeconds uses scaled time, so this halts while
    /// timeScale is 0.
    /// </summary>
    IEnumerator controlledCheck()
    {
        while (true)
        {

            yield return new WaitForSeconds(1f);
            FindObjectOfType<LevelManager>().levelonce = false;
        }
    }
}
