/*
 * Turns each tap into an attack effect and adds one to the shared PlayerPrefs "tap" count that
 * change reads to unlock stages. A touch is handled in Update and a mouse press in OnMouseDown.
 * Both set the animation flag, play the sound and spawn a random debris prefab for the current
 * mode. The mode is chosen by the Punch, Elec, Fish and Stab button handlers, which also close the
 * attack menu, and Update drops it back to kick whenever the count is below 100.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class kicktec : MonoBehaviour
{
    private Animator anim;
    Vector3 pos = Vector3.zero;
    public float xmax;
    public float xmin;
    public float ymax;
    public float ymin;
    /// <summary>
    /// Debris prefabs for modes 0 to 3 in order. Each mode's array must hold at least one entry,
    /// since Random.Range(0, 0) returns 0 and that index is then read.
    /// </summary>
    public GameObject[] pieces;
    public GameObject[] pieces1;
    public GameObject[] pieces2;
    public GameObject[] pieces3;
    /// <summary>
    /// Each spawn overwrites these references, but the Destroy scheduled on every clone still
    /// removes older clones after time seconds.
    /// </summary>
    GameObject instantiateobject;
    GameObject instantiateobject1;
    GameObject instantiateobject2;
    GameObject instantiateobject3;
    public float time;
    /// <summary>
    /// 0 is kick, 1 electric, 2 fish and 3 stab; it starts at 0 as the int default.
    /// </summary>
    int mode;
    public GameObject panel;
    public Button elec;
    public Button fish;
    public Button stab;
    public Button punch;
    public GameObject mask;
    public AudioSource kick;
    public AudioSource elect;
    public AudioSource bite;
    public AudioSource stabhand;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first touch is used, and the ray counts as a hit on any collider in the scene,
        // not only this object's.
        if (Input.touchCount > 0)
        {
            Camera camera = Camera.main;
            Touch touch = Input.GetTouch(0);
            Ray ray = camera.ScreenPointToRay(touch.position);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                switch(touch.phase)
                {
                    case TouchPhase.Began:

                        // Random.Range with float arguments gives a point between the two
                        // inspector bounds; z stays at 0 from the initial Vector3.zero.
                        pos.x = Random.Range(xmax, xmin);
                        pos.y = Random.Range(ymax, ymin);

                        if (mode == 0)
                        {
                            anim.SetBool("getclick", true);
                            kick.Play();
                            instantiateobject = Instantiate(pieces[Random.Range(0, pieces.Length)], pos, gameObject.transform.rotation);
                            Destroy(instantiateobject, time);
                        }

                        if (mode == 1)
                        {
                            anim.SetBool("getelec", true);
                            elect.Play();
                            instantiateobject1 = Instantiate(pieces1[Random.Range(0, pieces1.Length)], pos, gameObject.transform.rotation);
                            Destroy(instantiateobject1, time);
                        }

                        if (mode == 2)
                        {
                            anim.SetBool("getfish", true);
                            bite.Play();
                            instantiateobject2 = Instantiate(pieces2[Random.Range(0, pieces2.Length)], pos, gameObject.transform.rotation);
                            Destroy(instantiateobject2, time);
                        }

                        if (mode == 3)
                        {
                            anim.SetBool("getstab", true);
                            stabhand.Play();
                            instantiateobject3 = Instantiate(pieces3[Random.Range(0, pieces3.Length)], pos, gameObject.transform.rotation);
                            Destroy(instantiateobject3, time);
                        }

                        // Read-modify-write of the shared count, so change sees the new value on
                        // its next Update.
                        int tap = PlayerPrefs.GetInt("tap");
                        tap++;
                        PlayerPrefs.SetInt("tap", tap);
                        Debug.Log(tap);
                    break;

                    // Only the kick flag is cleared here; the other mode flags are cleared by the
                    // mouse-up check below.
                    case TouchPhase.Ended:
                        anim.SetBool("getclick", false);
                    break;
                }

            }
        }


        if (Input.GetMouseButtonUp(0))
        {
            anim.SetBool("getclick", false);
            anim.SetBool("getelec", false);
            anim.SetBool("getfish", false);
            anim.SetBool("getstab", false);
        }

        // Holding g zeroes the count on every frame it is held, the same reset that change.Replay
        // performs.
        if (Input.GetKey("g"))
        {
            PlayerPrefs.SetInt("tap", 0);
        }

            // While the count is under 100, for example right after a reset, any chosen mode is
            // overridden back to kick every frame.
            int tap1 = PlayerPrefs.GetInt("tap");
        if (tap1 < 100)
        {
            mode = 0;
        }
    }

    /// <summary>
    /// Called only when a mouse press lands on this object's collider; it repeats the touch
    /// branch's effects for that case.
    /// </summary>
    private void OnMouseDown()
    {
        // A touch also arrives here as a mouse press; the touch branch in Update counts it.
        if (Input.touchCount > 0)
        {
            return;
        }

        pos.x = Random.Range(xmax, xmin);
        pos.y = Random.Range(ymax, ymin);

        if (mode == 0)
        {
            anim.SetBool("getclick", true);
            kick.Play();
            instantiateobject = Instantiate(pieces[Random.Range(0, pieces.Length)], pos, gameObject.transform.rotation);
            Destroy(instantiateobject, time);
        }

        if (mode == 1)
        {
            anim.SetBool("getelec", true);
            elect.Play();
            instantiateobject1 = Instantiate(pieces1[Random.Range(0, pieces1.Length)], pos, gameObject.transform.rotation);
            Destroy(instantiateobject1, time);
        }

        if (mode == 2)
        {
            anim.SetBool("getfish", true);
            bite.Play();
            instantiateobject2 = Instantiate(pieces2[Random.Range(0, pieces2.Length)], pos, gameObject.transform.rotation);
            Destroy(instantiateobject2, time);
        }

        if (mode == 3)
        {
            anim.SetBool("getstab", true);
            stabhand.Play();
            instantiateobject3 = Instantiate(pieces3[Random.Range(0, pieces3.Length)], pos, gameObject.transform.rotation);
            Destroy(instantiateobject3, time);
        }

        int tap = PlayerPrefs.GetInt("tap");
        tap++;
        PlayerPrefs.SetInt("tap", tap);
        Debug.Log(tap);
    }

    /// <summary>
    /// Each handler sets its mode and hides the same menu objects that the closing branch of
    /// change.ClickOpenPanel hides, so picking an attack also closes the menu.
    /// </summary>
    public void Elec () 
    {
        mode = 1;
        panel.SetActive(false);
        elec.gameObject.SetActive(false);
        fish.gameObject.SetActive(false);
        stab.gameObject.SetActive(false);
        punch.gameObject.SetActive(false);
        mask.SetActive(false);

    }

    public void Fish () 
    {
        mode = 2;
        panel.SetActive(false);
        punch.gameObject.SetActive(false);
        elec.gameObject.SetActive(false);
        fish.gameObject.SetActive(false);
        stab.gameObject.SetActive(false);
        mask.SetActive(false);

    }

    public void Stab () 
    {
        mode = 3;
        panel.SetActive(false);
        punch.gameObject.SetActive(false);
        elec.gameObject.SetActive(false);
        fish.gameObject.SetActive(false);
        stab.gameObject.SetActive(false);
        mask.SetActive(false);

    }

    public void Punch()
    {
        mode = 0;
        panel.SetActive(false);
        punch.gameObject.SetActive(false);
        elec.gameObject.SetActive(false);
        fish.gameObject.SetActive(false);
        stab.gameObject.SetActive(false);
        mask.SetActive(false);
    }


}
