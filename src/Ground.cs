using UnityEngine;

public class Ground : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Falling pickups are simply removed; anything else touching the ground counts as a missed
    /// ball.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.GetComponent<Prop>() != null)
        {
            Destroy(collision.gameObject);
            return;
        }

        GM.instance.gameOver();
    }
}
