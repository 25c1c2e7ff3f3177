/*
 * Reacts to taps: each press sets the doortouch animation flag, plays the slam sound, spawns a
 * kick effect and a random debris prefab, and adds one to the shared PlayerPrefs "tap" count.
 * Touches are handled in Update and mouse presses in OnMouseDown with the same effects, and the
 * flag clears on touch end or mouse release.
 */
using UnityEngine;

public class knockDoor : MonoBehaviour
{
    private Animator anim;
    int count;
    Vector3 pos = Vector3.zero;
    public float xmax;
    public float xmin;
    public float ymax;
    public float ymin;
    public GameObject[] pieces;
    GameObject instantiateobject1;
    GameObject instantiateobject2;
    /// <summary>
    /// Lifetime in seconds of each debris clone; time2 is the lifetime of each kick clone.
    /// </summary>
    public float time;
    public GameObject kick;
    public float time2;
    public AudioSource slam;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();       
    }

    // Update is called once per frame
    void Update()
    {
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
                        anim.SetBool("doortouch", true);
                        count++;
                        int tap = PlayerPrefs.GetInt("tap");
                        tap++;
                        PlayerPrefs.SetInt("tap", tap);
                        Debug.Log(tap);
                        slam.Play();
                        // The kick effect is placed at the near-plane origin of a ray built from
                        // Input.mousePosition, not from the touch's own position.
                        Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
                        // Debris lands at a random point between the inspector bounds, with z left
                        // at 0.
                        pos.x = Random.Range(xmax, xmin);
                        pos.y = Random.Range(ymax, ymin);
                        instantiateobject1 = Instantiate(kick, ray1.origin, gameObject.transform.rotation);
                        Destroy(instantiateobject1, time2);
                        instantiateobject2 = Instantiate(pieces[Random.Range(0, pieces.Length)], pos, gameObject.transform.rotation);
                        Destroy(instantiateobject2, time);
                    break;

                    case TouchPhase.Ended:
                        anim.SetBool("doortouch", false);
                    break;
                }

            }
        }


        if (Input.GetMouseButtonUp(0))
        {
            anim.SetBool("doortouch", false);
        }

        // Holding g zeroes the shared count on every frame, as in kicktec.
        if (Input.GetKey("g"))
        {
            PlayerPrefs.SetInt("tap", 0);
        }
    }    

    /// <summary>
    /// Fires only for a mouse press on this object's collider, whereas the touch branch accepts a
    /// ray hit on any collider.
    /// </summary>
    private void OnMouseDown()
    {
        // A touch also arrives here as a mouse press; the touch branch in Update counts it.
        if (Input.touchCount > 0)
        {
            return;
        }

        anim.SetBool("doortouch", true);
        count++;
        int tap = PlayerPrefs.GetInt("tap");
        tap++;
        PlayerPrefs.SetInt("tap", tap);
        Debug.Log(tap);
        slam.Play();
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        pos.x = Random.Range(xmax, xmin);
        pos.y = Random.Range(ymax, ymin);
        instantiateobject1 = Instantiate(kick, ray.origin, gameObject.transform.rotation);
        Destroy(instantiateobject1, time2);
        instantiateobject2 = Instantiate(pieces[Random.Range(0, pieces.Length)], pos, gameObject.transform.rotation);
        Destroy(instantiateobject2, time);
    }
}
