/*
 * Shows a score label that is pushed up by a random force, pulled down a little every frame, and
 * faded out after 0.7 seconds. OnEnable zeroes the velocity, applies the force and starts a timer
 * coroutine. When the timer ends it runs the TweenAlpha, and the tween's finish callback resets
 * the label and deactivates it. Reactivating the object runs the whole cycle again.
 */
using System.Collections;
using UnityEngine;

public class ScoreEffectForce : MonoBehaviour
{
    private static readonly float minPower = 40f;
    private static readonly float maxPower = 60f;
    private static readonly float maxHorizon = 10f;
    private static readonly float acceleration = 0.05f;
    private static readonly Vector3 initVelocity = new Vector3(0,0,0);
    /// <summary>
    /// Seconds the label flies before fading starts; the coroutine's frame-time sum is compared
    /// against it.
    /// </summary>
    private static float deadTime = 0.7f;

    private UILabel lbScore;

    private new Rigidbody rigidbody;

    private Vector3 velocity;

    private float deltaTime;
    /// <summary>
    /// Caches the components, so SetText and OnEnable depend on Awake having run first.
    /// </summary>
    void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
        lbScore = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        // Clears the motion left from the previous run so each launch starts from rest.
        rigidbody.velocity = Vector3.zero;
        AddForce();
        StartCoroutine(CorStartTween());
    }

    void OnDisable()
    {
        transform.localPosition = Vector3.zero;
    }

    IEnumerator CorStartTween()
    {
        deltaTime = 0;
        while (true)
        {
            // Sums real frame times; at 60 fps about 42 frames pass before the 0.7 limit is
            // reached.
            deltaTime += Time.deltaTime;
            
            if (deltaTime >= deadTime)
                break;
            
            yield return new WaitForEndOfFrame();
        }

        StartTween();
    }

    void StartTween()
    {
        var tween = GetComponent<TweenAlpha>();
        tween.enabled = true;
        tween.AddOnFinished(OnAlphaTweenComplete);
        tween.PlayForward();
    }

    void OnAlphaTweenComplete()
    {
        // Undoes position, alpha and tween progress so the pooled label is ready for its next
        // activation.
        transform.localPosition = Vector3.zero;
        GetComponent<UILabel>().alpha = 1;
        GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.SetActive(false);
    }

    void Update()
    {
        velocity = rigidbody.velocity;
        // Takes 0.05 off the vertical speed once per frame rather than per second, so the fall
        // rate follows the frame rate.
        velocity.y -= acceleration;
        rigidbody.velocity = velocity;
     
    }

    public void SetText(int value)
    {
        lbScore.text = value.ToString();
    }

    public void AddForce()
    {
        // The horizontal push is between -10 and 10 and the upward push between 40 and 60, so the
        // label always rises but drifts to either side.
        GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-maxHorizon, maxHorizon),
                                                     Random.Range(minPower,maxPower),
                                                     0));
    }
}
