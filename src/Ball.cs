/*
 * Keeps the ball resting on the paddle until a serve, launches it at a random upward angle on
 * Fire1, and after each bounce steers its direction out of the shallow and steep bands while
 * restoring its speed. It reads its state from the shared GM instance. While isPlaying is false or
 * passed is true, Update pins the ball above the paddle every frame, and OnCollisionExit only
 * reshapes velocity during play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour
{
    public Rigidbody rigidBody;
    public float speed;
    public Transform paddle;

    /// <summary>
    /// Fixed height at which the ball is held while it rides the paddle.
    /// </summary>
    public const float Y_COORDINATE = -1.86f;
    // Use this for initialization
    void Start()
    {
        rigidBody = GetComponent<Rigidbody>();
    }
    void Update()
    {

        if (GM.instance.passed == true)
        {

            Vector3 vec = transform.position;
            vec.x = paddle.position.x;
            vec.y = Y_COORDINATE;
            transform.position = vec;


        }
        if (Input.GetButton("Fire1") && !GM.instance.isPlaying)
        {
            // An x in -1..1 and a y in 0..1 give a direction that never points downward, and
            // normalizing it makes the launch speed equal speed.
            Vector3 normalized = new Vector3(Random.Range(-1f, 1f), Random.Range(0f, 1f), 0f).normalized;
            rigidBody.velocity = speed * normalized;
            GM.instance.isPlaying = true;
        }
        if (GM.instance.isPlaying == false)
        {
            Vector3 pos = transform.position;
            pos.x = paddle.position.x;
            pos.y = Y_COORDINATE;
            transform.position = pos;
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if (GM.instance.isPlaying)
        {
            Vector3 normalized = rigidBody.velocity.normalized;
            // Angle above horizontal in degrees, from -90 to 90.
            float angle = Mathf.Asin(normalized.y) * Mathf.Rad2Deg;
            // A direction 0 to 15 degrees above horizontal becomes exactly 15 degrees, keeping the
            // sign of x. For example, 10 degrees to the right becomes (1, tan 15) normalized,
            // about (0.97, 0.26). Exactly 0 degrees lands here, not in the downward band.
            if (angle >= 0f && angle < 15f)
            {
                if (normalized.x > 0f)
                {
                    normalized = new Vector3(1f, Mathf.Tan(15f * Mathf.Deg2Rad), 0f).normalized;
                }
                else
                {
                    normalized = new Vector3(-1f, Mathf.Tan(15f * Mathf.Deg2Rad), 0f).normalized;
                }
            }
            else if (angle > 75f && angle <= 90f)
            {
                if (normalized.x > 0f)
                {
                    normalized = new Vector3(1f, Mathf.Tan(75f * Mathf.Deg2Rad), 0f).normalized;
                }
                else
                {
                    normalized = new Vector3(-1f, Mathf.Tan(75f * Mathf.Deg2Rad), 0f).normalized;
                }
            }
            else if (angle <= 0f && angle > -15f)
            {
                if (normalized.x > 0f)
                {
                    normalized = new Vector3(1f, Mathf.Tan(-15f * Mathf.Deg2Rad), 0f).normalized;
                }
                else
                {
                    normalized = new Vector3(-1f, Mathf.Tan(-15f * Mathf.Deg2Rad), 0f).normalized;
                }
            }
            else if (angle < -75f && angle >= -90f)
            {
                if (normalized.x > 0f)
                {
                    normalized = new Vector3(1f, Mathf.Tan(-75f * Mathf.Deg2Rad), 0f).normalized;
                }
                else
                {
                    normalized = new Vector3(-1f, Mathf.Tan(-75f * Mathf.Deg2Rad), 0f).normalized;
                }
            }
            rigidBody.velocity = normalized * speed;
        }
    }
}
