/*
 * Moves the paddle sideways from the raw Horizontal axis at speed units per second, clamped
 * between min and max, and freezes it once the level is passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Paddle : MonoBehaviour {
    public float speed;

    public float min;
    public float max;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (GM.instance.passed == true)
        {
            return;
        }

        float horizontal = Input.GetAxisRaw("Horizontal");
        if (horizontal != 0)
        {
            Vector3 pos = transform.position;
            pos.x += horizontal * Time.deltaTime * speed;
            pos.x = Mathf.Clamp(pos.x, min, max);
            transform.position = pos;
        }

        if (Input.GetKeyDown(KeyCode.Space) && transform.childCount > 0)
        {
            // Space detaches only the first child, one per key press.
            transform.GetChild(0).parent = null;
        }

    }

    //called when anything collide with paddle
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<Prop>() != null)
        {
            // Passing -1 raises lives by one.
            GM.instance.livesUpdate(-1);
            Destroy(collision.gameObject);
        }
    }
}
