/*
 * Drives a NavMesh animal that walks between five random points, stops and faces the player within
 * 7 units, and bites back at close range. Each frame, Update checks for death first, then attacks
 * or roams, then shows a health bar when the player is within 60 units. Health drops when the
 * player's controller reports isattack nearby. At zero, preydead stops the animal, takes its map
 * marker off and reports the kill to LevelManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class attackers : MonoBehaviour {

    public GameObject player;
    /// <summary>
    /// Start resets this to 50, the same number the bar divides by. Each strike takes 20, so the
    /// third strike kills (50, 30, 10, -10).
    /// </summary>
    public float attackerhealth;

    NavMeshAgent agent;

    Animator anim;

    /// <summary>
    /// Keeps roam from starting a second changeDestination while one is still waiting. The
    /// coroutine sets it back to true, and so does attack.
    /// </summary>
    bool reset = true;

    /// <summary>
    /// True during the 2 second cooldown after a bite, until attackdelay clears it.
    /// </summary>
    bool once;
    bool strikeready;
    public Image bar;

    /// <summary>
    /// Needs five filled slots, since the int overload of Random.Range(0, 5) returns 0 to 4.
    /// </summary>
    public GameObject[] destinations = new GameObject[5];

    public float walkspeed = 2.5f;
    Vector3 lookdir = Vector3.zero;

// Use this for initialization
void Start () {
        attackerhealth = 50;
        player = GameObject.FindGameObjectWithTag("Player");
        agent = GetComponent<NavMeshAgent>();

        anim = GetComponent<Animator>();
        agent.destination = destinations[UnityEngine.Random.Range(0, 5)].transform.position;
        
    }
	
	// Update is called once per frame
	void Update () {
        // preydead turns this component off, so this branch runs only once.
        if(attackerhealth <= 0)
        {
           
            bar.transform.parent.gameObject.SetActive(false);

            preydead();
            return;
        }


        if (Vector3.Distance(transform.position, player.transform.position) < 7)
        {

            attack();


        }
        else
        {
            roam();

        }

        if (Vector3.Distance(transform.position, player.transform.position) < 60f)
        {
            bar.fillAmount = attackerhealth / 50f;
            bar.transform.parent.LookAt(Camera.main.transform.position);
            bar.transform.parent.gameObject.SetActive(true);


        }
        else
        {
            bar.transform.parent.gameObject.SetActive(false);
        }
    }

    void attack()
    {
        // strikeready allows one strike per attack press. It re-arms only after isattack goes false.
        if (Vector3.Distance(player.transform.position, transform.position) < 4 && FindObjectOfType<ThidPersonExampleController>().isattack && strikeready)
        {
            attackerhealth -= 20;
            strikeready = false;
        }
        else if(!FindObjectOfType<ThidPersonExampleController>().isattack)
        {
            strikeready = true;
        }
        // A bite needs the player within 4 units and less than 3 units higher. A player below the
        // animal always passes the height test.
        if (Vector3.Distance(transform.position, player.transform.position) < 4 && (player.transform.position.y - transform.position.y) < 3 && !once)
        {
            player.GetComponent<ThidPersonExampleController>().Damage(5);
            anim.SetInteger("preyanim", 4);

            once = true;
            StartCoroutine(attackdelay());
        }
        else
        {
            // This runs on every close frame without a bite, so the value 4 stays set only for the
            // bite's frame.
            anim.SetInteger("preyanim", 0);
        }
        // Stops the agent where it stands and rearms roam, so it can pick a new point after the
        // player leaves.
        agent.destination = transform.position;
        reset = true;
        
        lookdir = player.transform.position - transform.position;
        // Flattening the direction keeps the turn around the vertical axis only.
        lookdir.y = 0;
        transform.rotation = Quaternion.LookRotation(lookdir);
    }

    void roam()
    {
        // Positive while walking to a point. Exactly zero once there, which then waits on
        // changeDestination.
        if (agent.remainingDistance > 0)
        {
            agent.speed = walkspeed;
            anim.SetInteger("preyanim", 2);
        }
        else if (agent.remainingDistance == 0)
        {
          
            anim.SetInteger("preyanim", 0);

            if (reset)
            {
                StartCoroutine(changeDestination());
                reset = false;
            }

        }
    }
    IEnumerator changeDestination()
    {
        yield return new WaitForSeconds(10f);
        agent.destination = destinations[UnityEngine.Random.Range(0, 5)].transform.position;
        reset = true;
    }


    IEnumerator attackdelay()
    {
        yield return new WaitForSeconds(2f);
        once = false;


    }

    public void preydead()
    {

        Destroy(GetComponent<makeMapObject>());
        agent.speed = 0;
        anim.SetInteger("preyanim", 3);
        GetComponent<makeMapObject>().OnDestroy();
        GetComponent<BoxCollider>().enabled = true;
        FindObjectOfType<LevelManager>().checkValidKill(tag);
        GetComponent<attackers>().enabled = false;
        if (tag == "boar")
        {

            FindObjectOfType<LevelManager>().boardead++; 

        }
        else if (tag == "stag")
        {

            FindObjectOfType<LevelManager>().stagdead++;

        }
        else if (tag == "rabbit")
        {
            FindObjectOfType<LevelManager>().rabbitdead++;
        }
        else if (tag == "duck")
        {
            FindObjectOfType<LevelManager>().duckdead++;
        }
        else if (tag == "chicken")
        {
            FindObjectOfType<LevelManager>().chickendead++;
        }
      
        GetComponent<NavMeshAgent>().enabled = false;


    }



    






}
