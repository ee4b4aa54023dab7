/*
 * Moves a flying character with a CharacterController on every physics step, steering from
 * CnControls axes and from flags that the public button callbacks set (Upyes/Upno, downyes/downno,
 * diveyes/diveNo, eatyes/eatno). Each step picks one state: diving, which drains the boost slider,
 * or flying and walking, which refill it. Walking also applies gravity and lets eat fill the
 * hunger slider. While isgrab holds, grab, drop and keepgrab pin carryobj to carrybone. Touching a
 * "water"-tagged collider sets waterhit, which blocks the grounded state and downward movement.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterController))]

public class ThidPersonExampleController : MonoBehaviour {
    public bool isattack;
    public bool isgrab;
    /// <summary>
    /// Set on each living step; SmoothFollow reads it to decide when to restore its default camera
    /// angle.
    /// </summary>
    public bool ismoving;

    public float health = 100;
    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;
    private bool isUp;
    private bool isDown;
    private bool isDive;
    private bool iseat;
    private Animator anim;
    private Vector3 rot;
    public Slider boostslider;
    public Slider hungerslider;
    public Slider healthslider;
    public GameObject eatbtn;
    public GameObject grabbtn;
    public float eatlimit;
    /// <summary>
    /// Reassigned on each step by state: 20 diving, 12 airborne, 1.5 grounded; halved when applied.
    /// </summary>
    private float MovementSpeed = 10;
    public float maxheight = 40f;
    private bool waterhit;
    public GameObject carrybone;
    public GameObject carryobj;
    public GameObject dropbtn;

    void OnEnable()
    {
        boostslider.value = 1.0f;
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
        anim = transform.GetComponentInChildren<Animator>();
        hungerslider.value = 0;
    }
    public void FixedUpdate()
    { //physic
        // The death branch repeats on every step, calling gameover each time and sinking the
        // character at one unit per second.
        if (health <= 0.0f) {
            anim.SetInteger ("dead", 1);
            guimanager.instanse.gameover ();
            _characterController.Move (-transform.up * Time.deltaTime);
        } else {
            healthslider.value = health;


            Vector3 input = new Vector3 (CnControls.CnInputManager.GetAxis ("Horizontal"), CnControls.CnInputManager.GetAxis ("Vertical")); //control
            Vector3 motion = Vector3.zero;
            // Diving needs the dive flag, no ground contact, some stick input and boost left; each
            // step costs 0.005 boost.
            if (isDive && !_characterController.isGrounded && input.sqrMagnitude > 0.001f && boostslider.value > 0) {

                soundmanager.instanse.Birdflapping (false);
                soundmanager.instanse.Dive (true);
                boostslider.value -= 0.005f;
                anim.SetBool ("IsSoaring", false);
                anim.SetBool ("dive", true);
                MovementSpeed = 20;
                motion = transform.forward;
                // Tilts forward travel downward; forward (0,0,1) becomes about (0,-0.447,0.894)
                // after normalising.
                motion.y = -0.5f;	
				motion.Normalize ();
                ismoving = true;

            } else {
                ismoving = false;
                boostslider.value += 0.005f;		  

                anim.SetBool ("dive", false);

                if (input.sqrMagnitude > 0.001f) { //direction is change if have input else not change
                    ismoving = true;
                    // The stick's vertical value sits in y, so the camera-space vector is
                    // flattened to horizontal before turning.
                    motion = _mainCameraTransform.TransformDirection (input);
                    motion.y = 0f;
                    motion.Normalize ();
                    transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (motion), 1f * Time.deltaTime);
                    // Movement follows the facing, not the input, so the bird drifts along a
                    // slowly turning arc (Slerp factor deltaTime).
                    motion = transform.forward;
                }
                anim.SetFloat ("Forward", input.sqrMagnitude);

                if (_characterController.isGrounded && !isUp && !waterhit) {
                    eat ();
                    // Gravity (y -9.81) times the halved speed 0.75 gives about -7.4 per second,
                    // keeping the controller pressed to the ground.
                    motion += Physics.gravity; 	//add gravity when not fly
                    MovementSpeed = 1.5f;
                    rot.z = 0;
                    anim.SetBool ("Landing", true);
                    anim.SetBool ("IsSoaring", false);
                    soundmanager.instanse.Birdflapping (false);


                } else {
                    MovementSpeed = 12;
                    if (input.sqrMagnitude > 0.001f) {
                        // Target pitch for the model: level while steering, nose up 15 when
                        // gliding without input.
                        rot.x = 0;
                    } else {
                        rot.x = -15;
                    }
                    soundmanager.instanse.Birdflapping (true);
                    // Banks the model opposite the stick, up to 50 degrees.
                    rot.z = CnControls.CnInputManager.GetAxis ("Horizontal") * -50;
                    anim.SetBool ("IsSoaring", true);
                    anim.SetBool ("Landing", false);
                }
                soundmanager.instanse.Dive (false);

                // Climbing stops at maxheight; descending adds downward motion only while
                // airborne.
                if (isUp && transform.position.y < maxheight) {
                    rot.x = -30;	
                    motion.y++;
                } else if (isDown) {
                    rot.x =10;
                    if(!_characterController.isGrounded){
                    motion.y--;
                    }
                }
                // Tilts only child 0, the visual model, so the controller's own rotation stays
                // upright.
                transform.GetChild (0).localRotation = Quaternion.Slerp (transform.GetChild (0).localRotation, Quaternion.Euler (rot), 1f * Time.deltaTime);

            }
            // Lerp(0, speed, 0.5) is half the speed, e.g. 12 gives 6 units per second along
            // motion.
            _characterController.Move (motion * Mathf.Lerp(0f,MovementSpeed,0.5f) * Time.deltaTime);
        }
        if (isgrab) {
            keepgrab ();
        }
    }

    private void eat() {
        // Hunger rises 0.001 per step while below both 1 and eatlimit.
        if (iseat && hungerslider.value<1 && hungerslider.value <eatlimit) {
            anim.SetBool ("eat", true);
            hungerslider.value += 0.001f;
        } else {
            anim.SetBool ("eat", false);
            // Once full, the carried object is destroyed and the eat and drop buttons are hidden.
            if (hungerslider.value >= eatlimit || hungerslider.value >= 1) {
                dropbtn.SetActive (false);
                isgrab = false;
                Destroy (carryobj);
                eatbtn.SetActive (false);
                iseat = false;
            }
        }
    }
    public void Upyes(){
		waterhit = false;
        isUp = true;
    }
    public void Upno(){
        isUp = false;
    }
    public void downyes(){
		// Descending is refused while touching water.
		if (!waterhit) {
			isDown = true;
		} else {
			isDown = false;
		}
    }
    public void downno(){
        isDown = false;
    }
    public void diveyes(){
        isDive = true;
    }
    public void diveNo(){
        isDive = false;
    }

    public void Attack(){
        if (!isattack) { //ban when attackking
            anim.SetTrigger ("Attack");
            soundmanager.instanse.eagleattack.Play ();
            // isattack blocks re-triggering until enableAttack clears it 0.7 seconds later.
            StartCoroutine (enableAttack (0.7f)); //ensure frame time enable attack
            isattack = true;
        }
    }
    public void Hit(){
        anim.SetTrigger ("Hit");	
    }
    IEnumerator enableAttack(float delay){
        yield return new WaitForSeconds (delay);
        isattack = false;
    }
    public void eatyes(){
        iseat = true;
    }
    public void eatno(){
        iseat = false;
    }
    public void grab(){
        dropbtn.SetActive (true);
        isgrab = true;
        // Kinematic keeps physics from pulling the object while keepgrab positions it; its second
        // BoxCollider is switched off, so at least two are required.
        carryobj.GetComponent<Rigidbody> ().isKinematic = true;
        BoxCollider[] coll =carryobj.GetComponents<BoxCollider> ();
        coll [1].enabled = false;
    }
    public void drop(){
        isgrab = false;
        carryobj.GetComponent<Rigidbody> ().isKinematic = false;
        dropbtn.SetActive (false);
        BoxCollider[] coll =carryobj.GetComponents<BoxCollider> ();
        coll [1].enabled = true;
    }
    public void keepgrab(){
        // Held 0.2 below the bone on each step.
        carryobj.transform.position = new Vector3(carrybone.transform.position.x,carrybone.transform.position.y-0.2f,carrybone.transform.position.z);
        grabbtn.SetActive (false);
    }
    public void Damage(float damage){
        health -= damage;
    }

	void OnControllerColliderHit(ControllerColliderHit hit){ //for water
		// Every controller hit rewrites waterhit, so touching anything else clears it.
		if (hit.collider.tag == "water") {
			waterhit = true;


		} else {
			waterhit = false;

		}
	}
}
