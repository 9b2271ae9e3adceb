using UnityEngine;

/// <summary>
/// Marks falling pickups so Paddle and Ground can tell them apart from the ball.
/// </summary>
public class Prop : MonoBehaviour
{
    public enum Prop_Type
    {
        LifeProp
    }
    public Prop_Type curr_type;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
