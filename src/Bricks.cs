/*
 * Handles the ball hitting a brick. Unbreakable bricks ignore it, and life bricks also drop a life
 * prop 0.5 units lower on z. Every other hit plays the effect and sound, removes the brick and
 * adds one point to GM's score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Bricks : MonoBehaviour
{
    //hit effect prefabs
    public GameObject brickEffectPrefab;
    //hit sound
    public AudioSource hitSound;
    public enum Brick_Type
    {
        Normal,
        Unbreakable,
        Prop_Life
    }

    public Brick_Type currType;
    public GameObject lifeProp;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnCollisionEnter(Collision collision)
    {
        if (currType == Brick_Type.Unbreakable) return;

        if (currType == Brick_Type.Prop_Life)
        {
            GameObject go = Instantiate(lifeProp);
            Vector3 vec = gameObject.transform.position;
            vec.z -= 0.5f;
            go.transform.position = vec;

        }
        
        GameObject effect = Instantiate(brickEffectPrefab);
        effect.transform.position = transform.position;
        hitSound.Play();
        // Disabling comes first because Destroy waits until the frame ends, so checkPassGame still
        // finds this brick and skips it only because it is disabled.
        enabled = false;
        GM.instance.checkPassGame();
        Destroy(gameObject);
        GM.instance.scores++;

        GM.instance.ScoreText.text = "Scores: " + GM.instance.scores;
    }
}
