// The engine's part: builds the level in code, runs frames of 0.1 s, delivers typed input and collisions.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static GameObject paddle, ball, ground;
    public static GameObject[] bricks;
    /// <summary>
    /// Never cleared, even across loads; objects of a rebuilt scene are new instances, so they
    /// still count as fresh.
    /// </summary>
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    /// <summary>
    /// Quitting is checked before each read, so the frame that sets it still prints its line and
    /// nothing after it is read.
    /// </summary>
    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "NUL");
        string line;
        while (!Application.quitting && (line = System.Console.ReadLine()) != null)
            System.Console.WriteLine(Frame(line));
    }

    public static void Load(string bricksRow)
    {
        Time.deltaTime = 0.1f;
        Application.quitting = false;
        // Both names run the same builder with the captured row, so moving to Level2 rebuilds the
        // same bricks.
        SceneManager.scenes["Level1"] = SceneManager.scenes["Level2"] = () => Build(bricksRow);
        SceneManager.LoadScene("Level1");
        Wake();
    }

    static void Build(string row)
    {
        var gm = new GameObject().AddComponent<GM>();
        gm.LifeText = Label("Lives: 6");
        gm.ScoreText = Label("Scores: 0");
        gm.LevelText1 = Label(SceneManager.GetActiveScene().name);
        (gm.congratsText = new GameObject()).SetActive(false);
        (gm.nextButton = new GameObject()).AddComponent<SwitchScene>();
        // The stub's Find skips inactive objects, so this SwitchScene gets no Awake or Update
        // until the button is shown.
        gm.nextButton.SetActive(false);

        paddle = new GameObject();
        var p = paddle.AddComponent<Paddle>();
        (p.speed, p.min, p.max) = (10, -4, 4);
        paddle.transform.position = new Vector3(0, -2.3f, 0);
        ball = new GameObject();
        ball.AddComponent<Rigidbody>();
        var b = ball.AddComponent<Ball>();
        b.speed = 8;
        // The chained assignment parents the ball to the paddle and also stores the paddle's
        // transform in b.paddle.
        b.paddle = ball.transform.parent = paddle.transform;
        (ground = new GameObject()).AddComponent<Ground>();

        var sound = new GameObject().AddComponent<AudioSource>();
        // Made outside the scene, so neither prefab is found, woken or updated; Instantiate copies
        // of them do join the scene.
        var effect = new GameObject(false);
        effect.AddComponent<EffectDestory>().destoryTime = 0.5f;
        var life = new GameObject(false);
        life.AddComponent<Prop>();
        life.AddComponent<Rigidbody>();
        bricks = row.Select(letter =>
        {
            var k = new GameObject().AddComponent<Bricks>();
            // N, U and L map to 0, 1 and 2; any other character gives -1.
            k.currType = (Bricks.Brick_Type)"NUL".IndexOf(letter);
            (k.hitSound, k.brickEffectPrefab, k.lifeProp) = (sound, effect, life);
            return k.gameObject;
        }).ToArray();
    }

    static Text Label(string text)
    {
        var label = new GameObject().AddComponent<Text>();
        label.text = text;
        return label;
    }

    static T[] Find<T>() where T : Object => Object.FindObjectsOfType<T>();

    // Messages reach the scripts by name, private or not.
    static void Send(MonoBehaviour target, string message, params object[] args) =>
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(target, args);

    static void Collide(GameObject target, GameObject other, string message = "OnCollisionEnter") =>
        Send(target.GetComponent<MonoBehaviour>(), message, new Collision { gameObject = other });

    // Every new behaviour gets Awake, then Start, before its first Update.
    static void Wake()
    {
        // started.Add is true only the first time, so each behaviour is picked once; ToList runs
        // that filter a single time, since a second lazy pass would find every Add false and Start
        // would reach nobody.
        var fresh = Find<MonoBehaviour>().Where(started.Add).ToList();
        fresh.ForEach(b => Send(b, "Awake"));
        fresh.ForEach(b => Send(b, "Start"));
    }

    public static string Frame(string line)
    {
        // Input lasts one frame: keys set by this command are seen only by this frame's Update.
        Input.buttons.Clear(); Input.axes.Clear(); Input.keysDown.Clear();
        var word = line.Trim().Split(' ');
        var rigidbody = ball.GetComponent<Rigidbody>();
        var next = GM.instance.nextButton;
        switch (word[0])
        {
            case "left": Input.axes["Horizontal"] = -1; break;
            case "right": Input.axes["Horizontal"] = 1; break;
            case "fire": Input.buttons.Add("Fire1"); break;
            case "space": Input.keysDown.Add(KeyCode.Space); break;
            case "esc": Input.keysDown.Add(KeyCode.Escape); break;
            case "hit":
                // Numbers are 1-based; an index out of range gives null, which the next check
                // turns into no hit.
                var brick = bricks.ElementAtOrDefault(int.Parse(word[1]) - 1);
                if (!Find<Bricks>().Contains(brick?.GetComponent<Bricks>())) break;
                // The brick gets the hit first, then the ball's vertical speed flips, then the
                // ball is told it left the brick.
                Collide(brick, ball);
                rigidbody.velocity.y *= -1;
                Collide(ball, brick, "OnCollisionExit");
                break;
            case "bounce":
                rigidbody.velocity = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
                Collide(ball, null, "OnCollisionExit");
                break;
            case "ground": Collide(ground, ball); break;
            case "catch":
            case "drop":
                var pickup = Find<Prop>().FirstOrDefault();
                // A catch collides the first active pickup with the paddle, a drop collides it
                // with the ground; with no pickup, nothing happens.
                if (pickup != null) Collide(word[0] == "catch" ? paddle : ground, pickup.gameObject);
                break;
            case "next":
                if (next.activeSelf) next.GetComponent<SwitchScene>().switchScene("Level2");
                break;
        }
        // Objects that the command created or a reload built get Awake and Start here, before this
        // frame's Update.
        Wake();
        foreach (var behaviour in Find<MonoBehaviour>().Where(b => b.enabled)) Send(behaviour, "Update");
        // Advancing after the updates means a 0.5 s Destroy delay set during this frame expires
        // after five frames of 0.1 each.
        Time.timeAsDouble += Time.deltaTime;

        var gm = GM.instance;
        var (position, velocity) = (ball.transform.position, ball.GetComponent<Rigidbody>().velocity);
        // Invariant formatting keeps a point as the decimal separator whatever the culture.
        return System.FormattableString.Invariant(
            $"{SceneManager.GetActiveScene().name} | {gm.LifeText.text} | {gm.ScoreText.text} | ball ({position.x:F2}, {position.y:F2}) v ({velocity.x:F2}, {velocity.y:F2}) | paddle {paddle.transform.position.x:F2} | bricks {Find<Bricks>().Length} effects {Find<EffectDestory>().Length} pickups {Find<Prop>().Length} | congrats {gm.congratsText.activeSelf} next {gm.nextButton.activeSelf}");
    }
}
